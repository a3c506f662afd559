/*
 * Shows a task-guide popup. SetBaseInfo fills in the text, the optional link label and the icon,
 * then scales the popup in with its TweenScale. Each show restarts a 4-second timer. When the
 * timer fires, the tween plays in reverse and the object is deactivated once the tween's duration
 * has passed. Clicking ObjClickShowTip shows the popup again, and clicking the link label runs the
 * delegate passed to SetBaseInfo.
 */
using UnityEngine;

public class TaskInfo : MonoBehaviour
{
    public GameObject ObjClickShowTip;
    public UILabel labTaskInfo;
    public UILabel labClickInfo;
    int conditionId;
	
    // Use this for initialization
    void Start ()
    {
        // The link label's click is hooked only if a delegate is already stored when Start runs.
        // SetBaseInfo stores one and activates the object, so calling it before the first frame is
        // enough.
        if (ClickInfoEvent != null)
        {
            labClickInfo.GetComponent<UIEventListener>().onClick = _clickHint;
            Main.monoTool.AddBtnSound(labClickInfo.gameObject, "Sound/ButtonDown");
        }
        UIEventListener.Get(ObjClickShowTip).onClick = _showClickTip;
    }

    void _showClickTip(GameObject obj)
    {
        _showOpenTween();
    }

    void _clickHint(GameObject obj)
    {
        Main.sound.PlayBtnAudio();   
        if (ClickInfoEvent != null)
        {
            // Condition 2 first springs the scroll view panel back to the origin, then runs the
            // delegate 0.3 s later so the spring has time to move.
            if (conditionId == 2)
            {
                SpringPanel springPanel = Main.scene.ui.panelScrollView.GetComponent<SpringPanel>();
                if (springPanel == null)
                {
                    springPanel = Main.scene.ui.panelScrollView.gameObject.AddComponent<SpringPanel>();
                }
                springPanel.target = Vector3.zero;
               springPanel.enabled = true;
                Invoke("_exeClickInfo", 0.3f);
            }
            else
            {
                ClickInfoEvent();
            }
        }
    }

    void _exeClickInfo()
    {
        ClickInfoEvent();
    }

    public void SetBaseInfo(DefTaskGuid.TaskGuid guidData, ClickInfoDelegate click)
    {
        conditionId = guidData.ConditionId;
        labTaskInfo.text = guidData.GuidInfo;
        // A null or empty link text hides the link label entirely.
        if (string.IsNullOrEmpty(guidData.LinkInfo))
        {
            labClickInfo.gameObject.SetActive(false);
        }
        else
        {
            labClickInfo.gameObject.SetActive(true);
            labClickInfo.text = guidData.LinkInfo;
        }
        ClickInfoEvent = click;
        transform.gameObject.SetActive(true);
        transform.parent.gameObject.SetActive(true);
        // Rewinding the tween and zeroing the scale makes every show grow from nothing, even if a
        // previous show was still animating.
        transform.GetComponent<TweenScale>().ResetToBeginning();
        transform.localScale = Vector3.zero;
        _setIconInfo(guidData.IconStr);
        _showOpenTween();
    }

    public UITexture TexGetIcon;
    public GameObject ObjTexFrame;
    void _setIconInfo(string iconStr)
    {
        // The string "0" means no icon: the frame and texture are hidden and the label takes width
        // 215 instead of 172.
        if (iconStr == "0")
        {
            ObjTexFrame.SetActive(false);
            TexGetIcon.gameObject.SetActive(false);
            labTaskInfo.width = 215;
        }
        else
        {
            TexGetIcon.gameObject.SetActive(true);
            TexGetIcon.mainTexture = Main.netResource.GetImageFromAB(iconStr);
            if (TexGetIcon.mainTexture.height > 60)
            {
                ObjTexFrame.SetActive(true);
                // Textures taller than 60 are fitted to height 60 with their aspect kept. For
                // example, 120 high by 80 wide gives rat 1.5 and width (int)(60 / 1.5) = 40.
                float rat = TexGetIcon.mainTexture.height * 1.0f / TexGetIcon.mainTexture.width;
                TexGetIcon.height = 60;
                TexGetIcon.width = (int)(60 / rat);
            }
            else
            {
                ObjTexFrame.SetActive(false);
                TexGetIcon.MakePixelPerfect();
            }
            labTaskInfo.width = 172;
        }
    }

    event ClickInfoDelegate ClickInfoEvent;
    public delegate void ClickInfoDelegate();

    void _showOpenTween()
    {
        gameObject.SetActive(true);
        transform.GetComponent<TweenScale>().PlayForward();
        // Cancelling first means repeated shows restart the 4-second countdown instead of queuing
        // several hide calls.
        CancelInvoke("_waitTimeHideTask");
        Invoke("_waitTimeHideTask", 4);
    }

    void _waitTimeHideTask()
    {
        TweenScale tweenScale = transform.GetComponent<TweenScale>();
        tweenScale.PlayReverse();
        CancelInvoke("_hideTaskInfo");
        // Deactivation waits exactly as long as the reverse tween lasts.
        Invoke("_hideTaskInfo", tweenScale.duration);
    }

    void _hideTaskInfo()
    {
        gameObject.SetActive(false);
    }

}
