/*
 * Shows a skill detail popup during a fight. Open fills it with one skill's description and five
 * colour costs at a given level, moves a marker over the chosen slot, and enables or greys out the
 * casting buttons depending on energy. The casting button's own component calls back into
 * CastingBtnClick, which readies that skill in the running fight and then hides the popup. Open
 * stores the skill ID and level, so CastingBtnClick uses whatever the last Open set, and Close
 * resets the ID to -1.
 */
using UnityEngine;

public class FightUiSkillTip : MonoBehaviour
{
    FightUiSkillTipCastingBtn castingBtn;
    FightUiSkillTipCastingBtn unionCastingBtn;
    UIButton btnCasting;
    UIButton btnUnionCastingBtn;
    UILabel desLabel;
    UILabel unionLabel;
    /// <summary>
    /// -1 marks that no skill is selected; Close restores it.
    /// </summary>
    int skillID = -1;
    int skillLevel;


    public UILabel redLabel;
    public UILabel blueLabel;
    public UILabel yellowLabel;
    public UILabel greenLabel;
    public UILabel purpleLabel;
    public UISprite target;




    void Awake()
    {

        // Child lookups by name run in Awake, before Start and any Open call, so a missing child
        // leaves its field null.
        Transform _castingBtn = transform.FindChild("CastingBtn");

        if (_castingBtn != null)
        {
            castingBtn = _castingBtn.GetComponent<FightUiSkillTipCastingBtn>();
            // Gives the button a back reference so its click reaches CastingBtnClick.
            castingBtn.SetSkillTip(this);
            btnCasting = _castingBtn.GetComponent <UIButton>();
        }

        Transform _unionCastingBtn = transform.FindChild("UnionCastingBtn");

        if (_unionCastingBtn != null)
        {
            btnUnionCastingBtn = _unionCastingBtn.GetComponent<UIButton>();

        }


        Transform _desLabel = transform.FindChild("DesLabel");

        if (_desLabel != null)
        {
            desLabel = _desLabel.GetComponent<UILabel>();
            if (desLabel != null)
            {
                desLabel.text = "?????";
            }
        }

        Transform _unionLabel = transform.FindChild("UnionLabel");

        if (_unionLabel != null)
        {
            unionLabel = _unionLabel.GetComponent<UILabel>();
            if (unionLabel != null)
            {
                unionLabel.text = "?????";
            }
        }


    }

    void Start()
    {
        // Clicking the second button only hides the popup; Close's optional parameter lets it
        // serve directly as the click delegate.
        UIEventListener.Get(btnUnionCastingBtn.gameObject).onClick = Close;
    }

    public void Open(bool _isEnoughEnergy,int _skillID, int _index, int _level)
    {

        transform.gameObject.SetActive(true);

        // Without an active fight or config, or when the skill ID is 0, the popup is still shown
        // but nothing is filled in and the stored skill stays as it was.
        if (Main.scene.fight != null && Main.config != null)
        {

            if (_skillID != 0)
            {
                skillID = _skillID;
                skillLevel = _level;

                DefSkill.SkillData skillData = Main.config.skill.GetSkillData(_skillID, _level);

                if (desLabel != null)
                {
                    desLabel.text = skillData.des;
                }

                redLabel.text = skillData.red.ToString();
                blueLabel.text = skillData.blue.ToString();
                yellowLabel.text = skillData.yellow.ToString();
                greenLabel.text = skillData.green.ToString();
                purpleLabel.text = skillData.purple.ToString();

                // Marker X steps 110 units per slot from -140: index 0 gives -140 and index 2
                // gives 80.
                target.transform.localPosition = new Vector3(-140f + 110f * _index, target.transform.localPosition.y, target.transform.localPosition.z);

                if (_isEnoughEnergy)
                {
                    if (castingBtn != null && btnCasting != null)
                    {
                        // The collider is toggled along with the visual state, so a greyed button
                        // also stops receiving clicks.
                        castingBtn.GetComponent<Collider>().enabled = true;
                     

                        btnCasting.SetState(UIButtonColor.State.Normal, true);
                    }
                    if (unionCastingBtn != null && btnUnionCastingBtn != null)
                    {
                    
                        unionCastingBtn.GetComponent<Collider>().enabled = true;
                      

                        btnUnionCastingBtn.SetState(UIButtonColor.State.Normal, true);
                    }
                }
                else
                {
                    if (castingBtn != null && btnCasting != null)
                    {
                        castingBtn.GetComponent<Collider>().enabled = false;

                        btnCasting.SetState(UIButtonColor.State.Disabled, true);
                    }
                    if (unionCastingBtn != null && btnUnionCastingBtn != null)
                    {
                        unionCastingBtn.GetComponent<Collider>().enabled = false;

                        btnUnionCastingBtn.SetState(UIButtonColor.State.Disabled, true);
                    }
                }
            }
        }
    }

    public void Close(GameObject go=null)
    {
        skillID = -1;
        transform.gameObject.SetActive(false);
    }

    public bool IsOpen()
    {
        return transform.gameObject.activeSelf;
    }

    public void CastingBtnClick()
    {
        if (Main.scene.fight != null)
        {
            // Casting only proceeds while the fight reports it is running; otherwise the click is
            // ignored and the popup stays open.
            if (Main.scene.fight.IsRun())
            {
                Main.scene.fight.skill.ReadyCasting(skillID, skillLevel);
                Close();
            }
        }
    }
}
