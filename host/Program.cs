// The start: stands for the Unity player's scene loading. It registers the game's scenes (one
// builder a scene, in the files beside this one) and the battle's prefabs and clips (Prefabs.cs,
// Clips.txt), loads the first scene and runs the player loop on standard input.
// Usage: dotnet run --project host [-- SCENE] [--server URL]
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class GameHost
{
    public static void Register()
    {
        Scenes.Reset();
        Scenes.Register(0, IntroScene.Build);
        Scenes.Register(2, TitleScene.Build);
        Scenes.Register(3, MapScene.Build);
        Scenes.Register(4, BattleScene.Build);
        Prefabs.Register();
    }

    /// <summary>Registers the scenes, loads scene N and runs its first frame.</summary>
    public static void Start(int scene)
    {
        Register();
        Application.LoadLevel(scene);
        Player.Run(new StringReader(""));
    }

    public static void Main(string[] args)
    {
        int scene = 0;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--server") NetConfig.BaseAddress = args[++i].TrimEnd('/') + "/";
            else scene = int.Parse(args[i]);
        }
        Start(scene);
        Player.Run(Console.In);
    }
}

/// <summary>
/// What the scene builders share. A scene's objects are placeholders (scene content that is not
/// here), named by their path; the game scripts that a scene holds are added to them in the order
/// the scene wakes them.
/// </summary>
static class Scene
{
    static readonly Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();

    /// <summary>The object at PATH ("Root/Child/..."), made on first use: a placeholder, or a
    /// plain object under a plain root.</summary>
    public static GameObject P(string path) => At(path, true);

    /// <summary>A plain object (Unity's rules: no content that it does not hold) at PATH.</summary>
    public static GameObject Plain(string path, string tag = null)
    {
        GameObject g = At(path, false);
        if (tag != null) g.tag = tag;
        return g;
    }

    static GameObject At(string path, bool placeholder)
    {
        string[] parts = path.Split('/');
        if (!roots.TryGetValue(parts[0], out GameObject g) || g == null)
            roots[parts[0]] = g = placeholder ? Scenes.Placeholder(parts[0]) : Scenes.Create(parts[0]);
        Transform t = g.transform;
        for (int i = 1; i < parts.Length; i++) t = t.FindChild(parts[i]) ?? Scenes.Create(parts[i], null, t).transform;
        return t.gameObject;
    }

    /// <summary>A tooltip button of the scene: its tk2dUIItem sends the release message, spelt OnRealse, to itself.</summary>
    public static void SendsOnRealse(GameObject button)
    {
        tk2dUIItem touch = Scenes.AddScript<tk2dUIItem>(button);
        touch.sendMessageTarget = button;
        touch.SendMessageOnReleaseMethodName = "OnRealse";
    }

    /// <summary>A script the scene holds on the object at PATH. SET fills in, before the script
    /// wakes, what the scene sets on it.</summary>
    public static T S<T>(string path, Action<T> set = null) where T : Component => S(P(path), set);
    public static T S<T>(GameObject g, Action<T> set = null) where T : Component
    {
        if (set == null) return Scenes.AddScript<T>(g);
        g.SetActive(false);
        T c = Scenes.AddScript<T>(g);
        set(c);
        g.SetActive(true);
        return c;
    }

    /// <summary>The script on each of the objects at PREFIX + 1..N, with the index.</summary>
    public static List<T> Row<T>(string prefix, int n, Action<T, int> set = null) where T : Component
    {
        List<T> list = new List<T>();
        for (int i = 0; i < n; i++)
        {
            T c = S<T>(prefix + (i + 1));
            set?.Invoke(c, i);
            list.Add(c);
        }
        return list;
    }

    /// <summary>Gives an object filled in for a script's field the name (and place) that the code
    /// looks for.</summary>
    public static GameObject Name(Component c, string name, string parent = null) => Name(c.gameObject, name, parent);
    public static GameObject Name(GameObject g, string name, string parent = null)
    {
        g.name = name;
        if (parent != null) g.transform.parent = P(parent).transform;
        return g;
    }

    /// <summary>Points a script's field at the scene object that it stands for, in place of the
    /// placeholder filled in for it.</summary>
    public static T Use<T>(T filled, T real) where T : UnityEngine.Object
    {
        UnityEngine.Object.Destroy(filled is Component c ? c.gameObject : filled);
        return real;
    }

    public static List<GameObject> Objects<T>(List<T> list) where T : Component => list.ConvertAll(c => c.gameObject);

    /// <summary>The camera that UIManager finds by name (and Camera.main by tag), the loading
    /// board, and the sound manager with its two sources.</summary>
    public static void Common(bool sound = true)
    {
        GameObject cam = Plain("tk2dCamera", "MainCamera");
        S<tk2dCamera>(cam);
        S<Camera>(cam);
        if (sound) S<SoundController>(Plain("SoundManager"));
        S<LoadingBoard>("LoadingBoard");
        // Started directly, not after the intro: the UI texts and the gamble table that the intro loads.
        if (UiProperties.UiPropertieDict.Count == 0) BuildUiProperties.getInstance().GetUiProperties();
        if (GambleData.GambleItemDataList.Count == 0) BuildGambleConfigurations.getInstance().GetGambleConfigurations();
    }
}
