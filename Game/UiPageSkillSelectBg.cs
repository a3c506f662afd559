/*
 * Holds the icon copied in for pairing. SetSkillInfo and SetEquipInfo add the given object as a
 * child copy, look up ListIcoSkill and ListIcoEquip on that copy, and show the panel. The getters
 * report the selection from those components. Clicking the background stops both grid rotations,
 * shows the list again, hides this panel and destroys the copy.
 */
using UnityEngine;

/// <summary>
/// 技能搭配界面
/// </summary>
public class UiPageSkillSelectBg : MonoBehaviour
{
    /// <summary>
    /// 中间背景按钮
    /// </summary>
    public UIEventListener bgListener;

    /// <summary>
    /// 技能ico
    /// </summary>
    private ListIcoSkill skillIco;
    /// <summary>
    /// 装备ico
    /// </summary>
    private ListIcoEquip equipIco;
    
    private GameObject objItem;

    private void Awake()
    {
        // Wired in Awake, so the handler exists before the first Set call shows the panel.
        bgListener.onClick = BgClick;
        Main.monoTool.AddBtnSound(bgListener.gameObject, "Sound/ButtonDown");
    }
    
    /// <summary>
    /// 设置技能的信息
    /// </summary>
    /// <param name="objSkill"></param>
    public void SetSkillInfo(GameObject objSkill)
    {
        // Both components are read again, so whichever type the copy lacks becomes null and only
        // one kind of selection is reported.
        objItem = NGUITools.AddChild(gameObject, objSkill);
        skillIco = objItem.GetComponent<ListIcoSkill>();
        equipIco = objItem.GetComponent<ListIcoEquip>();
        gameObject.SetActive(true);
    }
    /// <summary>
    /// 设置装备的信息
    /// </summary>
    /// <param name="objEquip"></param>
    public void SetEquipInfo(GameObject objEquip)
    {
        objItem = NGUITools.AddChild(gameObject, objEquip);
        skillIco = objItem.GetComponent<ListIcoSkill>();
        equipIco = objItem.GetComponent<ListIcoEquip>();
        gameObject.SetActive(true);
    }

    public void BgClick(GameObject _obj)
    {
        UiPageSkill pageSkill = Main.scene.ui.pageSkill;
        if (pageSkill != null)
        {
            // Both grids are stopped whatever kind of icon was selected.
            pageSkill.skillGrid.StopRotate(-1);
            pageSkill.equipGrid.StopRotate(-1);
            pageSkill.skillList.gameObject.SetActive(true);
            pageSkill.skillSelectBg.gameObject.SetActive(false);
            //删掉技能ico
            if (skillIco != null)
            {
                // After destruction, Unity's null check on these components reports null, so the
                // getters return their empty values.
                NGUITools.Destroy(skillIco.gameObject);
            }
            //删掉装备ico
            if (equipIco != null)
            {
                NGUITools.Destroy(equipIco.gameObject);
            }
            //新手指引
            Main.guide.Check(true);
        }
    }

    /// <summary>
    /// 获取当前技能ID
    /// </summary>
    /// <returns></returns>
    public int GetSelectSkillID()
    {
        if (skillIco != null)
        {
            return skillIco.skillId;
            
        }
        // 0 means no skill is selected.
        return 0;
    }
    
    /// <summary>
    /// 获取当前选中的技能ico
    /// </summary>
    /// <returns></returns>
    public GameObject GetSelectSkillIco()
    {
        if (skillIco != null)
        {
            return skillIco.gameObject;
        }
        return null;
    }

    /// <summary>
    /// 获取当前选中的装备ico
    /// </summary>
    /// <returns></returns>
    public GameObject GetSelectEquipIco()
    {
        if (equipIco != null)
        {
            return equipIco.gameObject;
        }
        return null;
    }

    /// <summary>
    /// 获取当前装备PID
    /// </summary>
    /// <returns></returns>
    public string GetSelectEquipPID()
    {
        if (equipIco != null)
        {
            return equipIco.pId;
        }
        // An empty string means no equipment is selected.
        return string.Empty;
    }

    /// <summary>
    /// 获取当前装备ID
    /// </summary>
    /// <returns></returns>
    public int GetSelectEquipId()
    {
        return equipIco.equipId;
    }
}
