/*
 * Holds the battle's optional play models: type 1 creates a PVEPlayModelZF and type 2 a
 * PVEPlayModelLD. A trigger check, IsTirggerGemDelete or IsTirggerStartAction, records in
 * castingModelType which model fired. The next Casting call runs that model once and clears the
 * record. The ZF model only reacts while the current controller is the player.
 */
using System.Collections.Generic;


public class PVEPlayModel
{
    /// <summary>
    /// 0 means nothing is pending, 1 means ZF and 2 means LD; each trigger check overwrites it, so
    /// only the most recent check counts.
    /// </summary>
    private int castingModelType;

    public PVEPlayModelZF modelZF;
    public PVEPlayModelLD modelLD;

    private List<int> modelIDList = new List<int>();
    private List<int> modelTypeList = new List<int>();

    public PVEPlayModel()
	{
        Init();
	}

    private void Init()
    {

    }


    public void Destroy()
    {
        if (modelZF != null)
        {
            modelZF.Destroy();
            modelZF = null;
        }

        if(modelLD != null)
        {
            modelLD.Destroy();
            modelLD = null;
        }
    }

    // 初始化模型
    public void InitPlayModel()
    {
          // 初始化数据
        DefChapter.BattleData battleData = Main.data.readyFight.GetBattleData();
        // The type list is read at the same index as the ID list. Type values other than 1 and 2
        // are skipped, and a later entry of the same type replaces the earlier model.
        for (int i = 0; i < battleData.playModelIDList.Count; i++)
        {
            if(battleData.playModelTypeList[i] == 1)
            {
                modelZF = new PVEPlayModelZF();
                modelZF.InitModel(battleData.playModelIDList[i], battleData.playModelTypeList[i]);
            }
            else if(battleData.playModelTypeList[i] == 2)
            {
                modelLD = new PVEPlayModelLD();
                modelLD.InitModel(battleData.playModelIDList[i], battleData.playModelTypeList[i]);
            }
        }
    }

    public void Start()
    {
        if(modelZF != null)
        {
            modelZF.Start();
        }

        if(modelLD != null)
        {
            modelLD.Start();
        }
    }

    public void Reset()
    {
        if(modelZF != null)
        {
            modelZF.Reset();
        }

        if(modelLD != null)
        {
            modelLD.Reset();
        }
    }

    public void Casting()
    {
        PVEDef.Controller controller = Main.scene.fightPVE.player.GetCurrentPlayer();

        // 指挥官
        if(castingModelType == 1 && modelZF != null && controller == PVEDef.Controller.PLAYER)
        {
            // Cleared before casting, so one trigger produces one cast.
            castingModelType = 0;
            modelZF.Casting();
        }
        else if(castingModelType == 2 && modelLD != null)
        {
            // Unlike the type 1 branch, this casts for whichever side is current.
            castingModelType = 0;
            modelLD.Casting();
        }
    }

    public void GemDelete(PVEGemItem _gem)
    {
        PVEDef.Controller controller = Main.scene.fightPVE.player.GetCurrentPlayer();

        if (modelZF != null && controller == PVEDef.Controller.PLAYER)
        {
            modelZF.GemDelete(_gem);
        }
    }

    public bool IsTirggerGemDelete()
    {
        // Resetting first means a failed check also cancels anything left pending.
        castingModelType = 0;

        PVEDef.Controller controller = Main.scene.fightPVE.player.GetCurrentPlayer();

        if(modelZF != null && controller == PVEDef.Controller.PLAYER && modelZF.IsTirgger())
        {
            castingModelType = 1;
            return true;
        }

        return false;
    }

    public bool IsTirggerStartAction()
    {
        castingModelType = 0;

        if(modelLD != null && modelLD.IsTirgger())
        {
            castingModelType = 2;
            return true;
        }

        return false;
    }
}
