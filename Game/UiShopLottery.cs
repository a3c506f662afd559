/*
 * Animates opening a shop reward box. It lights an effect for the box type, then spawns one card
 * per slot; the number of slots is 1, 4 or 7, chosen by type mod 3. Each card grows and spins to a
 * peak, drops to its slot, squashes, and then reveals its item. The tween steps are chained
 * through EventDelegate callbacks that name methods by string. When the cards are done, a
 * background click either shows segment info and arms a second click for the segment fly, or
 * closes the reward window.
 */
using System.Collections;
using System.Collections.Generic;
using VALBEZA;
using UnityEngine;

public class UiShopLottery : UiLottery
{
    public GameObject[] boxEffects;

    /// <summary>
    /// Types 1 to 6 light effect index type-1, type 9 reuses index 5, and any other type lights
    /// nothing; the type is stored for later checks.
    /// </summary>
    private void _setBoxEffect(int boxType)
    {
        this.boxType = boxType;
        switch (boxType)
        {
            case 1:
                boxEffects[0].SetActive(true);
                break;
            case 2:
                boxEffects[1].SetActive(true);
                break;
            case 3:
                boxEffects[2].SetActive(true);
                break;
            case 4:
                boxEffects[3].SetActive(true);
                break;
            case 5:
                boxEffects[4].SetActive(true);
                break;
            case 6:
                boxEffects[5].SetActive(true);
                break;
            case 9:
                boxEffects[5].SetActive(true);
                break;
        }
    }

    public IEnumerator SetCardEffect(int type, Item[] cardItem)
    {
        _setBoxEffect(type);
        var cardItemList = new List<Item>();
        // The copied list is handed to every spawned card.
        cardItemList.AddRange(cardItem);

        // 显示奖励箱子
        yield return new WaitForSeconds(wait_box_time);
        var endPosition = new Vector3[0];
        // For example, types 1 and 4 give remainder 1 and one slot, types 2 and 5 give four slots,
        // and types 3, 6 and 9 give seven. A negative type leaves the empty array, so no cards
        // spawn.
        var temp = type % 3;
        if (temp == 1)
            endPosition = endPositionArray1;
        else if (temp == 2)
            endPosition = endPositionArray4;
        else if (temp == 0)
            endPosition = endPositionArray7;
        var boxItemList = new List<UiOpenBoxItem>();
        for (var i = 0; i < endPosition.Length; i++)
        {
            // Cards spawn at y = 295 with a 0.3 s stagger. `_objToPeak` enables the prefab's
            // existing TweenPosition, so the BoxItem prefab must carry one.
            var objTemp = NGUITools.AddChild(gameObject, BoxItem.gameObject);
            objTemp.transform.localPosition = new Vector3(0, 295, 0);
            var boxItem = objTemp.GetComponent<UiOpenBoxItem>();
            boxItem.SetInfo(this, cardItemList, true);
            boxItemList.Add(boxItem);
            _objToPeak(objTemp, endPosition[i]);
            // Cards render at depth 20 while flying and drop to depth 9 when they land.
            objTemp.GetComponent<UIPanel>().depth = 20;
            yield return new WaitForSeconds(0.3f);
        }

        yield return new WaitForSeconds(wait_time_next);
        // The list and background click are set only after every card has spawned and the final
        // wait has passed, so earlier taps do nothing.
        this.boxItemList = boxItemList;
        backListener.onClick = _bgClickShowSegInfo;
        addSegTween();
    }

    private readonly Vector3 cardStartPosition = new Vector3(0, 300, 0);
    private readonly Vector3[] endPositionArray1 = {new Vector3(0f, -100f, 0f)};

    private readonly Vector3[] endPositionArray4 =
    {
        new Vector3(-80f, 60f, 0f), new Vector3(80f, 60f, 0f), new Vector3(-80f, -140f, 0f), new Vector3(80f, -140f, 0f)
    };

    private readonly Vector3[] endPositionArray7 =
    {
        new Vector3(-80f, 100f, 0f), new Vector3(80f, 100f, 0f),
        new Vector3(-150f, -100f, 0f), new Vector3(0f, -100f, 0f), new Vector3(150f, -100f, 0f),
        new Vector3(-80f, -300f, 0f), new Vector3(80f, -300f, 0f)
    };

    private void _bgClickShowSegInfo(GameObject obj)
    {
        // The listener is cleared first so repeated taps cannot run this step twice.
        backListener.onClick = null;
        if (_isHaveSegment())
        {
            setSegmentInfo(boxItemList);
            // After 2.5 s the parameterless overload re-arms the background with the click handler
            // for the segment fly.
            Invoke("_bgClickSegFly", 2.5f);
        }
        else
        {
            // With no segments, assigning null through the page setter destroys the reward window.
            Main.scene.ui.pageShop.OpenShopBox = null;
        }
    }

    private bool _isHaveSegment()
    {
        var iCount = boxItemList.Count;
        for (var i = 0; i < iCount; i++)
            if (boxItemList[i].SegmentCount != 0)
                return true;
        return false;
    }

    private void _bgClickSegFly()
    {
        backListener.onClick = _bgClickSegFly;
    }

    private void _bgClickSegFly(GameObject obj)
    {
        if (boxItemList != null)
        {
            backListener.onClick = null;
            if (boxType == (int) SHOP_TYPE.ITEM_9_YIDUIHUN)
                clickSegFly();
            else
                clickSegFly();
        }
    }

    private void _objPeakToBottom(GameObject obj, Vector3 endPos)
    {
        obj.transform.localScale = Vector3.one;
        const float duration = 0.3f;

        // The TweenPosition that carried the card to its peak is destroyed and replaced with a
        // fresh one aimed at the card's slot.
        var tp = obj.GetComponent<TweenPosition>();
        if (tp != null) Destroy(tp);

        tp = obj.AddComponent<TweenPosition>();
        tp.from = obj.transform.localPosition;
        tp.to = endPos;
        tp.enabled = true;
        tp.duration = duration;
        var ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "_objToBottomComplete";
        // EventDelegate finds the method by name and passes parameters by position, so the name
        // and signature of `_objToBottomComplete` must stay in step.
        ed.parameters[0] = new EventDelegate.Parameter(obj);
        tp.SetOnFinished(ed);
    }

    private void _objToPeak(GameObject obj, Vector3 endPos)
    {
        // The card grows from 0.4 to full scale over 0.3 s while rocking between +65° and -65° on
        // y in a ping-pong.
        obj.transform.localScale = Vector3.one * 0.4f;
        var ts = obj.AddComponent<TweenScale>();
        ts.from = obj.transform.localScale;
        ts.to = Vector3.one;
        ts.duration = 0.3f;
        ts.enabled = true;

        var tr = obj.AddComponent<TweenRotation>();
        tr.from = new Vector3(0f, 65f, 0f);
        tr.to = tr.from * -1;
        tr.style = UITweener.Style.PingPong;
        tr.duration = 0.3f;
        tr.enabled = true;
        var tp = obj.GetComponent<TweenPosition>();
        tp.enabled = true;
        //to pos
        var ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "_objPeakToBottom";
        ed.parameters[0] = new EventDelegate.Parameter(obj);
        ed.parameters[1] = new EventDelegate.Parameter(endPos);
        tp.SetOnFinished(ed);
    }

    private void _objToBottomComplete(GameObject obj)
    {
        // Stops the rocking and levels the card. Its image is squashed to 0.7 height and springs
        // back over 0.15 s before the item is revealed.
        obj.GetComponent<TweenRotation>().enabled = false;
        obj.transform.localEulerAngles = Vector3.zero;
        var image = obj.GetComponent<UiOpenBoxItem>().texImage;
        image.transform.localScale = new Vector3(1f, 0.7f, 1f);
        var ts = image.gameObject.AddComponent<TweenScale>();
        ts.from = image.transform.localScale;
        ts.to = Vector3.one;
        ts.duration = 0.15f;
        ts.enabled = true;
        var ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "_itemMoveFinished";
        ed.parameters[0] = new EventDelegate.Parameter(obj);
        ts.SetOnFinished(ed);
        obj.GetComponent<UIPanel>().depth = 9;
    }

    private void _itemMoveFinished(GameObject obj)
    {
        obj.GetComponent<UiOpenBoxItem>().ShowItemInfo();
    }
}
