/// <summary>
/// Owns one PVEModelCasting from construction; Destroy destroys it and drops the reference.
/// </summary>
public class PVEModel 
{
    private PVEModelCasting casting;

    public PVEModel()
    {
        casting = new PVEModelCasting();

        Init();
    }

    private void Init()
    { 
    }

    public void Destroy()
    {
        casting.Destroy();
        casting = null;
    }
}
