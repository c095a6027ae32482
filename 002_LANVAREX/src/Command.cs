using System;

/// <summary>
/// A unit of work registered in CommandManager under a key. The base forms run nothing and report
/// that the command ran, except that Excute(Action) hands the action on to Excute(object) and the
/// reply form runs its callback.
/// </summary>
public class Command
{
    public virtual bool Excute()
    {
        return true;
    }

    public virtual bool Excute(object arg)
    {
        return true;
    }

    public virtual bool Excute(Action action)
    {
        return Excute((object)action);
    }

    public virtual bool Excute(params object[] args)
    {
        return true;
    }

    public virtual bool Excute(NetworkPacketProtocol.json_recv_base recvResult, Action<string, string> callBack)
    {
        if (callBack != null)
            callBack(recvResult.ret_code, recvResult.data);
        return true;
    }

    public virtual object Excute<T>()
    {
        return default(T);
    }

    public virtual object Excute<T>(params object[] args)
    {
        return Excute<T>();
    }
}
