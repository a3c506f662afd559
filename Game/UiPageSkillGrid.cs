/*
 * Shows the skill slots of the character's current skill page. UpdateUi first refreshes every slot
 * from the character data, then a coroutine reveals the slots one by one. StartRotate puts the
 * grid into an edit look, where empty slots get a click hint and filled ones wobble. StopRotate
 * takes that look off again. GetDataItemsIdList reads the fitted ids straight from the character
 * data, not from the slot items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Skill slot grid for the current loadout page.
/// </summary>
public class UiPageSkillGrid : UIItemGrid
{
    public GameObject ObjSkillItem;
    public GameObject objClickHint;
    public UiPageSkillGridItem[] gridArray;

    public void UpdateUi()
    {
        for (int i = 0; i < gridArray.Length; i++)
        {
            gridArray[i].UpdateUi();
        }
        // Every slot's UpdateUi runs before this starts because the coroutine reads the
        // isItemEmpty flag those calls set.
        StartCoroutine(_waitTimeShowItemsInfo());
    }

    /// <summary>
    /// Ids of the skills fitted on the current page, read from the character data.
    /// </summary>
    public List<int> GetDataItemsIdList()
    {
        List<int> list = new List<int>();
        List<DefCharacter.SkillSlot> slotList = Main.data.character.GetCurPageSkillSlotList();
        for (int i = 0; i < slotList.Count; i++)
        {
            if (slotList[i].skill.skillID != 0)
            {
                list.Add(slotList[i].skill.skillID);
            }
        }
        return list;
    }

    IEnumerator _waitTimeShowItemsInfo()
    {
        for (int i = 0; i < gridArray.Length; i++)
        {
            gridArray[i].gameObject.SetActive(true);
            // Empty slots are shown at once, without a tween or a wait, so only filled slots space
            // out the reveal: filled, empty, filled gives two waits.
            if (gridArray[i].isItemEmpty == false)
            {
                gridItemAddTween(gridArray[i].gameObject);
                yield return new WaitForSeconds(WAIT_NEXT_ITEM_TIME);
            }
        }
    }

    /// <summary>
    /// Empty slots get a pulsing click hint 83 units lower; filled slots wobble.
    /// </summary>
    public void StartRotate()
    {
        for (int i = 0; i < gridArray.Length; i++)
        {
            if (gridArray[i].isItemEmpty)
            {
                GameObject obj = NGUITools.AddChild(gridArray[i].gameObject, objClickHint);
                Vector3 pos = obj.transform.localPosition;
                obj.transform.localPosition = new Vector3(pos.x, pos.y - 83, pos.z);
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
            // Every slot is reset whatever its state, since an empty slot holds a hint and a
            // filled one wobbles.
            itemStopRotate(gridArray[i].gameObject);
            gridArray[i].RemoveClickHint();
        }
    }
}
