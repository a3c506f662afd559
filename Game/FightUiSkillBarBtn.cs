using UnityEngine;

/// <summary>
/// One skill button of the PvP skill bar. On the player's side a click opens the skill tip,
/// whose cast button is enabled when energy is enough and the skill is not cooling down.
/// </summary>
public class FightUiSkillBarBtn : MonoBehaviour
{
    public UITexture icospr;
    public UILabel nameLabel;
    public UILabel cdLabel;
    public GameObject mask;
    public GameObject castEffect;

    public int index;

    private DefSkill.SkillData skillData;
    private DefFight.Controller player = DefFight.Controller.NULL;
    private int currentCd;
    private bool isEnoughEnergy;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = _btnClick;
    }

    void _btnClick(GameObject _obj)
    {
        if (Input.touchCount < 2 && player == DefFight.Controller.PLAYER && skillData.skillID != 0)
        {
            Main.sound.PlayBtnAudio();
            FightUiSkillTip skillTip = Main.scene.fight.ui.skillTip;
            if (skillTip != null)
            {
                skillTip.Open(isEnoughEnergy && !IsCd(), skillData.skillID, index, skillData.level);
            }
        }
    }

    public void SetInfo(DefSkill.SkillData _data, DefFight.Controller _player)
    {
        skillData = _data;
        player = _player;
        if (_data.skillID != 0)
        {
            nameLabel.text = _data.name;
            icospr.mainTexture = Main.netResource.GetImageFromAB(_data.icoID);
        }
        SetCd(0);
    }

    public DefSkill.SkillData GetSkillData()
    {
        return skillData;
    }

    /// <summary>
    /// Greys the button when energy is short or it cools down; otherwise shows the cast effect.
    /// </summary>
    public void UpdateUi(DefFight.FightPlayerData _data)
    {
        if (skillData.skillID == 0)
        {
            return;
        }
        isEnoughEnergy = _data.redEnergy >= skillData.red && _data.blueEnergy >= skillData.blue
            && _data.yellowEnergy >= skillData.yellow && _data.greenEnergy >= skillData.green
            && _data.purpleEnergy >= skillData.purple;
        bool canCast = isEnoughEnergy && !IsCd();
        mask.SetActive(!canCast);
        castEffect.SetActive(canCast);
    }

    public void StartCd()
    {
        SetCd(skillData.cd);
    }

    public void UpdateCd()
    {
        SetCd(Mathf.Max(currentCd - 1, 0));
    }

    public void SetCd(int _turn)
    {
        currentCd = _turn;
        cdLabel.text = currentCd > 0 ? currentCd.ToString() : string.Empty;
    }

    public bool IsCd()
    {
        return currentCd > 0;
    }

    public void HideEffect()
    {
        castEffect.SetActive(false);
    }
}
