/*
 * Mirrors the equipment row for skills: up to four icons are cloned from a template, spaced
 * GAP_WIDTH apart at 0.4 scale, and reused across calls. SetInfo then fills icon i with the skill
 * in slot i of the character's current page.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiaSkillGroup : MonoBehaviour
{
    public GameObject ObjSkillIco;
    public float GAP_WIDTH = 52;
    private List<IcoSkill> icoSkillList = new List<IcoSkill>();

    private void _initIcoList()
    {
        GameObject icoObj;
        Vector3 baseSkillPos;
        // Creating icons only from the current count keeps the list at four however often SetInfo
        // runs.
        for (int i = icoSkillList.Count; i < 4; ++i)
        {
            icoObj = NGUITools.AddChild(ObjSkillIco.transform.parent.gameObject, ObjSkillIco);
            baseSkillPos = ObjSkillIco.transform.localPosition;

            icoObj.transform.localPosition = new Vector3(baseSkillPos.x + GAP_WIDTH * i, baseSkillPos.y,
                                    baseSkillPos.z);
            icoObj.transform.localScale = Vector3.one * 0.4f;
            icoSkillList.Add(icoObj.GetComponent<IcoSkill>());
            icoObj.SetActive(true);
        }
    }
    public void SetInfo()
    {
        int curPage = Main.data.character.currentPage;
        _initIcoList();
        for (int i = 0; i < icoSkillList.Count; ++i)
        {
            DefSkill.SkillData skillData = Main.data.character.GetSkillSlot(curPage, i).skill;
            icoSkillList[i].SetInfo(skillData);
        }
    }
}
