/*
 * Base for grid cells whose listener click is routed to the subclass's GridClick. Each cell holds
 * an optional click-hint object that it can hand out or destroy. addPositionTween is run as a
 * coroutine by subclasses: it slides a cell with a TweenPosition and picks the finish callback by
 * direction. moveFinish reveals a blank object and destroys the moved one.
 */
using System.Collections;
using UnityEngine;

public abstract class UIGridItem : MonoBehaviour
{
    public int index;
    public UIEventListener gridListener;
    public abstract void GridClick(GameObject obj);
    public GameObject objClickHint;
    public bool isItemEmpty = true;  

    void Awake()
    {
        if (gridListener != null)
        {
            Main.monoTool.AddBtnSound(gridListener.gameObject, "Sound/ButtonDown");
            // Without a gridListener the cell gets neither a click handler nor a button sound.
            gridListener.onClick = GridClick;
        }
    }

    public void SetClickHint(GameObject obj)
    {
        objClickHint = obj;
    }

    public void RemoveClickHint()
    {
        if (objClickHint != null)
        {
            NGUITools.Destroy(objClickHint);
        }        
    }
    public GameObject GetClickHint()
    {
        return objClickHint;
    }

    protected IEnumerator addPositionTween(Vector3 from, Vector3 to, GameObject obj, bool upToBottom, GameObject objBlank = null)
    {        
        // The short wait lets the caller's changes settle before the tween is set up.
        yield return new WaitForSeconds(0.03f);
        Main.scene.ui.pageSkill.objBgCollider.SetActive(true);
        // An existing TweenPosition is reused and overwritten, so repeated moves never stack
        // components.
        TweenPosition tp = obj.GetComponent<TweenPosition>();
        if (tp == null)
        {            
            tp = obj.AddComponent<TweenPosition>();
        }
        tp.from = from;
        tp.to = to;        
        tp.duration = 0.5f;        

        EventDelegate ed = new EventDelegate();        
        ed.target = this;        
        // Upward moves pass only the moved object to their callback, while downward moves pass the
        // blank first and the moved object second, matching moveFinish's parameter order.
        if (!upToBottom)
        {   
            ed.methodName = "_moveFinished";
            ed.parameters[0] = new EventDelegate.Parameter(obj);
        }
        else
        {
            ed.methodName = "moveFinish";            
            ed.parameters[0] = new EventDelegate.Parameter(objBlank);
            ed.parameters[1] = new EventDelegate.Parameter(obj);
        }
        tp.SetOnFinished(ed);
        tp.enabled = true;        
        yield return null;
    }
    
    protected void moveFinish(GameObject objBlank, GameObject objDestroy)
    {                
        objBlank.SetActive(true);
        NGUITools.Destroy(objDestroy);        
    }

    void _waitTimeHintObj()
    {
        Main.scene.ui.pageSkill.objBgCollider.SetActive(false);
    }
}
