/*
 * Gives item grids small tween effects. Newly added items slide into place, but only on the skill
 * page. Equipment icons wobble through a small rotation, and bag icons pulse in vertical scale.
 * Each effect reuses or adds the matching NGUI tweener on the item.
 */
using UnityEngine;

public class UIItemGrid : MonoBehaviour
{
    protected const float WAIT_NEXT_ITEM_TIME = 0.08f;
    protected void gridItemAddTween(GameObject itemObj)
    {
        SceneUi ui = Main.scene.ui;
        // On any other page the item simply stays where it is.
        if (ui.currentPage != null && ui.currentPage == ui.pageSkill)
        {
            Vector3 currentPos = itemObj.transform.localPosition;
            // The item jumps 15 units left and up, then slides back over 0.2 s. An item at (100,
            // 0) starts at (85, 15).
            itemObj.transform.localPosition = new Vector3(currentPos.x - 15, currentPos.y + 15, currentPos.z);
            TweenPosition tp = itemObj.GetComponent<TweenPosition>();
            if (tp != null)
            {
                Destroy(tp);
            }
            // A fresh TweenPosition is used so that settings or callbacks from an earlier tween
            // are not carried over.
            tp = itemObj.AddComponent<TweenPosition>();
            tp.from = itemObj.transform.localPosition;
            tp.to = currentPos;
            tp.duration = 0.2f;
            tp.enabled = true;
            EventDelegate ed = new EventDelegate();
            ed.target = this;
            ed.methodName = "_resetObj";
            ed.parameters[0] = new EventDelegate.Parameter(itemObj);
            tp.SetOnFinished(ed);
        }
    }

    void _resetObj(GameObject obj)
    {
        // Toggling the item off and on reruns its OnDisable and OnEnable once the slide ends.
        obj.SetActive(false);
        obj.SetActive(true);
    }

    //装备图标
    public void ItemStartRotate(GameObject itemObj)
    {
        TweenRotation tr = itemObj.GetComponent<TweenRotation>();
        if (tr == null)
        {
            tr = itemObj.AddComponent<TweenRotation>();
        }
        // PingPong swings the z angle between 1 and −1 degrees every 0.1 s until it is stopped.
        tr.from = new Vector3(0, 0, 1);
        tr.to = new Vector3(0, 0, -1);
        tr.duration = 0.1f;
        tr.style = UITweener.Style.PingPong;
        tr.enabled = true;
    }
    protected void itemStopRotate(GameObject itemObj)
    {
        TweenRotation tr = itemObj.GetComponent<TweenRotation>();

        if (tr != null && tr.isActiveAndEnabled)
        {
            tr.enabled = false;
            // Zeroing the angles keeps a stopped icon from staying tilted at its last wobble
            // angle.
            itemObj.transform.localEulerAngles = Vector3.zero;
        }
    }

    //装备背包图标
    protected void itemRotate(GameObject itemObj)
    {
        TweenScale ts = itemObj.GetComponent<TweenScale>();
        if (ts == null)
        {
            ts = itemObj.AddComponent<TweenScale>();
        }
        // Despite the name, this scales y between 0.9 and 1 every 0.3 s in a ping-pong loop.
        ts.from = new Vector3(1, 0.9f, 1);
        ts.to = new Vector3(1, 1, 1);
        ts.duration = 0.3f;
        ts.style = UITweener.Style.PingPong;
        ts.enabled = true;
    }
}
