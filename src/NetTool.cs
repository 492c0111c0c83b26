using System.Collections;
using UnityEngine;

public delegate void NetTestCallBack(bool b);

/// <summary>
/// Tests whether the server answers (a request to NetConfig.BaseAddress), then calls ok(true), or fail(true)
/// when it does not and a fail callback is given.
/// </summary>
public class NetTool
{
    public IEnumerator TestConnection(NetTestCallBack ok, NetTestCallBack fail)
    {
        WWW www = new WWW(NetConfig.BaseAddress);
        yield return www;

        // The board buttons set m_nettesting before each test; the test is over here.
        UIManager.getInstance().m_nettesting = false;

        if (string.IsNullOrEmpty(www.error))
        {
            ok(true);
        }
        else if (fail != null)
        {
            fail(true);
        }
    }
}
