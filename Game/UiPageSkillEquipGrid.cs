/*
 * The row of equipment slots on the skill page. UpdateUi refreshes every slot and then reveals
 * them with a coroutine that pauses after each filled slot. StartRotate and StopRotate show or
 * clear the "pick a slot" state: empty slots get a spinning hint and filled ones rotate. The
 * OnEquip overloads send the equip command and then rewrite both the character's per-page
 * equipment list and the global equipment list.
 */
using UnityEngine;
using System.Collections;

public class UiPageSkillEquipGrid : UIItemGrid
{

    public GameObject ObjEquipItem;
    public GameObject objClickHint;
    public UiPageSkillEquipGridItem[] gridArray;


    public void UpdateUi()
    {
        int i = 0;
        for (i = 0; i < gridArray.Length; i++)
        {
            gridArray[i].UpdateUi();
        }
        // The staggered reveal also re-shows slots that ShowItem deactivated.
        StartCoroutine(_waitTimeShowItemsInfo());
    }
    /// <summary>
    /// Collects the IDs of filled slots in slot order. Empty slots are skipped, so list positions
    /// do not match slot indices.
    /// </summary>
    public System.Collections.Generic.List<int> GetDataIdList()
    {
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
        for (int i = 0; i < gridArray.Length; i++)
        {
            if (gridArray[i].isItemEmpty == false)
            {
                list.Add(gridArray[i].equipDataItem.ID);
            }
        }
        return list;
    }

    IEnumerator _waitTimeShowItemsInfo()
    {
        for (int i = 0; i < gridArray.Length; i++)
        {
            gridArray[i].gameObject.SetActive(true);
            if (gridArray[i].isItemEmpty == false)
            {
                gridItemAddTween(gridArray[i].gameObject);
                // Empty slots appear at once. Only filled ones add a WAIT_NEXT_ITEM_TIME pause, so
                // five filled slots take five pauses.
                yield return new WaitForSeconds(WAIT_NEXT_ITEM_TIME);
            }
        }
    }

    public void StartRotate()
    {
        for (int i = 0; i < gridArray.Length; i++)
        {
            if (gridArray[i].isItemEmpty)
            {
                // The hint is a copy of objClickHint placed 83 units below the slot's origin. The
                // slot keeps it so that RemoveClickHint can remove it later.
                GameObject obj = NGUITools.AddChild(gridArray[i].gameObject, objClickHint);
                obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y - 83, obj.transform.localPosition.z);
                itemRotate(obj);
                obj.SetActive(true);
                gridArray[i].SetClickHint(obj);
            }
            else
            {
                ItemStartRotate(gridArray[i].gameObject);
            }
        }
    }

    public void StopRotate(int _index = -1)
    {
        for (int i = 0; i < gridArray.Length; i++)
        {
            itemStopRotate(gridArray[i].gameObject);
            gridArray[i].RemoveClickHint();
        }
    }

    #region 装备界面逻辑

    public void OnEquip(int oldEquipId, int newEquipId, int slotIndex)
    {
        // Turns equipment IDs into pIds through the list icons. An old ID of -1 means the slot was
        // empty and becomes an empty pId. The new ID must have an icon in the list, or the lookup
        // result is null and this throws.
        CreateEquipList equipList = Main.scene.ui.pageSkill.skillList.createEquipList;
        string oldEquipPId = string.Empty;
        if (oldEquipId != -1)
        {
            oldEquipPId = equipList.GetIcoEquipById(oldEquipId).pId;
        }
        string newEquipPId = equipList.GetIcoEquipById(newEquipId).pId;

        OnEquip(oldEquipPId, newEquipPId, slotIndex);
    }

    public void OnEquip(string oldEquipPId, string newEquipPId, int slotIndex)
    {

        // The command goes out before the local lists change, and the local update does not wait
        // for a reply.
        Main.cmd.character.OnEquip(newEquipPId, slotIndex);

        System.Collections.Generic.List<DefEquip.EquipData> equipDataList
            = Main.data.character.equipList;

        //卸掉旧装备
        if (oldEquipPId != string.Empty)
        {
            for (int i = 0; i < equipDataList.Count; i++)
            {
                if (oldEquipPId == equipDataList[i].pID)
                {
                    // Only entries on the current page are removed, so the same equipment stays
                    // installed on other pages. RemoveAt(i--) steps back one place so the element
                    // that shifts into index i is checked next.
                    if (equipDataList[i].current == Main.data.character.currentPage)
                    {
                        equipDataList.RemoveAt(i--);
                    }
                }
            }
        }

        //装备
        System.Collections.Generic.List<DefEquip.EquipData> equipList
            = Main.data.equipData.GetEquipDataList();
        for (int i = 0; i < equipList.Count; i++)
        {
            DefEquip.EquipData data = equipList[i];
            if (data.pID == newEquipPId)
            {
                // Every global entry with the new pId is tagged with this slot and page and then
                // appended to the character's list.
                data.bagIndex = slotIndex;
                data.current = Main.data.character.currentPage;
                equipDataList.Add(data);
            }
        }
        //重新设置
        Main.data.equipData.SetEquipDataList(equipList);

    }
    #endregion

    /// <summary>
    /// when upgrade equip, reset the equip info
    /// </summary>
    public void ResetIcoInfo(int equipId)
    {
        // Redraws each filled slot that holds the given equipment, for example after an upgrade
        // has changed its level.
        for (int i = 0; i < gridArray.Length; i++)
        {
            if (gridArray[i].isItemEmpty == false)
            {
                if (gridArray[i].ico.GetData().ID == equipId)
                {
                    gridArray[i].ResetIco();
                }
            }
        }
    }
}
