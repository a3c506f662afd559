/*
 * Construction calls Init, and Init, Destroy and Run each return immediately.
 */
using System.Xml.Serialization;

public class FightEquip
{
    public FightEquip()
    {
        Init();
    }
    
    private void Init()
    {
        return;
    }

    public void Destroy()
    {
        return;
    }

    /// <summary>
    /// The time value is ignored.
    /// </summary>
    public void Run(float _time)
    {
        return;
    }
}
