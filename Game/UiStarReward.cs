/*
 * Star reward panel. Start hides the beat-star entry in the top bar, fills up to three reward
 * items for the current chapter's star count and drops the items in. The drop tweens down to y=-10
 * over 0.3 s, then back to zero over 0.05 s. ClickClose tweens the items up to y=235 over 0.5 s,
 * then restores the top bar and destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class UiStarReward : MonoBehaviour
{
    public UILabel labStarInfo;

    public GameObject objShowStarInfo;
    //奖励节点item
    public StarRewardItem[] rewardItems;

    public GameObject itemParent;
    public UIEventListener clickClose;
    // Use this for initialization
    void Start()
    {
        Main.scene.ui.topBar.SetBeatStarEnable(false);

        _setInfo();
        _addTween();

        clickClose.onClick = ClickClose;
        Main.monoTool.AddBtnSound(clickClose.gameObject, "Sound/ButtonDown");
    }

    //设置标题文字
    public void SetStarLabInfo(string info)
    {
        labStarInfo.text = info;
    }

    public void ClickClose(GameObject obj)
    {
        Main.sound.PlayBtnAudio();

        objShowStarInfo.gameObject.SetActive(false);

        TweenPosition tweenPos = itemParent.GetComponent<TweenPosition>();

        tweenPos.ResetToBeginning();
        tweenPos.from = itemParent.transform.localPosition;
        tweenPos.to = new Vector3(0, 235, 0);

        tweenPos.duration = 0.5f;
        tweenPos.PlayForward();

        // A null argument falls back to the close button, so code can call this with no clicked
        // object. Turning off the collider blocks repeat clicks while the panel closes.
        if (obj == null)
        {
            obj = clickClose.gameObject;
        }
        obj.GetComponent<BoxCollider>().enabled = false;

        // The destroy waits for the tween's duration so the slide-out can finish.
        Invoke("_closePanel", tweenPos.duration);
    }

    private void _closePanel()
    {
        Main.scene.ui.topBar.SetStarInfo(true);

        Main.scene.ui.topBar.starReward = null;
        NGUITools.Destroy(gameObject);
    }

    private void _addTween()
    {
        // The tween is added here; _playReverseTween and ClickClose later fetch this same
        // component with GetComponent.
        TweenPosition tweenPos = itemParent.AddComponent<TweenPosition>();

        tweenPos.from = itemParent.transform.localPosition;
        tweenPos.to = new Vector3(0, -10, 0);

        tweenPos.duration = 0.3f;
        tweenPos.PlayForward();

        Invoke("_playReverseTween", tweenPos.duration);      
    }

    private void _playReverseTween()
    {
        TweenPosition tweenPos = itemParent.GetComponent<TweenPosition>();

        tweenPos.ResetToBeginning();
        // The bounce starts where the first tween ended (y=-10) and returns to zero.
        tweenPos.from = tweenPos.to;
        tweenPos.to = Vector3.zero;

        tweenPos.duration = 0.05f;
        tweenPos.PlayForward();
        tweenPos.enabled = true;
    }
    //根据当前拥有星星设置奖励信息
    private void _setInfo()
    {
        DataChapter data_chapter = Main.data.chapter;
        //当前章节拥有的星星
        int curStarCount = data_chapter.GetBattleStarCount();
       
        List<RewardStar> listStar = data_chapter.GetShowStarRewardItems(curStarCount, 3);
        for (int i = 0; i < listStar.Count; i++)
        {
            rewardItems[i].SetInfo(listStar[i]);
        }
    }
    /// <summary>
    /// Refreshes only the first item whose itemId matches. If the chapter returns no reward, the
    /// item keeps its current display.
    /// </summary>
    public void GetRewardSuccess(int rewardId)
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (rewardItems[i].itemId == rewardId)
            {
                RewardStar reward = Main.data.chapter.GetStarRewardItem(rewardItems[i].itemId);
                if (null != reward)
                {
                    rewardItems[i].SetInfo(reward);
                }
                break;
            }
        }
    }
}
