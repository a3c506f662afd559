/*
 * Lets the player choose a nickname. Start wires each listed button to _objClick and asks for a
 * random name; SetRandomName puts a supplied name into the input. Confirm strips spaces and checks
 * the word filter before sending RenameNickname. ReNameOver continues either to the skill-carry
 * tip or to PvP matching, then closes the panel.
 */
using UnityEngine;

public class UiReName : MonoBehaviour
{
    public UIInput InputName;
    public UIEventListener[] clickListeners;

    // Use this for initialization
    void Start()
    {
        for (int i = 0, len = clickListeners.Length; i < len; i++)
        {
            Main.monoTool.AddBtnSound(clickListeners[i].gameObject, "Sound/ButtonDown");
            clickListeners[i].onClick = _objClick;
        }

        _getRandomName();
    }

    void _objClick(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "BtnConfirm":
                    _reNameConfirm();
                    break;

                case "BtnRandomName":
                    _getRandomName();
                    break;

                default:
                    break;
            }
        }
    }

    void _getRandomName()
    {
        // Random.Range with int bounds excludes the upper bound, so the argument is 0 or 1.
        Main.cmd.character.GetNickname((sbyte)UnityEngine.Random.Range(0, 2));
    }

    void _reNameConfirm()
    {
        // An empty input does nothing and shows no tip.
        if (!string.IsNullOrEmpty(InputName.value))
        {
            string t = InputName.value.Replace(" ", string.Empty);
            string chineseSpace = SystemTools.ToChinese("　");
            // Both ordinary spaces and the full-width space from SystemTools.ToChinese are
            // removed, so "Ab c" becomes "Abc".
            t = t.Replace(chineseSpace, string.Empty);

            // A name that the word list contains is not sent, and tip 1017 is shown instead.
            if(!Main.config.words.IsHave(t))
            {
                Main.cmd.character.RenameNickname(t, true);
            }
            else
            {
                Main.tips.AlertTip(Main.config.language.GetInfoByIndex(1017));
            }
        }
    }

    public void SetRandomName(string name)
    {
        InputName.value = name;
    }

    public void ReNameOver()
    {
        //是否加益技能
        UiSkillCarryTip skillCarryTipTip = Main.scene.ui.SkillCarryTip;

        // The skill-carry tip, when it applies, takes over before PvP matching starts.
        if (skillCarryTipTip.IsShowTip())
        {
            skillCarryTipTip.EnableByPvp();
        }
        else
        {
            Main.scene.ui.pagePvp.SetPvpMatch();
        }
        gameObject.SetActive(false);
    }
}
