/*
 * A skill popup whose Open fills the description and five energy-cost labels and moves a marker
 * under the chosen slot. The cast button sends the stored skill ID to the PVE controller. Either
 * button closes the popup, and closing resets the ID to 0.
 */
using UnityEngine;

public class PVEUiSkillTip : MonoBehaviour {

	public UILabel[] energyLabelArray;
	public UILabel desLabel = null;
	public	UIEventListener	castingListener = null;
	public	UIEventListener	cancelListener = null;
	public UISprite target;


	int skillID = 0;


	public PVEUiSkillTip() {

	}

	void Awake () {
		desLabel.text = string.Empty;
		// The button handlers are wired only in Awake, so both listeners must be assigned in the
		// scene before the object first wakes.
		castingListener.onClick = new UIEventListener.VoidDelegate(this.CastingBtnClick);
		cancelListener.onClick = new UIEventListener.VoidDelegate(this.CancelBtnClick);

	}


	void Start () {
	
	}



	void CastingBtnClick(GameObject _obj)
	{
		Main.scene.fightPVE.controller.PlayerSkill(skillID, 1);
		Close();
	}


	void CancelBtnClick(GameObject _obj)
	{
		Close();
	}


	public void Open(DefSkill.SkillData _skillData, int _index) {
		gameObject.SetActive(true);
		skillID = _skillData.skillID;
		desLabel.text = _skillData.des;


		// Labels 0 to 4 are red, blue, yellow, green and purple, and a cost of zero or less shows
		// as "0".
		if (_skillData.red > 0) {
			energyLabelArray[0].text = _skillData.red.ToString();
		} else {
			energyLabelArray[0].text = "0";
		}

		if (_skillData.blue > 0) {
			energyLabelArray[1].text = _skillData.blue.ToString();
		} else {
			energyLabelArray[1].text = "0";
		}

		if (_skillData.yellow > 0) {
			energyLabelArray[2].text = _skillData.yellow.ToString();
		} else {
			energyLabelArray[2].text = "0";
		}

		if (_skillData.green > 0) {
			energyLabelArray[3].text = _skillData.green.ToString();
		} else {
			energyLabelArray[3].text = "0";
		}

		if (_skillData.purple > 0) {
			energyLabelArray[4].text = _skillData.purple.ToString();
		} else {
			energyLabelArray[4].text = "0";
		}

		// The marker's x moves 110 units per slot from -140, so index 2 gives 80, and y and z stay
		// as they are.
		this.target.transform.localPosition = new Vector3(-140.0f + 110f * _index, this.target.transform.localPosition.y, this.target.transform.localPosition.z);
	}

	public void Close() {
		skillID = 0;
		gameObject.SetActive(false);
	}
}
