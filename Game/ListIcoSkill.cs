/*
 * A list cell for one skill icon. It passes taps to listIcoClickFun, keeps the skill ID, and gives
 * the same skill data to the magic-shield sub-icon. The new and installed markers are toggled
 * separately.
 */
using UnityEngine;

public class ListIcoSkill : IcoSkill
{

    #region 全局变量

    public delegate void ListIcoClick(ListIcoSkill ico);
    public ListIcoClick listIcoClickFun;
    public GameObject ObjInstalled;
    //魔法盾
    public UiPageSkillIcoMagic skillMagic;
    //技能id
    public int skillId;
    public UISprite sprNew;

    #endregion

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = _objClick;
    }
    private void _objClick(GameObject obj)
    {
        if (listIcoClickFun != null)
        {
            listIcoClickFun(this);
        }
    }
    public void SetInfo(DefSkill.SkillData data)
    {
        // The base icon draws first. Then the ID is cached, and skillMagic is filled from the same
        // data. skillMagic must be assigned in the scene or this call throws.
        base.SetInfo(data);
        skillId = data.skillID;
        skillMagic.SetInfo(data);
    }
    /// <summary>
    /// 设置已安装标记是否显示
    /// </summary>
    /// <param name="isInstall"></param>
    public void SetInstall(bool isInstall)
    {
        ObjInstalled.SetActive(isInstall);
    }

    public void SetNewSkill(bool isNew)
    {
        sprNew.gameObject.SetActive(isNew);
        if (isNew)
        {
            // The marker's depth is only changed when it is turned on. A hidden marker keeps
            // whatever depth it had.
            sprNew.depth = 16;
        }
    }
}
