/*
 * Runs a formation play mode on the gem board: configured entries, grouped by a stage number, each
 * mark a set of grid cells and a skill. Start or Reset opens stage 1 via StartNewModel, which
 * copies the matching entries into infoList and shows a background on their cells. GemDelete
 * records clears on marked cells, and IsTirgger selects the first entry whose cells have all been
 * cleared. Casting then spends that charge, plays the entry's skill and opens the next stage once
 * every entry of the current stage has cast. Casting does nothing unless IsTirgger has selected an
 * entry first.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVEPlayModelZF : PVEPlayModelBase
{
    const string ZF_TYPE_BG_PIC_NAME = "zhenfa";

    DefPVEPlayModel.ZFData modelData;
    /// <summary>
    /// Current stage number; config entries with this index are added when the stage opens.
    /// </summary>
    int index;
    /// <summary>
    /// Next id for an added entry. It keeps growing across stages, so ids stay unique within
    /// infoList.
    /// </summary>
    int infoIndex;

    /// <summary>
    /// The infoIndex of the entry chosen by IsTirgger, or -1 when none is waiting to cast.
    /// </summary>
    int castingInfoIndex;

    int gemDelCount;

    List<ZFInfo> infoList = new List<ZFInfo>();

    struct PosInfo
    {
        public Vector2 pos;
        public int count;
    }

    /// <summary>
    /// count is the allowed number of casts, with 0 meaning no limit, and castingCount is the casts
    /// so far. A PosInfo count is the number of clears on that cell since the last cast.
    /// </summary>
    struct ZFInfo
    {
        public int count;
        public int castingCount;

        public int index;
        public int infoIndex;
        public int skillID;
        public int skillLevel;
        public List<PosInfo> posList;
    }

    public PVEPlayModelZF()
    {
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void InitModel(int _modelID, int _modelType)
    {
        base.InitModel(_modelID, _modelType);

        index = 1;
        infoIndex = 0;

        castingInfoIndex = -1;

        modelData = Main.config.playModel.GetZFData(modelID);
    }

    public override void Start()
    {
        StartNewModel(index);
    }

    public override void Reset()
    {
        Clear();

        index = 1;
        infoIndex = 0;

        castingInfoIndex = -1;

        StartNewModel(index);
    }

    void StartNewModel(int _index)
    {
        if (modelData.ID != 0 && modelData.infoList != null)
        {
            for (int i = 0; i < modelData.infoList.Count; i++)
            {
                if (modelData.infoList[i].index == _index)
                {
                    // Every config entry of this stage is added, so several formations can be
                    // active at once; skill level starts at 1 and the counters at zero.
                    ZFInfo saveZhenFaInfo = new ZFInfo();
                    saveZhenFaInfo.infoIndex = infoIndex;
                    saveZhenFaInfo.index = modelData.infoList[i].index;
                    saveZhenFaInfo.skillID = modelData.infoList[i].skillID;
                    saveZhenFaInfo.skillLevel = 1;
                    saveZhenFaInfo.count = modelData.infoList[i].count;
                    saveZhenFaInfo.castingCount = 0;
                    saveZhenFaInfo.posList = new List<PosInfo>();
                    int posIndex = 0;
                    while (posIndex < modelData.infoList[i].posList.Count)
                    {
                        PosInfo savePos = new PosInfo();
                        savePos.pos = modelData.infoList[i].posList[posIndex];
                        savePos.count = 0;
                        saveZhenFaInfo.posList.Add(savePos);

                        Main.scene.fightPVE.grid.ShowTypeBg((int)savePos.pos.x, (int)savePos.pos.y);

                        posIndex++;
                    }
                    infoList.Add(saveZhenFaInfo);
                    infoIndex++;
                }
            }
        }
    }

    public override void Casting()
    {
        if (castingInfoIndex != -1)
        {
            int skillID = 0;
            int skillLevel = 0;
            for (int i = 0; i < infoList.Count; i++)
            {
                if (infoList[i].infoIndex == castingInfoIndex)
                {
                    skillID = infoList[i].skillID;
                    skillLevel = infoList[i].skillLevel;

                    // ZFInfo is a struct, so the entry is copied, changed and stored back into the
                    // list. posList is a List, so its element writes reach the stored entry
                    // directly.
                    ZFInfo save = infoList[i];
                    save.castingCount++;

                    for (int j = 0; j < save.posList.Count; j++)
                    {
                        PosInfo savePos = save.posList[j];
                        savePos.count = 0;
                        save.posList[j] = savePos;
                        // Markers are hidden once the cast limit is reached; otherwise the
                        // formation picture is set again for the next charge. With count 0 the two
                        // never match, since castingCount is at least 1 here.
                        if (save.castingCount == save.count)
                        {
                            Main.scene.fightPVE.grid.HideTypeBg((int)savePos.pos.x, (int)savePos.pos.y);
                        }
                        else
                        {
                            Main.scene.fightPVE.grid.ChangeTypeBg((int)savePos.pos.x, (int)savePos.pos.y, ZF_TYPE_BG_PIC_NAME);
                        }
                    }

                    infoList[i] = save;
                    break;
                }
            }

            // The stage advances only when every entry of the current stage has cast at least
            // once, and a stage with no entries counts as done. Entries of earlier stages stay in
            // infoList and can still charge and cast.
            bool next = true;
            for (int i = 0; i < infoList.Count; i++)
            {
                if (infoList[i].index == index)
                {
                    if (infoList[i].castingCount <= 0)
                    {
                        next = false;
                    }
                }
            }

            if (next)
            {
                index++;
                StartNewModel(index);
            }

            castingInfoIndex = -1;
            Main.scene.fightPVE.controller.PlayModelSkill(skillID, skillLevel);
        }
    }

    public override void GemDelete(PVEGemItem _gem)
    {
        if (_gem != null)
        {
            for (int i = 0; i < infoList.Count; i++)
            {
                int j = 0;
                while (j < infoList[i].posList.Count)
                {
                    PosInfo save;
                    if (infoList[i].posList[j].pos.x == _gem.col)
                    {
                        if (infoList[i].posList[j].pos.y == _gem.row)
                        {
                            // A clear counts only while the entry can still cast. A cell shared by
                            // several entries charges each of them and adds to gemDelCount once
                            // per match.
                            if (infoList[i].count == 0 || infoList[i].castingCount < infoList[i].count)
                            {
                                save = infoList[i].posList[j];
                                save.count++;
                                infoList[i].posList[j] = save;

                                Main.scene.fightPVE.grid.ChangeTypeBgColorRed((int)save.pos.x, (int)save.pos.y);

                                gemDelCount++;
                            }
                        }
                    }
                    j++;
                }
            }
        }
    }

    public override bool IsTirgger()
    {
        // An entry is ready when it has casts left, a nonzero skill and at least one clear on
        // every cell. For example, three cells with clears 2, 1 and 0 are not ready. The first
        // ready entry in list order is chosen.
        for (int i = 0; i < infoList.Count; i++)
        {
            bool next = true;
            if (infoList[i].count == 0)
            {
                if (infoList[i].skillID != 0)
                {
                    int j = 0;
                    while (j < infoList[i].posList.Count)
                    {
                        if (infoList[i].posList[j].count <= 0)
                        {
                            next = false;
                        }
                        j++;
                    }
                }
                else
                {
                    next = false;
                }
            }
            else if (infoList[i].castingCount < infoList[i].count)
            {
                if (infoList[i].skillID != 0)
                {
                    int j = 0;
                    while (j < infoList[i].posList.Count)
                    {
                        if (infoList[i].posList[j].count <= 0)
                        {
                            next = false;
                        }
                        j++;
                    }
                }
                else
                {
                    next = false;
                }
            }
            else
            {
                next = false;
            }

            if (next)
            {
                castingInfoIndex = infoList[i].infoIndex;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Used by Reset: each marked cell gets the formation picture back and is hidden, then all
    /// entries are dropped.
    /// </summary>
    protected override void Clear()
    {
        for (int i = 0; i < infoList.Count; i++)
        {
            int j = 0;
            while (j < infoList[i].posList.Count)
            {
                PosInfo save = infoList[i].posList[j];
                Main.scene.fightPVE.grid.ChangeTypeBg((int)save.pos.x, (int)save.pos.y, ZF_TYPE_BG_PIC_NAME);
                Main.scene.fightPVE.grid.HideTypeBg((int)save.pos.x, (int)save.pos.y);
                j++;
            }
        }
        infoList.Clear();
    }

    public int GetGemDeleteCount()
    {
        return gemDelCount;
    }

    /// <summary>
    /// Returns 1 only when every entry with cells has used all its casts, otherwise 0. Entries with
    /// count 0 never block, since castingCount &lt; 0 cannot hold, and entries with no cells are
    /// skipped.
    /// </summary>
    public int IsAllOver()
    {
        for (int i = 0; i < infoList.Count; i++)
        {
            int posIndex = 0;
            while (posIndex < infoList[i].posList.Count)
            {
                if (infoList[i].castingCount < infoList[i].count)
                {
                    return 0;
                }
                posIndex++;
            }
        }
        return 1;
    }
}
