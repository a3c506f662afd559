using UnityEngine;

/// <summary> UI新手引导表现类 </summary>
public class GuideUi : MonoBehaviour {
    /*
     * 可选择的点击手与UI的层深关系说明,当点击手作为Tip指示时，Tip文字会扣在点击手上层
     * 
     * interval = 9
     * ChildDepth = 1500 - 2000 + 9
     * maxDepth = 2200
     * 
     * 类别如下：
     * 
     * 一 、锁屏界面的点击手（最高层深，最高显示优先级）
     * 层深：
     * ChildDepth ~ 1500 + interval;
     * 
     * 二 、普通弹出界面的点击手（高层深，高显示优先）
     * 层深：
     * ChildDepth ~ 2000
     * 
     * 三 、点击手指示Tip（高层深，高显示优先）
     * 层深：
     * 2000 ~ ChildDepth + interval
     * 
     * 四 、手指划动指示（高层深，高显示优先）
     * 层深：
     * 2000 ~ ChildDepth + interval
     * 
     * 五 、点击手：（高层深，高显示优先）
     * 如果需要实现特殊显示，则与以上类型相同
     * 否则
     * ChildDepth ~ 2000
     * 
     */

    /// <summary> 主导航点击手指 </summary>
    public GameObject HandClick;
    /// <summary> 手指向上滑动特效 </summary>
    public GameObject HandMoveUp;
    /// <summary> 手指向右滑动特效 </summary>
    public GameObject HandMoveRight;
    /// <summary> 手指向下滑动特效 </summary>
    public GameObject HandLook;
    /// <summary> 魔眼闪电特效 </summary>
    public GameObject BoxMagic;
    /// <summary> 生命闪电特效 </summary>
    public GameObject BoxHp;
    /// <summary> 轮回闪电特效 </summary>
    public GameObject BoxRound;
    /// <summary> 宾客盒子的光圈特效 </summary>
    public GameObject bid;

    /// <summary> 需要悬浮遮罩的目的地 </summary>
    public GuideUiMask[] maskArray;

    /// <summary> 底层自屏蔽用黑色碰撞框 </summary>
    public GameObject ForbidMask;

    /// <summary> 指示Tip挂载节点 描述and箭头 </summary>
    public GameObject guideDesTip;
    /// <summary> 指示Tip挂载节点 图片组合 </summary>
    public GameObject guidePicTip;

    /// <summary> 指示Tip描述 </summary>
    public GuideUiTip desTip;
    /// <summary> 指示Tip图片 </summary>
    public GuideUiTip picTip;


    void Awake() {

    }

    void Start() {

    }

    #region 指示Tip相关

    /// <summary> 生成一个描述指示Tip </summary>
    /// <param name="_parent"></param>
    /// <param name="_depth"></param>
    /// <param name="_sort"></param>
    /// <param name="_location"></param>
    /// <param name="_des"></param>
    public void CreateDesTip(Transform _parent, int _depth, int _sort, int _location, string _des) {
        // Nothing is built if the prefab or parent is missing, so desTip may still point at an
        // earlier tip.
        if (guideDesTip != null && _parent != null) {
            GameObject go = Main.monoTool.InstantiateObj(guideDesTip);
            go.transform.parent = _parent;
            go.transform.localScale = new Vector3(1, 1, 1);
            // World position is zeroed after parenting, so the tip sits at the world origin
            // whatever its parent's position.
            go.transform.position = new Vector3(0, 0, 0);
            desTip = go.GetComponent<GuideUiTip>();
            desTip.SetInfo(_location, _des);

            UIPanel uiPanel = go.GetComponent<UIPanel>();
            // Depth and sorting order set the tip's place among the layers described above so it
            // draws over the hand or the dimmed screen.
            uiPanel.depth = _depth;
            uiPanel.sortingOrder = _sort;
        }
    }

    public void DelDesTip() {
        if (desTip != null && desTip.gameObject != null) {
            // Destroy is deferred to the end of the frame; clearing the reference right away lets
            // a new tip be made at once.
            Destroy(desTip.gameObject);
        }
        desTip = null;
    }

    /// <summary> 生成一个图片指示Tip </summary>
    public void CreatePicTip(Transform _parent, int _depth, int _sort, string _targetName) {
        if (guidePicTip != null && _parent != null) {
            GameObject go = Main.monoTool.InstantiateObj(guidePicTip);
            go.transform.parent = _parent;
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.position = new Vector3(0, 0, 0);

            UIPanel uiPanel = go.GetComponent<UIPanel>();
            uiPanel.depth = _depth;
            uiPanel.sortingOrder = _sort;

            picTip = go.GetComponent<GuideUiTip>();
            picTip.SetInfo(_targetName);
        }
    }

    public void DelPicTip() {
        if (picTip != null && picTip.gameObject != null) {
            Destroy(picTip.gameObject);
        }
        picTip = null;
    }
    #endregion
}
