// Stand-in for the game's network client: Send hands the action and its parameters to the server at the URL
// that NetWriter.SetUrl set and calls the callback with its answer on a later frame. An error answer calls
// no callback and is logged. Servers here are in-process (Game_Server); none listens on a socket.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum ResponseContentType
{
    Stream
}

public class ActionParam
{
    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public object this[string key]
    {
        get { return values[key]; }
        set { values[key] = value; }
    }

    public override string ToString()
    {
        return string.Join(" ", values.Select(pair => pair.Key + "=" + pair.Value));
    }
}

public class ActionResult
{
    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public string error;

    public object this[string key]
    {
        get { return values[key]; }
        set { values[key] = value; }
    }
}

public static class NetWriter
{
    internal static string url;

    public static void SetUrl(string url, ResponseContentType type, bool flag)
    {
        NetWriter.url = url;
    }
}

public class Net
{
    public static readonly Net Instance = new Net();

    private static readonly Dictionary<string, Func<int, ActionParam, ActionResult>> servers = new Dictionary<string, Func<int, ActionParam, ActionResult>>();

    // Host side: the server that answers at this URL.
    public static void listen(string url, Func<int, ActionParam, ActionResult> server)
    {
        servers[url] = server;
    }

    public void Send(int action, Action<ActionResult> callback, ActionParam param, bool flag)
    {
        string url = NetWriter.url;
        Debug.Log("net: " + action + " " + param + " -> " + url);
        Engine_host.on_next_frame(() =>
        {
            Func<int, ActionParam, ActionResult> server;
            if (!servers.TryGetValue(url, out server))
            {
                Debug.Log("net: " + action + " error: no server at " + url);
                return;
            }
            ActionResult result = server(action, param);
            if (result.error != null)
            {
                Debug.Log("net: " + action + " error: " + result.error);
                return;
            }
            callback(result);
        });
    }
}
