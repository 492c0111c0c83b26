using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using UnityEngine;

/// <summary>
/// Test helper: a job started the way a player starts it. A new player on a freshly started game (PlayerPrefs
/// cleared, every static of the game back to what a new process holds), the server stand-in in-process on a free
/// port, the host's scene loaded; typed commands run through Player.Run and what they print is returned.
/// </summary>
public sealed class GameSession : IDisposable
{
    public readonly GameServer.Server Server;

    public GameSession(int scene, bool online = true)
    {
        Scenes.Reset();
        PlayerPrefs.DeleteAll();
        ResetGameStatics();
        if (online)
        {
            Server = GameServer.Server.Start(0);
            NetConfig.BaseAddress = "http://127.0.0.1:" + Server.Port + "/";
        }
        else NetConfig.BaseAddress = "http://127.0.0.1:9/";
        GameHost.Start(scene);
    }

    /// <summary>Runs typed commands (one a line) and returns what they printed.</summary>
    public string Run(string commands)
    {
        StringWriter output = new StringWriter();
        Player.Run(new StringReader(commands), output);
        return output.ToString();
    }

    public void Dispose()
    {
        if (Server != null) Server.Stop();
    }

    /// <summary>
    /// The game keeps its state in statics (singletons, GameData flags, static tables). Each field is set to the
    /// value it has in a fresh copy of the game's assembly: plain values as they are, objects of the game's own
    /// types (singletons) null, empty collections new.
    /// </summary>
    static void ResetGameStatics()
    {
        Assembly live = typeof(PlayerData).Assembly;
        AssemblyLoadContext context = new AssemblyLoadContext("fresh game", true);
        Assembly fresh = context.LoadFromAssemblyPath(live.Location);
        foreach (Type type in live.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            Type freshType = fresh.GetType(type.FullName);
            try { RuntimeHelpers.RunClassConstructor(freshType.TypeHandle); } catch (TypeInitializationException) { }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsLiteral || field.IsInitOnly) continue;
                object value = null;
                try { value = freshType.GetField(field.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null); }
                catch (TargetInvocationException) { }
                field.SetValue(null, Translate(value, field.FieldType));
            }
        }
        context.Unload();
    }

    static object Translate(object value, Type liveType)
    {
        if (value == null) return null;
        if (liveType.IsEnum) return Enum.ToObject(liveType, Convert.ToInt64(value));
        if (liveType.IsInstanceOfType(value)) return value;
        if (value is ICollection collection && collection.Count == 0 && liveType.GetConstructor(Type.EmptyTypes) != null)
            return Activator.CreateInstance(liveType);
        return null;
    }
}
