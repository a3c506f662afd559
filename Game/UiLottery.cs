/*
 * Base for box-opening screens. addSegTween sorts each boxItemList entry's fragment and soul
 * objects into skill and equipment lists by segment type. clickSegFly then flies them to the top
 * bar or the skill-collect target. Each finished flight calls _closePanel, which counts arrivals,
 * refreshes the top-bar count once enough have landed and clears the shop's open-box reference. A
 * background tap sets both wait times to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiLottery : MonoBehaviour
{
    public UIEventListener backListener;
    public UiOpenBoxItem BoxItem;

    protected float wait_box_time = 0.75f;
    protected float wait_time_next = 0.5f;
    protected int boxType;
    

    protected List<GameObject> objSkillSegList = new List<GameObject>();
    protected List<GameObject> objEquipSegList = new List<GameObject>();
    protected List<GameObject> objSkillSoulList = new List<GameObject>();
    protected List<GameObject> objEquipSoulList = new List<GameObject>();

    protected List<UiOpenBoxItem> boxItemList;
    private int skillSegmentCount;
    private int equipSegmentCount;

    /// <summary>
    /// 显示抽奖物品，再点击屏幕后显示的背景图
    /// </summary>
    /// <param name="obj"></param>
    protected void _bgClick(GameObject obj)
    {
            wait_time_next = 0f;
            wait_box_time = 0f;
    }

    /// <summary>
    /// 碎片飞入到上方的时候
    /// </summary>
    protected void clickSegFly()
    {
        //技能碎片和装备碎片必有一个，某些箱子可能不产出碎片
        if ((objSkillSegList.Count == 0 && objEquipSegList.Count == 0))
        {
            NGUITools.Destroy(gameObject);
        }
        else
        {
            if (objSkillSegList.Count != 0)
            {
                GameObject objSkillSeg = Main.scene.ui.topBar.GetSegment(true);
                for (int i = 0; i < objSkillSegList.Count; i++)
                {
                    _addSegmentTween(objSkillSegList[i], objSkillSeg);
                }
            }
            if (objEquipSegList.Count != 0)
            {
                GameObject objEquipSeg = Main.scene.ui.topBar.GetSegment(false);
                for (int i = 0; i < objEquipSegList.Count; i++)
                {
                    _addSegmentTween(objEquipSegList[i], objEquipSeg);
                }
            }
            if (objSkillSoulList.Count != 0)
            {
                for (int i = 0; i < objSkillSoulList.Count; i++)
                {
                    _addSegmentTween(objSkillSoulList[i], Main.scene.ui.ObjSkillCollect);
                }
            }
            if (objEquipSoulList.Count != 0)
            {
                for (int i = 0; i < objEquipSoulList.Count; i++)
                {
                    _addSegmentTween(objEquipSoulList[i], Main.scene.ui.ObjSkillCollect);
                }
            }
        }
    }
    /// <summary>
    /// Counts finished flights across all lists; it is not reset in this class, so it keeps growing
    /// for the panel's lifetime.
    /// </summary>
    int endMoveSegment;
    protected void addSegTween()
    {
        if (boxItemList != null)
        {
            int segType;
            GameObject segObj;
            for (int i = 0; i < boxItemList.Count; i++)
            {
                // Segment type 1 fills the skill lists and type 2 the equipment lists; other types
                // are skipped. One item can add both a fragment object and a soul object.
                segType = boxItemList[i].GetSegmentType();
                if (segType == 1)
                {
                    segObj = boxItemList[i].GetSegObj();
                    if (segObj != null)
                        objSkillSegList.Add(segObj);

                    segObj = boxItemList[i].GetSoulObj();
                    if (segObj != null)
                        objSkillSoulList.Add(segObj);
                }
                else
                    if (segType == 2)
                    {
                        segObj = boxItemList[i].GetSegObj();
                        if (segObj != null)
                            objEquipSegList.Add(segObj);

                        segObj = boxItemList[i].GetSoulObj();
                        if (segObj != null)
                            objEquipSoulList.Add(segObj);
                    }
            }
        }
    }

    private void _addSegmentTween(GameObject obj, GameObject targetObj)
    {
        // For this shop type no flight starts; _closePanel is called directly, once per object
        // that would have flown.
        if (boxType == (int) SHOP_TYPE.ITEM_9_YIDUIHUN)
        {
            _closePanel();
            return;
        }
        // Runs once per flying object, so the name labels are hidden and the item counts are
        // updated on every call.
        SetWindowsTrans();
        // Converts the target's world position into the flying object's parent space, so the end
        // point matches the target on screen.
        Vector3 endPos = NGUIMath.WorldToLocalPoint(targetObj.transform.position, UICamera.mainCamera, UICamera.mainCamera, obj.transform.parent);
        EffectFly fly = obj.AddComponent<EffectFly>();
        EventDelegate cutOK = new EventDelegate();
        // The finish callback is bound by method name to this component, so renaming _closePanel
        // would break it silently.
        cutOK.target = this;
        cutOK.methodName = "_closePanel";
        fly.MoveStart(obj.transform.localPosition, endPos, 0.1f, cutOK, true);

    }

    /// <summary>
    /// 找到碎片飞完所有路径时，执行的代码
    /// </summary>
    private void _closePanel()
    {
        endMoveSegment++;
        // When skill fragments exist, only they count: the skill total refreshes on each call once
        // endMoveSegment reaches their number. With 3 skill and 2 equipment fragments, the 3rd,
        // 4th and 5th arrivals refresh the skill total and the equipment total is never refreshed
        // here.
        if (objSkillSegList.Count != 0)
        {
            if (endMoveSegment >= objSkillSegList.Count)
            {
                Main.scene.ui.topBar.UpdateBaseInfo(UiGoLocation.GoType.SKILL_SEGMENT);
            }
        }
        else
            if (endMoveSegment >= objEquipSegList.Count)
            {
                Main.scene.ui.topBar.UpdateBaseInfo(UiGoLocation.GoType.EQUIP_SEGMENT);
            }
        // The open-box reference is cleared on every call, not only on the last arrival.
        Main.scene.ui.pageShop.OpenShopBox = null;
    }

    protected void setSegmentInfo(List<UiOpenBoxItem> boxItemList)
    {
        // Works on the list passed in, not on the boxItemList field.
        for (int i = 0; i < boxItemList.Count; i++)
        {
            boxItemList[i].SetSegment();
        }
    }

    /// <summary>
    /// 碎片飞入时，设置上方的按钮数量减少
    /// </summary>
    private void SetWindowsTrans()
    {
        for (int i = 0; i < boxItemList.Count; i++)
        {
            boxItemList[i].HideNameLabel();
            boxItemList[i].HideItemBySegCount();
        }
    }

}
