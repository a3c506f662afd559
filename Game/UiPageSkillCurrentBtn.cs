/*
 * A button that switches the character's loadout page. The static clickIndex is shared by every
 * button, so tapping the page already selected does nothing. A switch updates local data, sends
 * the change command and refreshes the whole page. It also locks every page button for half a
 * second while the highlight border slides to the chosen button.
 */
using UnityEngine;

public class UiPageSkillCurrentBtn : MonoBehaviour
{


    public GameObject iconBorderObj;

    public int index;

    public UIEventListener listener;
    public UILabel lbl_num;

    /// <summary>
    /// Shared by all instances. It records which page button was last used to switch pages.
    /// </summary>
    public static int clickIndex;

    private void Awake()
    {
        if (listener != null)
        {
            listener.onClick = _btnClick;
            Main.monoTool.AddBtnSound(listener.gameObject, "Sound/ButtonDown");
        }
    }

    public void UpdateUi()
    {
        sbyte currentPage = Main.data.character.currentPage;
        //显示图标切换
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null)
        {
            // The button whose index matches the current page is drawn white and pulls the border
            // to itself. The others are dimmed.
            if (currentPage == index)
            {
                lbl_num.color = Color.white;
                _moveIconBorder();
            }
            else
            {
                //图标：暗
                lbl_num.color = new Color(0.730f, 0.730f, 0.730f);
            }
        }
    }

    private void _btnClick(GameObject _obj)
    {
        Main.sound.PlayBtnAudio();
        UiPageSkill page = Main.scene.ui.pageSkill;
        // A switch is refused while the selection background is open, so a page cannot change in
        // the middle of an equip choice.
        if (clickIndex != index)
        {
            if (page.skillSelectBg.gameObject.activeInHierarchy == false)
            {
                clickIndex = index;
                page.skillList.createSkillList.HideItemSelect(null);
                Main.data.character.currentPage = (sbyte)index;
                Main.cmd.character.AvatarSetChange((sbyte)index);
                Main.scene.ui.pageSkill.UpdateUi();
                foreach (var v in Main.scene.ui.pageSkill.currentBtnArray)
                {
                    // All page buttons stay unclickable until _waitTimeSetEnable runs 0.5 s later.
                    // Invoke finds that method by name, so renaming it breaks the unlock.
                    v.GetComponent<BoxCollider>().enabled = false;
                }
                Invoke("_waitTimeSetEnable", 0.5f);
            }
        }
    }

    //等待动画移动特效结束后，把按钮状态开放
    private void _waitTimeSetEnable()
    {
        foreach (var v in Main.scene.ui.pageSkill.currentBtnArray)
        {
            v.GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void _moveIconBorder()
    {
        TweenPosition tween = iconBorderObj.GetComponent<TweenPosition>();
        // The border aims 2 units below this button's own local position.
        tween.to = new Vector3(transform.localPosition.x, transform.localPosition.y - 2, 0);
        tween.PlayForward();
        EventDelegate eventdelegate = new EventDelegate();
        eventdelegate.methodName = "_waitTimeSetTweenFrom";
        eventdelegate.target = this;
        // When the tween finishes, its start point becomes its end point and it resets. The next
        // move then starts from where the border now sits.
        tween.SetOnFinished(eventdelegate);
        Main.scene.ui.pageSkill.skillList.ToggleSelect();
    }

    private void _waitTimeSetTweenFrom()
    {
        TweenPosition tween = iconBorderObj.GetComponent<TweenPosition>();
        tween.from = tween.to;
        tween.ResetToBeginning();
    }
}
