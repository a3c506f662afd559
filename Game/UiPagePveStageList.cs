/*
 * Builds a scrollable stage list with one UiStageItem per chapter battle of type 1 or lower, and
 * scrolls it to a given stage through a SpringPanel. The first call clones the template item once
 * per stage. Later calls reuse the built children, refresh their stars and only scroll. Picking an
 * item goes through SetBattleId, which updates the PVE page and closes the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiPagePveStageList : MonoBehaviour
{
    public GameObject ObjBgCollider;
    public UiPagePve uiPagePve;
    public GameObject btnClose;
    public Transform itemParent;
    public UiStageItem itemStage;

    private int itemLength;
    /// <summary>
    /// The background collider is active only for the first 0.3 s of each showing.
    /// </summary>
    private void OnEnable()
    {
        ObjBgCollider.SetActive(true);
        Invoke("_enableBgCollider", 0.3f);
    }

    private void _enableBgCollider()
    {
        ObjBgCollider.SetActive(false);
    }

    void Start()
    {
        UIEventListener.Get(btnClose).onClick = _close;
        Main.monoTool.AddBtnSound(btnClose, "Sound/ButtonDown");
    }

    /// <summary>
    /// Disabling the SpringPanel stops it pulling the list. SetBattleId passes null, since go is
    /// not read.
    /// </summary>
    private void _close(GameObject go)
    {
        itemParent.GetComponent<SpringPanel>().enabled = false;
        Main.sound.PlayBtnAudio();
        Main.scene.ui.topBar.SetStarInfo(true);
        gameObject.SetActive(false);
    }

    public void InstanceStageListInfo(int battleId)
    {
        // A nonzero itemLength means the items were built on an earlier call and are only
        // refreshed.
        if (itemLength != 0)
        {
            UiStageItem item;
            for (int i = 0; i < itemLength; i++)
            {
                // Assumes child i of itemParent holds the item for stage i, matching the build
                // order.
                item = itemParent.GetChild(i).GetComponent<UiStageItem>();
                item.SetStarInfo();

                if (item.battleInfo.ID == battleId)
                {
                    SpringPanel springPanel = itemParent.gameObject.GetComponent<SpringPanel>();
                    if (springPanel == null)
                    {
                        springPanel = itemParent.gameObject.AddComponent<SpringPanel>();
                    }
                    // Item i sits at y = -760·i + 100, so target 760·i brings it to the top. The
                    // last item is pulled 264 less. For example, with 5 items, picking i = 4
                    // targets 2776 rather than 3040.
                    if (i != itemLength - 1)
                    {
                        springPanel.target = new Vector3(0, 760 * i, 0);
                    }
                    else
                    {
                        springPanel.target = new Vector3(0, 760 * i - 264, 0);
                    }
                    springPanel.enabled = true;
                }
            }
            gameObject.SetActive(true);
            return;
        }

        List<DefChapter.BattleData> battleList = Main.config.chapter.GetBattleDataList();

        // Iterating backwards keeps the remaining indexes valid while entries with type above 1
        // are removed.
        for (int i = battleList.Count - 1; i >= 0; i--)
        {
            if (battleList[i].type > 1)
            {
                battleList.RemoveAt(i);
            }
        }


        itemLength = battleList.Count;

        GameObject tempPrefab;
        for (int i = 0; i < itemLength; i++)
        {
            // Index 0 reuses the template itself. Every later item is a clone parented to
            // itemParent with its scale reset to one.
            if (i == 0)
            {
                itemStage.SetInfo(battleList[0], this);
            }
            else
            {
                tempPrefab = GameObject.Instantiate(itemStage.gameObject) as GameObject;
                tempPrefab.transform.parent = itemParent;
                tempPrefab.GetComponent<UiStageItem>().SetInfo(battleList[i], this);
                tempPrefab.transform.localScale = Vector3.one;
                // For example, i = 2 is placed at y = -1420.
                tempPrefab.transform.localPosition = new Vector3(0, -760 * i + 100, 0);
            }

            if (battleList[i].ID == battleId)
            {
                SpringPanel springPanel = itemParent.gameObject.GetComponent<SpringPanel>();
                if (springPanel == null)
                {
                    springPanel = itemParent.gameObject.AddComponent<SpringPanel>();
                }
                springPanel.target = new Vector3(0, 760 * i, 0);
                springPanel.enabled = true;
            }
        }

        gameObject.SetActive(true);
    }

    public void SetBattleId(int battleId)
    {
        uiPagePve.SetCurrentStageID(battleId);
        _close(null);
    }
}
