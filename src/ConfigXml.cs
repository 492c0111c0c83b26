using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the plain XML tables under Resources/Config. A row is an element whose attributes are
/// named like the public fields of its row class.
/// </summary>
public class ConfigXml
{
    public static XmlElement Load(string path)
    {
        TextAsset asset = Resources.Load(path) as TextAsset;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(asset.text);
        return doc.DocumentElement;
    }

    public static T Row<T>(XmlNode node) where T : new()
    {
        T row = new T();
        foreach (XmlAttribute attribute in node.Attributes)
        {
            System.Reflection.FieldInfo field = typeof(T).GetField(attribute.Name);
            field.SetValue(row, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, attribute.Value) : Convert.ChangeType(attribute.Value, field.FieldType, CultureInfo.InvariantCulture));
        }
        return row;
    }

    /// <summary>
    /// Clears the list, then adds one row for each child element of that name.
    /// </summary>
    public static void Fill<T>(List<T> list, XmlNode parent, string name) where T : new()
    {
        list.Clear();
        foreach (XmlNode node in parent.SelectNodes(name))
        {
            list.Add(Row<T>(node));
        }
    }
}
