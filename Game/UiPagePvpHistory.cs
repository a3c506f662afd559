/*
 * Builds and animates the list of PvP fight records. Start pulls the records from Main.cmd.fight
 * and passes them to SaveInfo, which creates or reuses one hidden row per record in reverse array
 * order. _itemEffect reveals the rows with a staggered slide-down. On first activation OnEnable
 * runs before Start while the list is still empty, so the call delayed by 0.2 seconds after Start
 * animates the rows the first time, and later enables replay the animation. Each enable creates a
 * mask that the close button hides.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VALBEZA;

public class UiPagePvpHistory : MonoBehaviour
{
    /// <summary>
    /// Rows in display order: index 0 sits at y 315, and each following row is 350 lower.
    /// </summary>
    private List<GameObject> historyList = new List<GameObject>();
    private const float StartPos = 315f;
    private const float Distance = 350f;

    public GameObject ObjItem;
    public TweenScale tweenScale;
    public UIEventListener closeListeners;
    public GameObject ScrollParent;
    private UiMask uiMask;

    // Use this for initialization
    void Start()
    {
        closeListeners.onClick = _btnClick;
        Main.monoTool.AddBtnSound(closeListeners.gameObject, "Sound/ButtonDown");

        // Records are loaded only here, so later openings replay the animation over the same data
        // unless SaveInfo is called again.
        SaveInfo(Main.cmd.fight.GetPvPRecordInfo());

        Invoke("waitTimeSaveInfo", 0.2f);
    }

    void _btnClick(GameObject obj)
    {
        // Taps made while two or more fingers are on the screen are ignored.
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            // Rewinding the tween from a 0.9 scale lets the next OnEnable, which re-enables the
            // tween, play the opening zoom from the start.
            tweenScale.transform.localScale = Vector3.one * 0.9f;
            tweenScale.ResetToBeginning();
            uiMask.HideMaskPanel();
            gameObject.SetActive(false);
        }
    }

    void waitTimeSaveInfo()
    {
        if (historyList.Count != 0)
            StartCoroutine(_itemEffect());
    }

    private void OnEnable()
    {
        // This runs on every enable, so each opening gets its own mask from CreateMask; _btnClick
        // hides the most recent one.
        uiMask = Main.tips.CreateMask(transform.parent.gameObject);
        uiMask.ShowMaskPanel(gameObject.GetComponent<UIPanel>());
        tweenScale.enabled = true;

        if (historyList.Count != 0)
            StartCoroutine(_itemEffect());
    }
    /// <summary>
    /// 设置历史记录信息
    /// </summary>
    /// <param name="data"></param>
    public void SaveInfo(PVPRecordInfo[] data)
    {
        // Data is read backwards while rows advance: with 3 records, data[2] goes to row 0 at y
        // 315, data[1] to row 1 at y -35 and data[0] to row 2 at y -385.
        int count = data.Length - 1;
        int num = 0;
        while (count >= 0)
        {
            if (num < historyList.Count)
            {
                // A reused row keeps its position and is only refilled and hidden. Rows beyond
                // data.Length left from an earlier, longer call are not touched.
                historyList[num].GetComponent<UiPagePvpHistoryItem>().SetInfo(data[count]);
                historyList[num].SetActive(false);
            }
            else
            {
                GameObject history = NGUITools.AddChild(ScrollParent, ObjItem);
                float originPos = StartPos - num * Distance;
                history.transform.localPosition = new Vector3(0, originPos, 0);
                history.GetComponent<UiPagePvpHistoryItem>().SetInfo(data[count]);
                historyList.Add(history);
                history.SetActive(false);
            }
            count--;
            num++;
        }
    }

    IEnumerator _itemEffect()
    {
        int gapSize = 100;
        for (int i = 0; i < historyList.Count; i++)
        {
            Vector3 pos = historyList[i].transform.localPosition;
            // Each row is first lifted by 100 and any old TweenPosition is removed, so a replay
            // starts from the raised spot and tweens do not pile up.
            historyList[i].transform.localPosition = new Vector3(pos.x, pos.y + gapSize, pos.z);

            TweenPosition tpOld = historyList[i].GetComponent<TweenPosition>();
            if (tpOld != null)
            {
                Destroy(tpOld);
            }
            
        }
        for (int i = 0; i < historyList.Count; i++)
        {
            // A fresh tween drops each row back by 100 over 0.1 seconds, and the next row starts
            // 0.05 seconds later; with 5 rows the last one starts 0.2 seconds after the first.
            TweenPosition tp = historyList[i].AddComponent<TweenPosition>();
            tp.from = historyList[i].transform.localPosition;
            tp.to = new Vector3(tp.from.x, tp.from.y - gapSize, tp.from.z);
            tp.duration = 0.1f;
            tp.enabled = true;
            historyList[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.05f);
        }

        for (int i = 0; i < historyList.Count; i++)
        {
            historyList[i].SetActive(false);
            historyList[i].SetActive(true);
        }
    }
}
