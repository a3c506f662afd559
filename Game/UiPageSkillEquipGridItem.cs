/*
 * One equipment slot on the skill page. It reads its equipment from the character data by index,
 * treating an ID of 0 as empty. A filled slot gets an IcoEquip child, built once from the grid's
 * template and reused. A tap while the selection background is open equips the chosen item into
 * this slot and updates the installed markers in the list. A tap otherwise opens the detail popup
 * for the equipped item.
 */
using UnityEngine;

public class UiPageSkillEquipGridItem : UIGridItem
{
    private GameObject objItem;

    public IcoEquip ico;
    //装备数据
    public DefEquip.EquipData equipDataItem;

    public void UpdateUi()
    {
        if (objItem != null)
            objItem.SetActive(true);
        // ico is cleared first and is only rebuilt by ShowItem for a filled slot, so an empty slot
        // ends with ico null.
        ico = null;
        _setEquipDataItem();
        ShowItem();
    }

    private void _setEquipDataItem()
    {
        DefEquip.EquipData data = Main.data.character.GetEquipDataByIndex(index);

        // An ID of 0 marks an empty slot. equipDataItem keeps its previous value in that case, so
        // check isItemEmpty before reading it.
        if (data.ID == 0)
        {
            isItemEmpty = true;
            if (objItem != null)
                objItem.SetActive(false);
            ico = null;
            return;
        }

        equipDataItem = data;

        isItemEmpty = false;
    }

    public void ResetIco()
    {
        // Reloads data for a slot already known to be filled. isItemEmpty is not rechecked.
        equipDataItem = Main.data.character.GetEquipDataByIndex(index);
        ShowItem();
    }

    public void ShowItem()
    {
        if (isItemEmpty == false)
        {
            if (objItem == null)
            {
                objItem = NGUITools.AddChild(gameObject,
                    Main.scene.ui.pageSkill.equipGrid.ObjEquipItem);
            }
            objItem.SetActive(true);
            ico = objItem.GetComponent<IcoEquip>();
            ico.SetInfo(equipDataItem);
            // The icon's own collider is turned off so taps are handled by the slot.
            objItem.GetComponent<BoxCollider>().enabled = false;
            // The slot hides itself here. The grid's reveal coroutine shows it again.
            gameObject.SetActive(false);
        }
    }

    public override void GridClick(GameObject _obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            UiPageSkill skillPage = Main.scene.ui.pageSkill;
            UiPageSkillSelectBg skillSelect = skillPage.skillSelectBg;
            if (skillSelect.gameObject.activeSelf)
            {//正在选择装备
                // The equip path runs only when an item is actually selected. Otherwise the tap
                // does nothing while selection is open.
                GameObject onSelectObj = skillSelect.GetSelectEquipIco();
                if (onSelectObj != null)
                {
                    skillSelect.BgClick(null);
                    skillPage.equipGrid.StopRotate(index);
                    string newEquipPId = skillSelect.GetSelectEquipPID();
                    ///如果不为空，那么移除旧装备
                    if (ico != null)
                    {
                        // ico is still the previous occupant here, so its pId is passed as the
                        // item to remove.
                        skillPage.equipGrid.OnEquip(ico.pId, newEquipPId, index);
                    }
                    else
                    {
                        skillPage.equipGrid.OnEquip(string.Empty, newEquipPId, index);
                    }

                    //重新设置图标
                    _setEquipDataItem();
                    // The new item is marked installed first, then the previous occupant, still
                    // held in ico, is marked not installed.
                    skillPage.skillList.createEquipList.
                        SetEquipObjStatus(skillSelect.GetSelectEquipId(), true);
                    if (ico != null)
                        skillPage.skillList.createEquipList.
                            SetEquipObjStatus(ico.GetData().ID, false);
                    _objFlyEffect(onSelectObj, null, false);

                }
            }
            else
            {
                if (ico != null)
                {
                    skillPage.skillList.ComposeEquipInfoSkill(ico.GetData(), false);
                }
            }

            // The guide step is advanced on every tap that gets past the multi-touch check,
            // whichever branch ran.
            Main.guide.Next(gameObject.name, true);
        }
    }

    private void _objFlyEffect(GameObject objSelect, GameObject objBlank, bool isFlyBottom)
    {
        //飞行特效：飞出去的那个
        GameObject obj = GameObject.Instantiate<GameObject>(objSelect);
        obj.transform.parent = transform;
        obj.transform.localScale = Vector3.one;
        Vector3 v = obj.transform.localPosition;
        obj.transform.localPosition = new Vector3(v.x, v.y - 240, v.z);
        Main.monoTool.ResetDepth(obj, 30);
        StartCoroutine(
            addPositionTween(obj.transform.localPosition, objSelect.transform.localPosition, obj, false, null));
        if (isFlyBottom)
        {
            //飞行特效：飞进来的那个
            obj = NGUITools.AddChild(gameObject,
                ico.gameObject);

            obj.SetActive(true);
            Main.monoTool.ResetDepth(obj, 15);
            Vector3 target = NGUIMath.WorldToLocalPoint(
                objBlank.transform.position, UICamera.mainCamera, UICamera.mainCamera, ico.transform);
            target = new Vector3(target.x, target.y, target.z);
            StartCoroutine(
                addPositionTween(obj.transform.localPosition, target, obj, true, objBlank));
        }
    }

    private void _moveFinished(GameObject objDestroy)
    {
        // Looks up fresh data by pId, then either redraws the existing icon or builds one. The
        // flying copy is destroyed at the end.
        DefEquip.EquipData equipData = Main.data.equipData.GetEquipData(equipDataItem.pID);
        if (ico != null)
        {
            ico.gameObject.SetActive(true);
            ico.SetInfo(equipData);
        }
        else
        {
            ShowItem();
            gameObject.SetActive(true);
        }
        // Invoke finds the method by name, 0.4 s later.
        Invoke("_waitTimeHintObj", 0.4f);
        NGUITools.Destroy(objDestroy);
    }
}
