/*
 * Keeps one slot in step with the character's skill slot at index on the current page. UpdateUi
 * builds the icon child once from the grid's ObjSkillItem prefab, reuses it on later calls and
 * hides it when the slot is empty. GridClick either fits the skill picked in the select panel or
 * opens the info tip of the fitted skill.
 */
using UnityEngine;

/// <summary>
/// One skill slot; index selects the character's skill slot on the current page.
/// </summary>
public class UiPageSkillGridItem : UIGridItem
{
    private GameObject objItem;

    public IcoSkill ico;
    public DefSkill.SkillData skillDataItem;

    public void UpdateUi()
    {
        DefCharacter.SkillSlot slot = Main.data.character.GetCurSkillSlotByIndex(index);
        // A skill id of 0 marks an empty slot.
        if (slot.skill.skillID == 0)
        {
            isItemEmpty = true;
            if (objItem != null)
                objItem.SetActive(false);
            // Clearing ico stops GridClick from opening a tip for an empty slot.
            ico = null;
            return;
        }
        skillDataItem = slot.skill;
        isItemEmpty = false;
        if (objItem == null)
        {
            objItem = NGUITools.AddChild(gameObject, Main.scene.ui.pageSkill.skillGrid.ObjSkillItem);
        }
        objItem.SetActive(true);
        ico = objItem.GetComponent<IcoSkill>();
        ico.SetInfo(skillDataItem);
        // The icon's own collider is turned off, leaving the tap to the slot.
        objItem.GetComponent<BoxCollider>().enabled = false;
    }

    public override void GridClick(GameObject _obj)
    {
        // A tap made with two or more fingers does nothing.
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            UiPageSkill skillPage = Main.scene.ui.pageSkill;
            UiPageSkillSelectBg skillSelect = skillPage.skillSelectBg;
            // While a skill is being placed a tap fits it here; otherwise it opens the fitted
            // skill's details.
            if (skillSelect.gameObject.activeSelf)
            {
                int newSkillId = skillSelect.GetSelectSkillID();
                if (newSkillId != 0)
                {
                    // The old id is read before OnSkill and UpdateUi replace skillDataItem.
                    int oldSkillId = isItemEmpty ? 0 : skillDataItem.skillID;
                    skillSelect.BgClick(null);
                    Main.cmd.character.OnSkill(newSkillId, index);
                    CreateSkillList skillList = skillPage.skillList.createSkillList;
                    skillList.SetSkillObjStatus(newSkillId, true);
                    // Refitting the same skill keeps its mark in the list. With slot 5 fitted and
                    // 7 placed, 7 is marked and 5 is cleared.
                    if (oldSkillId != 0 && oldSkillId != newSkillId)
                    {
                        skillList.SetSkillObjStatus(oldSkillId, false);
                    }
                    UpdateUi();
                }
            }
            else if (ico != null)
            {
                Main.scene.ui.SkillInfoTip.SetInfo(ico.GetData(), false, false, true);
            }
            // The guide moves on after any single-finger tap, whichever branch ran.
            Main.guide.Next(gameObject.name, true);
        }
    }
}
