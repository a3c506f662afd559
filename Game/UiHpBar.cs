/*
 * Shows a health bar whose sprite width jumps to the new value while its label counts toward it
 * over several frames. SetHp stores the new target and sets a per-frame step of one sixtieth of
 * the change, with a minimum of 1. It also resizes hpSpr and returns the signed change. Update
 * then moves currentHp by that step each frame until it reaches targetHp, refreshing the label and
 * tweening bgSpr toward hpSpr's width.
 */
using UnityEngine;

public class UiHpBar : MonoBehaviour {

	public UILabel hpLabel;
	public UISprite hpSpr;
	public UISprite bgSpr;
	public GameObject hpMinusEffect;

	private int hpBarWidth = 0;

	private int currentHp;
	private int targetHp;
	private int totalHp;

	private int skipHp;
	private bool isAdd = false;

	// Use this for initialization
	void Awake () {
		// The full width is captured before any SetHp shrinks the sprite; it is the base for every
		// width ratio.
		hpBarWidth = hpSpr.width;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(skipHp != 0){
			if(isAdd == false){
				if(currentHp-skipHp > targetHp){
					currentHp -= skipHp;
				}else{
					currentHp = targetHp;
					skipHp = 0;
				}
			}else{
				if(currentHp+skipHp < targetHp){
					currentHp += skipHp;
				}else{
					currentHp = targetHp;
					skipHp = 0;
				}
			}
			
			UpdateUi();
		}
	}

	/// <summary>
	/// Sets only the target and the label; currentHp and totalHp are left as they are.
	/// </summary>
	public void InitHpBar(int _target, int _totalHp){
		targetHp = _target;
		hpLabel.text = _target.ToString() + "/" + _totalHp.ToString();
	}

	public int GetCurrentHp(){
		return currentHp;
	}

	public int SetHp(int _targetHp, int _totalHp, GameObject _goAtk = null, GameObject _goRec = null, UISprite _head = null){
		// An unchanged value returns 0 and starts no animation.
		if(_targetHp == targetHp)
			return 0;

		int ret = 0;
		isAdd = false;
		totalHp = _totalHp;

		ret = Mathf.Abs(targetHp-_targetHp);

		// With integer division, going from 1000 to 880 gives a step of 2 and a return of -120, so
		// the label falls 2 per frame for 60 frames. A change of 30 gives 0, which is raised to 1.
		skipHp = Mathf.Abs((targetHp-_targetHp)/60);

		if(skipHp == 0){
			skipHp = 1;
		}

		if(_targetHp > targetHp){
			isAdd = true;
		}

		if(isAdd){//加血
			if(_goRec != null){
				_goRec.SetActive(false);
				_goRec.SetActive(true);
			}
		}else{//掉血
			if(_goAtk != null){
				// When _goAtk is given, _head must also be given, and it must carry a
				// TweenPosition.
				_head.GetComponent<TweenPosition>().PlayForward();
				_goAtk.SetActive(false);
				_goAtk.SetActive(true);
			}
			
			ret *= -1;
		}

		// A currentHp of 0 counts from totalHp; otherwise the count restarts from the previous
		// target, which cuts any running count short.
		if(currentHp == 0){
			currentHp = totalHp;
		}else{
			currentHp = targetHp;
		}
		
		targetHp = _targetHp;
		// For example, with 880 of 1000 and a full width of 300, hpSpr becomes 264 wide.
		hpSpr.width = (int)((float)targetHp/(float)totalHp*hpBarWidth);

		UpdateUi();

		return ret;
	}

	void UpdateUi(){
		hpLabel.text = currentHp.ToString() + "/" + totalHp.ToString();

		TweenWidth.Begin(bgSpr, 0.2f, hpSpr.width);
	}

	public void ShowMinusEffect(){
		hpMinusEffect.SetActive(false);
		hpMinusEffect.SetActive(true);
	}
}
