/// <summary>
/// Base for play models: InitModel stores the ID and type for subclasses, and every other virtual
/// hook does nothing, with IsTirgger returning false, until a subclass overrides it.
/// </summary>
public class PVEPlayModelBase
{
    protected int modelType;      // 模型类型
    protected int modelID;        // 模型ID

    public PVEPlayModelBase()
	{
	}

    public virtual void Destroy()
    {

    }

    public virtual void InitModel(int _modelID, int _modelType)
    {
        modelID = _modelID;
        modelType = _modelType;
    }

    public virtual void Start()
    { 
    
    }

    public virtual void Reset()
    { 
    }

    public virtual void Casting()
    {
    }

    public virtual void GemDelete(PVEGemItem _gem)
    {
    }

    public virtual bool IsTirgger()
    {
        return false;
    }

    protected virtual void Clear()
    {

    }
}
