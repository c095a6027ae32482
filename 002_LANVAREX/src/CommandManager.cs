/*
 * Each Excute overload runs the Command stored under its key. The lookup goes through TryGetValue,
 * so an unknown key does not throw, though a null key still does. A true result means the key was
 * found and the command also reported success, so a missing key and a failing command both give
 * false and cannot be told apart.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Commands by key. Add replaces a command already under the key; Excute answers false (or null)
/// for a key that holds no command.
/// </summary>
public class CommandManager : Singleton<CommandManager>
{
    private Dictionary<string, Command> commands = new Dictionary<string, Command>();

    public void Add(string key, Command command)
    {
        commands[key] = command;
    }

    public void Remove(string key)
    {
        commands.Remove(key);
    }

    public bool Excute(string key)
    {
        Command command;
        return commands.TryGetValue(key, out command) && command.Excute();
    }

    public bool Excute(string key, object arg)
    {
        Command command;
        return commands.TryGetValue(key, out command) && command.Excute(arg);
    }

    public bool Excute(string key, Action action)
    {
        Command command;
        return commands.TryGetValue(key, out command) && command.Excute(action);
    }

    public bool Excute(string key, params object[] args)
    {
        Command command;
        // A single non-array argument binds to the object overload instead, so this form runs for
        // two or more arguments or an explicit array.
        return commands.TryGetValue(key, out command) && command.Excute(args);
    }

    public bool Excute(string key, NetworkPacketProtocol.json_recv_base recvResult, Action<string, string> callBack)
    {
        Command command;
        return commands.TryGetValue(key, out command) && command.Excute(recvResult, callBack);
    }

    public object Excute<T>(string key)
    {
        Command command;
        // The result is typed object, so a value-type default(T) comes back boxed, and only a
        // missing key gives null.
        return commands.TryGetValue(key, out command) ? command.Excute<T>() : null;
    }

    public object Excute<T>(string key, params object[] args)
    {
        Command command;
        return commands.TryGetValue(key, out command) ? command.Excute<T>(args) : null;
    }
}
