/// <summary>
/// Holds the guide's current step and a first-guide flag that starts true.
/// </summary>
public class DataGuide
{
	public int step;//步骤
	public bool isFirst = true;//是否是第一次引导
    public DataGuide()
    {
        Init();
    }
    
    void Init()
    {
        
    }
	public void Destroy()
	{		
	}
}
