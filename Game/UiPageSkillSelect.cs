/*
 * A popup for a single skill or equipment icon. SetInfo places a clone of the clicked icon in the
 * popup and records whether the source carries IcoSkill or IcoEquip. The use button passes the
 * source object to the skill page's select background and starts the matching grid's rotation. The
 * info button opens the skill or equipment info tip and gives it the same use method as its
 * callback. Either button hides the popup.
 */
using UnityEngine;

/// <summary>
/// 技能，装备使用界面
/// </summary>
public class UiPageSkillSelect : MonoBehaviour
{
    //回调
    public SkillUseClick skillUseClickFun;
    public EquipUseClick equipUseClickFun;
    /// <summary>
    /// 技能Ico
    /// </summary>
    public IcoSkill skillIco;
    /// <summary>
    /// 装备Ico
    /// </summary>
    public IcoEquip equipIco;
    /// <summary>
    /// 信息按钮
    /// </summary>
    public UIEventListener infoListener;
    /// <summary>
    /// 使用按钮
    /// </summary>
    public UIEventListener useListener;
    /// <summary>
    /// 摆设的ico
    /// </summary>
    public GameObject Objclick;
	
	/****************************   函数   ***************************************/
	//技能使用
    public delegate void SkillUseClick(DefSkill.SkillData skillData);
	//装备使用
    public delegate void EquipUseClick(DefEquip.EquipData equipData);
	
    private void Start()
    {
        Main.guide.Check(true);
		Main.monoTool.AddBtnSound(infoListener.gameObject, "Sound/ButtonDown");
        infoListener.onClick = InfoBtnClick;
		Main.monoTool.AddBtnSound(useListener.gameObject, "Sound/ButtonDown");
        useListener.onClick = UseBtnClick;  
    }

    private void UseBtnClick(GameObject _obj)
    {
        //屏蔽双点
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            // skillIco decides the branch; when it is null, the icon is treated as equipment.
            if (skillIco != null)
            {
                _useSkill(skillIco.gameObject);
                Main.guide.Next("UseBtn", true);
            }
            else
            {
                _useEquip(equipIco.gameObject);
                Main.guide.Next("UseBtn", true);
            }
            gameObject.SetActive(false);
        }
    }

    private void InfoBtnClick(GameObject _obj)
    {
        //屏蔽双点
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            if (skillIco != null)
            {
                // The callback lets the tip's own use action follow the same path as this popup's
                // use button.
                Main.scene.ui.SkillInfoTip.SetInfo(skillIco.gameObject, false, true, true);
                //装备的时候要使用的回调
                Main.scene.ui.SkillInfoTip.skillUseClickFun = _useSkill;
            }
            else
            {
                Main.scene.ui.EquipInfoTip.SetInfo(equipIco.gameObject, false, true, true);
                //装备的时候要使用的回调
                Main.scene.ui.EquipInfoTip.equipUseClickFun = _useEquip;
            }
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 技能选择界面的单据
    /// </summary>
    /// <param name="obj"></param>
    public void SetInfo(GameObject obj)
    {
        //销毁之前的ico
        if (Objclick != null)
        {
            // Only one clone exists at a time; the previous clone is destroyed first.
            NGUITools.Destroy(Objclick);
        }

        // Both components are read from the source object, not the clone, so the use and info
        // actions act on the source.
        skillIco = obj.GetComponent<IcoSkill>();
        equipIco = obj.GetComponent<IcoEquip>();

        // The clone is shown at y = 220 inside the popup.
        GameObject tempObj = NGUITools.AddChild(gameObject, obj);
        tempObj.transform.localPosition = new Vector3(0, 220, 0);

        //更新点击出来的ico
        Objclick = tempObj;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 使用
    /// </summary>
    /// <param name="objSkill"></param>
    private void _useSkill(GameObject objSkill)
    {
        UiPageSkill pageSkill = Main.scene.ui.pageSkill;
        // Resets and hides the list before rotating; SetSkillInfo then makes its own copy under
        // the select background.
        pageSkill.skillList.ResetScrollPosition();
        pageSkill.skillList.gameObject.SetActive(false);
        pageSkill.skillGrid.StartRotate();
        pageSkill.skillSelectBg.SetSkillInfo(objSkill);
    }

    /// <summary>
    /// 装备使用
    /// </summary>
    /// <param name="objEquip"></param>
    private void _useEquip(GameObject objEquip)
    {
        UiPageSkill pageSkill = Main.scene.ui.pageSkill;
        pageSkill.skillList.ResetScrollPosition();
        pageSkill.skillList.gameObject.SetActive(false);
        // The equipment path mirrors the skill path but rotates equipGrid and calls SetEquipInfo.
        pageSkill.equipGrid.StartRotate();
        pageSkill.skillSelectBg.SetEquipInfo(objEquip);
    }
}
