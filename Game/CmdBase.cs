/*
 * Dispatches a sub-command by name to a matching public method on the runtime subclass, using
 * reflection.
 */
using System.Reflection;

public class CmdBase
{
    public CmdBase()
    {
        Init();
    }


    protected void Init()
    {

    }

    public void Destroy()
    {

    }

    public void Analytical(string _subCmd, object[] _obj)
    {

        MethodInfo m = this.GetType().GetMethod(_subCmd);
        // Names with no matching public method are silently ignored.
        if (null != m) {
            m.Invoke(this, _obj);
        }
    }
}
