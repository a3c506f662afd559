/*
 * Shows four equipment icons for the character's current page in a horizontal row. Icons are
 * cloned from a template object, placed GAP_WIDTH apart at 0.4 scale, and kept in a list so that
 * repeated SetInfo calls reuse them. Each slot index then fetches that page's equipment and hands
 * it to its icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiaEquipGroup : MonoBehaviour
{
    public GameObject ObjEquipIco;
    public float GAP_WIDTH = 52;
    private List<IcoEquip> icoEquipList = new List<IcoEquip>();

    public void _initIcoList()
    {
        GameObject icoObj;
        Vector3 baseSkillPos;
        // Starting from the current list count means only missing icons are created, so once four
        // exist this adds nothing. With GAP_WIDTH 52, the fourth icon (i = 3) sits 156 units to
        // the right of the template.
        for (int i = icoEquipList.Count; i < 4; ++i)

        {
            icoObj = NGUITools.AddChild(ObjEquipIco.transform.parent.gameObject, ObjEquipIco);
            baseSkillPos = ObjEquipIco.transform.localPosition;

            icoObj.transform.localPosition = new Vector3(baseSkillPos.x + GAP_WIDTH * i, baseSkillPos.y,
                                    baseSkillPos.z);
            icoObj.transform.localScale = Vector3.one * 0.4f;
            icoEquipList.Add(icoObj.GetComponent<IcoEquip>());
            icoObj.SetActive(true);
        }
    }

    public void SetInfo()
    {
        int curPage = Main.data.character.currentPage;
        _initIcoList();
        // Slot i of the page maps to icon i.
        for (int i = 0; i < icoEquipList.Count; i++)
        {
            DefEquip.EquipData equipData = Main.data.character.GetEquipSlot(curPage, i);
            icoEquipList[i].SetInfo(equipData);
        }
    }
    /// <summary>
    /// Takes the first entry on the current page whose bag index equals the slot and whose ID is
    /// nonzero; if nothing matches, the icon gets a default EquipData.
    /// </summary>
    private void _setInfo(IcoEquip icoEquip, int slotItem)
    {
        List<DefEquip.EquipData> eList = Main.data.character.equipList;
        DefEquip.EquipData equipData;
        equipData = new DefEquip.EquipData();
        sbyte curPage = Main.data.character.currentPage;
        for (int i = 0; i < eList.Count; i++)
        {
            if (eList[i].current == curPage)
            {
                if (eList[i].bagIndex == slotItem)
                {
                    if (eList[i].ID != 0)
                    {
                        equipData = eList[i];
                        break;
                    }
                }
            }
        }
        icoEquip.SetInfo(equipData);
    }
}
