/*
 * Holds the Inspector references for the fight screen that FightUi and other fight code read.
 * Start turns the main camera object off and on again, then loads the top background for the
 * player's pvp score stage. SetMapGrid gives each grid cell the battle path entry with the same
 * column and row.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightUiObj : MonoBehaviour
{
    public GameObject uiRoot;

    //场景对象
    public GameObject gameLayer;

    public GameObject attackAgainTip;

    public GameObject skillTip;

    public UiPauseTip pauseTip;

    public GameObject playerMy;

    public GameObject playerNpc;

    public GameObject head;
    
    public GameObject popTxt;

    public GameObject myActiveBg;
    public GameObject CenterBg;

    public FightUiFirstAttackTip myActiveTexture;
    public FightUiFirstAttackTip npcActiveTexture;
    public UITexture TopBG;

    //地图格子
    public FightMapGridObj[] gridArray;

    public UiFightInfo fightInfo;

    public UiFightBuffCastingTip buffCastingTip;

    private void Start ()
    {
        GameObject mainCamera = UnityEngine.Camera.main.gameObject;
        // Turning the camera object off and on again runs OnDisable and OnEnable once more on its
        // components.
        mainCamera.SetActive(false);
        mainCamera.SetActive(true);

        SetTopBG();
    }

    public void SetTopBG()
    {
        // The first 12 characters of bgImage are dropped and "Scene_" is put in front to form the
        // image name. A shorter string throws.
        Texture texture = Main.netResource.GetImageFromAB("Scene_" + Main.config.fightModel.GetStageScoreInfo(Main.data.character.pvpPoint).bgImage.Substring(12));
        TopBG.mainTexture = texture;
    }

    public void SetCenterBG(string _resCenter)
    {
        Debug.Log(_resCenter);
        CenterBg.GetComponent<Renderer>().material.mainTexture = Main.netResource.GetImageFromAB(_resCenter);
    }

    public void SetActiveBg(DefFight.Controller _c)
    {
        if (_c == DefFight.Controller.PLAYER)
        {
            // Green marks the player's side; any other controller gives red.
            myActiveBg.GetComponent<MeshRenderer>().material.color = Color.green;
        }
        else
        {
            myActiveBg.GetComponent<MeshRenderer>().material.color = Color.red;
        }
    }

    #region 地图方格设置

    public void SetMapGrid()
    {
        List<DefChapter.BattlePathData> data = Main.data.readyFight.GetBattlePathData();
        if (gridArray != null && data != null)
        {
            for (int i = 0; i < gridArray.Length; i++)
            {
                for (int j = 0; j < data.Count; j++)
                {
                    // A path entry matches a cell when x equals col and y equals row. If several
                    // entries match one cell, the last one's SetInfo is the one that stays.
                    if (data[j].x == gridArray[i].col)
                    {
                        if (data[j].y == gridArray[i].row)
                        {
                            gridArray[i].SetInfo(data[j]);
                        }
                    }
                }
                
            }
        }
    }
    #endregion
}
