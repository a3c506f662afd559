/*
 * Builds the "col,row" parameter string sent to the fight server for a skill cast on a gem, but
 * only for skill IDs found in the config's immediate skill list.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightSkillPVP
{
    private List<int> skillList;
    public FightSkillPVP()
    {
        List<int> _skillList = new List<int>();
        _skillList.Add(110003); //FirstClickSkill1
        _skillList.Add(110006);
        _skillList.Add(110094);
        _skillList.Add(110145);
        _skillList.Add(110152);
        _skillList.Add(110053); //第一次消除后需要指引的技能，飞腿。
        _skillList.Add(110104);
        _skillList.Add(110085);
        _skillList.Add(110073);
        _skillList.Add(110058);
        _skillList.Add(110165);
        skillList = _skillList;

        // GetSkillParams checks skill IDs against this config list.
        skillList = Main.config.skill.GetImmediateSkillIDList();
    }

    public void Destroy()
    {

    }

    //获取需要发送到战斗服务器的可释放技能的参数
    public string GetSkillParams(int _skillID, FightGemObj _gem)
    {
        string result = string.Empty;
        if (_gem != null)
        {
            bool isValid = false;
            for (int i = 0; i < skillList.Count; i++)
            {
                if (_skillID == skillList[i])
                {
                    isValid = true;
                    break;
                }
            }
            if (isValid)
            {
                // Example: a listed skill on a gem at col 3, row 5 yields "3,5"; a null gem or an
                // unlisted ID yields an empty string.
                result = _gem.col + "," + _gem.row;
            }
        }
        return result;
    }
}
