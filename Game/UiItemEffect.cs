/*
 * Makes a popup element fade in while rising GAP_LENGTH units, then animate the numbers it holds.
 * Which animation runs depends on which labels are assigned: a counting item total, a filling
 * progress slider, or a counting added amount. Each counting loop calls itself again through
 * Invoke every 0.1 seconds until it reaches its target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用于界面上道具数量增加的效果
/// </summary>
public class UiItemEffect : MonoBehaviour
{
    //间隔
    private const int GAP_LENGTH = 10;
    //跳动次数
    private const int loopCount = 10;
    //是否设置进度
    public UILabel labProcess;
    /// <summary>
    /// In the progress mode, labProcess and sliderPro must both be set, and objFull turns on once
    /// the slider reaches 1.
    /// </summary>
    public UISlider sliderPro;
    /// <summary>
    /// Progress still to be added by _setProcess. It counts down by 0.1 on each step.
    /// </summary>
    private float sliderProcess;
    public GameObject objFull;
    //是否设置物品数量
    public UILabel labItemCount;
    /// <summary>
    /// 增加的数量
    /// </summary>
    public UILabel labAddCount;
    //增加的Count值
    private int addCount;
    /// <summary>
    /// Final slider value that is restored when the fill ends.
    /// </summary>
    private float sliderValue;

    //当前物品数量
    private int curCount;
    private bool isPositive;
    //单次增加数量
    private int addSingleCount;
    private int endValue;
    private int singleInt;
    /// <summary>
    /// Runs on creation, so the labels to use must already be assigned on the prefab. The object
    /// needs a UISprite on it.
    /// </summary>
    void Awake()
    {
        //按照间隔还原位置
        var initVect = this.transform.localPosition;
        // Moves down by GAP_LENGTH so the position tween can bring it back to where it was placed.
        this.transform.localPosition = new Vector3(initVect.x, initVect.y -GAP_LENGTH , initVect.z);
        //初始为透明的
        var sprite = GetComponent<UISprite>();
        sprite.alpha = 0;
        //计算动画
        _addTween();
    }

    private void _addTween()
    {
        //透明度变化
        var tweenAlpha = gameObject.AddComponent<TweenAlpha>();
        tweenAlpha.from = 0.0f;
        tweenAlpha.to = 1.0f;
        tweenAlpha.duration = 0.3f;
        tweenAlpha.enabled = true;
        //位置变化
        var tweenPos = gameObject.AddComponent<TweenPosition>();
        tweenPos.from = this.transform.localPosition;
        var vect = tweenPos.from;
        tweenPos.duration = tweenAlpha.duration;
        tweenPos.to = new Vector3(vect.x , vect.y + GAP_LENGTH, vect.z);

        tweenPos.enabled = true;
        // Only the first matching branch runs. The labAddCount-only branch needs addCount to be
        // nonzero already at this point.
        if (labItemCount != null && labAddCount != null)
        {
            //有特定值显示
            Invoke("_getItemInfo", tweenPos.duration);
        }
        else if (labProcess != null && sliderPro!=null)
        {
            //设置进度信息
            Invoke("_setProcessInfo", tweenPos.duration);
        }
        else if (labAddCount != null&& addCount!=0)
        {
            //有特定值显示
            _setSingleItem();
        }
    }

    /// <summary>
    /// Uses the first two integers read from the label as numerator and denominator. If none are
    /// found, the fill target is 1.
    /// </summary>
    private void _setProcessInfo()
    {
        var strList = SystemTools.GetIntList(labProcess.text);
        if (strList.Count != 0)
        {
            float value = strList[0]*1.0f/strList[1];
            sliderProcess = value;
        }
        else
        {
            sliderProcess = 1;
        }
        sliderValue = sliderProcess;
        _setProcess();
    }

    /// <summary>
    /// Adds 0.1 on each step. With a target of 0.45, it takes five steps (0.35, 0.25, 0.15, 0.05,
    /// -0.05) and then sets the slider to exactly 0.45.
    /// </summary>
    private void _setProcess()
    {
        float gap = 0.1f;
        sliderPro.value += gap;
        sliderProcess -= gap;
        if (sliderProcess <= 0)
        {
            sliderPro.value = sliderValue;
        }
        else
        {
            Invoke("_setProcess",0.1f);
        }
        if (sliderPro.value >= 1)
        {
            objFull.SetActive(true);
        }
    }

    /// <summary>
    /// Reads the current count and the added amount from the two labels. The step is a tenth of the
    /// amount, rounded up. If no current count is found, nothing counts.
    /// </summary>
    private void _getItemInfo()
    {
        var curStr =SystemTools.GetStr(labItemCount.text);
        var strCur = SystemTools.GetIntList(curStr);
        if (strCur.Count != 0)
        {
            curCount = strCur[0];
            //计算增加值
            var addStr = SystemTools.GetStr(labAddCount.text);
            List<int> addList = SystemTools.GetIntList(addStr);
            if (addList.Count.Equals(0))
            {
                addCount = 0;
            }
            else
            {
                addCount = addList[0];
            }
            addSingleCount = Mathf.CeilToInt(addCount * 1.0f / loopCount);
            endValue = curCount + addCount;
            isPositive = endValue > curCount;
            _setItemCount();
        }
    }

    /// <summary>
    /// Example: from 5 adding 23, the step is 3 and the target 28. The label shows 5, 8, up to 26.
    /// The next call would show 29 but replaces it with 28 in the same call. Negative amounts count
    /// down the same way.
    /// </summary>
    private void _setItemCount()
    {
        labItemCount.text = curCount.ToString();
        if (isPositive)
        {
            if (curCount < endValue)
                Invoke("_setItemCount", 0.1f);
            else
            {
                labItemCount.text = endValue.ToString();
            }
        }
        else
        {
            if (curCount > endValue)
                Invoke("_setItemCount", 0.1f);
            else
            {
                labItemCount.text = endValue.ToString();
            }
        }
        curCount += addSingleCount;
    }

    /// <summary>
    /// 设置增加单值
    /// </summary>
    public void SetAddCount(int addcount)
    {
        addCount = addcount;
        addSingleCount = Mathf.CeilToInt(addCount * 1.0f / loopCount);
    }

    /// <summary>
    /// Counts labAddCount up from zero in steps of addSingleCount and ends on exactly addCount.
    /// </summary>
    private void _setSingleItem()
    {
        labAddCount.text = singleInt.ToString();
        if (singleInt < addCount)
            Invoke("_setSingleItem", 0.1f);
        else
        {
            labAddCount.text = addCount.ToString();
        }
        singleInt += addSingleCount;
    }

    
}
