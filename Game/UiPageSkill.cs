/*
 * The skill and equipment loadout page. UpdateUi refreshes the skill slots, the equipment slots,
 * the page-switch buttons and the inventory list together. Tapping Clear empties every slot on the
 * server and locally, then rebuilds the grids and the icon lists. Tapping See Soul hands over to
 * the shop page.
 */
using UnityEngine;

public class UiPageSkill : UiPageBase
{
    //操作区域Item点击关闭
    public GameObject objBgCollider;
    public UiPageSkillCurrentBtn[] currentBtnArray;
    public UiPageSkillGrid skillGrid;
    public UiPageSkillEquipGrid equipGrid;
    public UiPageSkillList skillList;
    public UiPageSkillSelectBg skillSelectBg;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void Run(float _time)
    {
        base.Run(_time);
    }

    public override void UpdateUi()
    {
        // The two grids are optional. currentBtnArray and skillList, however, must be assigned or
        // this throws.
        if (skillGrid != null)
        {
            skillGrid.UpdateUi();
        }
        if (equipGrid != null)
        {
            equipGrid.UpdateUi();
        }
        for (int i = 0; i < currentBtnArray.Length; i++)
        {
            currentBtnArray[i].UpdateUi();
        }
        skillList.UpdateUi();
    }

    public void ResetScrollView()
    {
        // Assumes the page's first child holds the UIScrollView.
        transform.GetChild(0).GetComponent<UIScrollView>().ResetPosition();
    }

    public void ClearSkillEquip()
    {
        // The command is sent first and local data is cleared right after, without waiting for a
        // reply. The icon lists are then rebuilt so their installed markers reset.
        Main.cmd.character.SkillAndItemClear();
        Main.data.character.ClearSkillAndEquipSlot();
        skillGrid.UpdateUi();
        equipGrid.UpdateUi();
        skillList.createSkillList.CreateSkillIcon();
        skillList.createEquipList.CreateEquipIcon();
    }

    public override void ClickEvent(GameObject obj)
    {
        // Multi-touch taps are ignored, as on the item popups.
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "BtnClear":
                    ClearSkillEquip();
                    break;
                case "BtnSeeSoul":
                    Main.scene.ui.pageShop.ShowMeTheSoul();
                    break;
                default:
                    break;
            }
        }
    }
}
