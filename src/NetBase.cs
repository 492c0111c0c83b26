using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public delegate void NetCallBack(string json);

/// <summary>
/// Called once the server has given the player a user id.
/// </summary>
public delegate void GetIDSucFuc();

/// <summary>
/// One form post to the server: AddValue the fields, set m_func (and m_failfunc), then send. The request
/// runs in a coroutine, so send returns at once and the callbacks run in a later frame with the reply text.
/// </summary>
public class NetBase
{
    public NetCallBack m_func;
    public NetCallBack m_failfunc;

    private string m_address;
    private WWWForm m_form = new WWWForm();

    // The coroutines run on a helper object, made again when a scene load has destroyed it.
    private static NetRunner m_runner;

    public NetBase(string address)
    {
        m_address = address;
    }

    public void AddValue(string key, string value)
    {
        m_form.AddField(key, value);
    }

    public void send()
    {
        if (m_runner == null)
        {
            m_runner = new GameObject("NetRunner").AddComponent<NetRunner>();
        }
        m_runner.StartCoroutine(_send());
    }

    private IEnumerator _send()
    {
        WWW www = new WWW(m_address, m_form);
        yield return www;

        // A request that does not reach the server fails: m_failfunc hears of it, or else m_func gets "-1",
        // the reply that means the server cannot be reached.
        if (!string.IsNullOrEmpty(www.error))
        {
            if (m_failfunc != null)
            {
                m_failfunc(www.error);
            }
            else if (m_func != null)
            {
                m_func("-1");
            }
        }
        else if (m_func != null)
        {
            m_func(www.text);
        }
    }

    public static Dictionary<string, object> ExcuteObj(string json)
    {
        return Json.Deserialize(json) as Dictionary<string, object>;
    }

    // The server's failure replies start with "-1".
    public static bool CheckError(string json)
    {
        return json.StartsWith("-1");
    }
}

/// <summary>
/// Runs NetBase's requests.
/// </summary>
public class NetRunner : MonoBehaviour
{
}
