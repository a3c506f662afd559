/*
 * Drives one gem on the battle board. It stores the gem's cell, type and special state and turns
 * presses into skill casts or swap selection. Moving and Swaping advance the fall-and-bounce or
 * swap slide by one step per call, so a caller must call them every frame until isMoveFinish or
 * isSwapFinish is true again. It also runs the delete and swap-tip tweens and counts down how long
 * a special state lasts through delValue.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightGemObj : MonoBehaviour {
	public int ID;
	public int col;
	public int row;
	public int type;
	public int state;
	public bool isSpread;
	public GameObject stateIcon;
	public int downType;
	public int reset;
	public int delType;
	public int delValue;
	public bool isDelete;
	public bool isStartDelete;

	/// <summary>
	/// Stays true until the first fall and bounce finish in Moving.
	/// </summary>
	public bool isNewGem = true;

	private float targetX;
	private float targetY;
	private TweenScale ts;
	private TweenAlpha ta;

	private const float MOVE_SPEED_MIN = 15f;
	private const float MOVE_SPEED_MAX = 30f;
	private const float MOVE_ADD_SPEED = 0f;
	/// <summary>
	/// Distance moved per Moving call. Because MOVE_ADD_SPEED is 0, the speed stays at whatever was
	/// last assigned.
	/// </summary>
	private float moveSpeed;
	
	private const float MOVE_SHOCK_DIS_MIN = 8f;
	private const float MOVE_SHOCK_DIS_MAX = 15f;
	private float moveShockDis;
	
	private bool isMoveShock;
	private bool isOverMoveShock;

	public UIEventListener eventListener;
	public Collider collider;

	public List<int> roundDelTypeList = new List<int>();
	public int value = 1;

	public List<int> allGemDeleteTypeList = new List<int>();
	public bool isMoveFinish = true;
	public bool isSwapFinish = true;
	private float SWAP_SPEED = 15f;

	private float DELETE_ANI_SCALE = 0.2f;
	private float DELETE_ANI_TIME = 0.25f;
	private float SWAPTIP_ANI_SCALE = 1.25f;
	private Vector3 swapFromScale = new Vector3();
	private Vector3 oldScale = new Vector3();

	/// <summary>
	/// Lets CheckStateWhenDelNear count down only once until ResetStateWhenDelNear runs.
	/// </summary>
	private bool isCheckStateWhenDelNear = true;
	
	void Awake () {
		oldScale = transform.localScale;
		swapFromScale = transform.localScale;
		// eventListener must already be assigned on the prefab when Awake runs, or this line
		// throws.
		eventListener. onPress = MouseDown;
	}

	void Start () {
	}

	/// <summary>
	/// On press: a ready skill is cast on this gem; otherwise a normal gem is selected for swapping
	/// if swaps are allowed; otherwise a warning shows if the PVP controller reports the NPC's
	/// turn. The skill tip closes on every press while the fight runs. Releasing the press only
	/// forwards a mouse-up to the swap handler.
	/// </summary>
	void MouseDown( GameObject _obj, bool _state ) {
		bool isCanSwap = false;
		if( Main.scene.fight.IsPVP() ) {
			isCanSwap = Main.scene.fight.pvpController. IsCanSwap();
		} else {
			isCanSwap = Main.scene.fight.controller. IsCanSwap();
		}
		
		if( _state ) {
			if( Main.scene.fight != null && Main.scene.fight. IsRun() ) {
				if( Main.scene.fight.skill. IsReadySkill() ) {
					Main.scene.fight.skill. Casting( this );
				} else if( isCanSwap && state == (int)DefGem.State. NORMAL) {
					Main.scene.fight.swap. SelectGem( this );
					Main.scene.fight.swap. SetMouseDown();
				} else if ( !isCanSwap && Main.scene.fight.pvpController.GetController() == DefFight.Controller. NPC) {
					Main.tips.AlertWarning( Input.mousePosition);
				}
				Main.scene.fight.ui. skillTip. Close( null );
			}
		} else {
			if( Main.scene.fight != null && Main.scene.fight. IsRun() ) {
				Main.scene.fight.swap. SetMouseUp();
			}
		}		
	}
	
	public bool IsMouseEnter() {
		// Compares this gem's collider with the collider from the most recent UICamera raycast.
		if( UICamera.lastHit. collider == collider ) {
			return true;
		}
		return false;
	}

	public void Destroy() {

	}

	/// <summary>
	/// Moves in three phases. First it falls to targetY. Then it bounces up 8 to 15 units above
	/// targetY, and this height is re-rolled on every call. Then it falls back to targetY and
	/// finishes. For example, with targetY -100, y -92 and speed 7.5, one step reaches -99.5 and
	/// the next step snaps to -100.
	/// </summary>
	public void Moving() {
		if( !isMoveFinish ) {
			Vector3 pos = transform.localPosition;
			if( !isMoveShock ) {
				if( pos.y - moveSpeed > targetY ) {
					pos.y -= moveSpeed;
					moveSpeed += MOVE_ADD_SPEED;
				} else {
					pos.y = targetY;
					if( !isOverMoveShock ) {
						// The bounce and the second fall both use half the minimum speed, 7.5.
						moveSpeed = MOVE_SPEED_MIN / 2;
						isMoveShock = true;
					} else {
						isMoveFinish = true;
						isNewGem = false;
					}
				}
			} else {
				moveShockDis = UnityEngine.Random.Range(MOVE_SHOCK_DIS_MIN, MOVE_SHOCK_DIS_MAX);
				if( pos.y + moveSpeed < targetY + moveShockDis ) {
					pos.y += moveSpeed;
					if( moveSpeed < 1f ) {
						moveSpeed = 1f;
					} else {
						moveSpeed += MOVE_ADD_SPEED;
					}
				} else {
					pos.y = targetY + moveShockDis ;
					isMoveShock = false;
					isOverMoveShock = true;
				}
			}
			
			transform.localPosition = pos;
		}
	}

	public void SetMoveTarget( float _startY, float _gemScale, float _gemSpace ) {
		Vector3 pos = transform.localPosition;
		// Row 7 lands at _startY and each lower row sits one gem plus spacing further down. With
		// startY 300, scale 80, space 4 and row 5, targetY is 300 - 2 * 84 = 132. row must be
		// updated before this call.
		targetY = _startY - ( 7 - row ) * ( _gemScale + _gemSpace );
		// A fall starts only when the target is below the current position. Otherwise the flags
		// are left unchanged and no move begins.
		if( targetY < pos.y ) {
			moveSpeed = UnityEngine.Random.Range( MOVE_SPEED_MIN, MOVE_SPEED_MAX );
			isMoveFinish = false;
			isMoveShock = false;
			isOverMoveShock = false;
		}
	}

	/// <summary>
	/// col and row change at once, before the slide finishes, so board lookups see the new cell
	/// during the animation.
	/// </summary>
	public void StartSwap( float _targetX, float _targetY, int _col, int _row ) {
		isSwapFinish = false;
		targetX = _targetX;
		targetY = _targetY;
		col = _col;
		row = _row;
	}

	void EndSwap() {
		isSwapFinish = true;
	}

	/// <summary>
	/// Each axis moves 15 units per call and snaps once it is within 15. Going from x 0 to 84 takes
	/// the steps 15, 30, 45, 60, 75 and then 84. The swap finishes only when both axes sit exactly
	/// on target.
	/// </summary>
	public void Swaping() {
		if( !isSwapFinish ) {
			Vector3 pos = transform.localPosition;
			float speed = SWAP_SPEED;
			if( pos.x > targetX && pos.x - speed > targetX ) {
				pos.x -= speed;
			} else if (pos.x < targetX && pos.x + speed < targetX ) {
				pos.x += speed;
			} else {
				pos.x = targetX;
			}

			if( pos.y > targetY && pos.y - speed > targetY ) {
				pos.y -= speed;
			} else if (pos.y < targetY && pos.y + speed < targetY ) {
				pos.y += speed;
			} else {
				pos.y = targetY;
			}
			
			if( pos.x == targetX && pos.y == targetY) {
				EndSwap();
			}

			transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Shrinks from swapFromScale to 20% over 0.25s. swapFromScale starts at the Awake scale and is
	/// set again by CreateSwapTipAni.
	/// DeleteAniFinish is called by name, so renaming it breaks the callback.
	/// </summary>
	public void CreateDeleteAni() {
		// This TweenScale is shared with CreateSwapTipAni, and the lines below overwrite its
		// ping-pong settings with a single shrink.
		if( ts == null ) {
			ts = transform.gameObject.AddComponent<TweenScale>();
		}
		transform.localScale = swapFromScale;
		Vector3 from = transform.localScale;
		Vector3 to = transform.localScale;
		to. x *= DELETE_ANI_SCALE;
		to. y *= DELETE_ANI_SCALE;
		to. z *= DELETE_ANI_SCALE;
		ts. from = from;
		ts. to = to;
		ts.duration = DELETE_ANI_TIME;
		ts.style = UITweener.Style.Once;
		ts.callWhenFinished = "DeleteAniFinish";
		ts.eventReceiver = gameObject;
		ts. enabled = true;
	}

	/// <summary>
	/// Tells the board that this gem's delete tween has ended, using the PVP or non-PVP handler to
	/// match the fight mode.
	/// </summary>
	void DeleteAniFinish() {
		if( Main.scene.fight != null ) {
			if( Main.scene.fight.IsPVP() ) {
				Main.scene.fight.gem. GemDeleteAniFinishPVP();
			} else {
				Main.scene.fight.gem. GemDeleteAniFinish();
			}
		}
	}

	/// <summary>
	/// Pulses the scale between the current size and 125%, and the alpha between 0 and 1. The scale
	/// pulse is set up only in the call that creates the TweenScale; if one already exists, its
	/// settings are left as they are.
	/// </summary>
	public void CreateSwapTipAni() {
		if( ts == null ) {
			ts = gameObject.AddComponent<TweenScale>();
			swapFromScale = transform.localScale;
			Vector3 to = transform.localScale;
			to. x *= SWAPTIP_ANI_SCALE;
			to. y *= SWAPTIP_ANI_SCALE;
			to. z *= SWAPTIP_ANI_SCALE;
			ts. from = swapFromScale;
			ts. to = to;
			ts.style = UITweener.Style.PingPong;
		}

		if( ta == null ) {
			ta = gameObject.AddComponent<TweenAlpha>();
			ta. from = 0.0f;
			ta. to = 1f;
			ta.style = UITweener.Style.PingPong;
		}
	}

	/// <summary>
	/// Restores oldScale when a TweenScale exists and disables it but keeps it for reuse. It
	/// destroys the alpha tween, so the next CreateSwapTipAni makes a new one. A SpriteRenderer
	/// must be on this object.
	/// </summary>
	public void DeleteSwapTipAni() {
		transform.localScale = swapFromScale;
		if( ts != null ) {
			transform.localScale = oldScale;
			ts. enabled = false;
		}

		if( ta != null ) {
			transform.GetComponent<SpriteRenderer>().color = Color.white;
			Destroy( ta );
		}
	}

	public void CreateSkillTipAni() {
	}
	
	public void DeleteSkillTipAni() {
	}

	/// <summary>
	/// Keeps the list free of duplicates: a type already present is not added again.
	/// </summary>
	public void AddAllGemDeleteType( int _deleteGemType ) {
		if( allGemDeleteTypeList != null ) {
			for( int _i = 0; _i < allGemDeleteTypeList. Count ; _i ++ ) {
				if( allGemDeleteTypeList[ _i ] == _deleteGemType ) {
					return;
				}
			}
			allGemDeleteTypeList. Add( _deleteGemType );
		}
	}

	public DefGem.SimpleGemData GetSimpleData() {
		// The result shares this gem's roundDelTypeList instance, so changes to the list are
		// visible through both.
		return new DefGem.SimpleGemData() {
			ID = ID,
			col = col,
			row = row,
			type = type,
			pos = transform.localPosition,
			value = value,
			state = state,
			delType = delType,
			delValue = delValue,
			roundDelTypeList = roundDelTypeList,
			downType = downType,
		};
	}

	/// <summary>
	/// A DEL state loses one count each time the gem is cleared and never goes below 0. FOREVER
	/// states are never counted down.
	/// </summary>
	public void CheckStateWhenDel() {
		// 永久
		if( delType == (int)DefGem.DelType. FOREVER) {
			return;
		}
		// 消一次
		if( delType == (int)DefGem. DelType. DEL && delValue > 0 ) {
			delValue --;
		}
	}

	/// <summary>
	/// A ROUND state loses one count per round, with the same FOREVER exemption and floor of 0.
	/// </summary>
	public void CheckStateWhenRound() {
		// 永久
		if( delType == (int)DefGem.DelType. FOREVER) {
			return;
		}
		// 消完一轮
		if( delType == (int)DefGem. DelType. ROUND && delValue > 0 ) {
			delValue --;
		}
	}

	/// <summary>
	/// A ROUND_TYPE state loses one count when a nearby clear of a type in roundDelTypeList
	/// happens. It then ignores further nearby clears until ResetStateWhenDelNear is called.
	/// </summary>
	public void CheckStateWhenDelNear( int _type ) {
		// 永久
		if( delType == (int)DefGem.DelType. FOREVER || !isCheckStateWhenDelNear) {
			return;
		}
		// 消完一轮
		if( delType == (int)DefGem. DelType. ROUND_TYPE && roundDelTypeList != null && delValue > 0 ) {
			for( int i = 0 ; i < roundDelTypeList. Count ; i ++ ) {
				if( roundDelTypeList[i] == _type ) {
					delValue --;
					isCheckStateWhenDelNear = false;
					break;
				}
			}
		}
	}

	public void ResetStateWhenDelNear() {
		isCheckStateWhenDelNear = true;
	}

	/// <summary>
	/// This looks only at delValue, so any state with delValue 0 or below returns to normal here.
	/// That includes a plain gem, which is reset again.
	/// </summary>
	public void CheckState() {
		if( delValue <= 0 ) {
			if( stateIcon != null ) {
				Destroy( stateIcon );
				stateIcon = null;
			}
			state = (int)DefGem.State. NORMAL;
			delType = (int)DefGem.DelType. NONE;
			downType = (int)DefGem.DownType. NONE;
			transform.localScale = oldScale;
		}
	}

	void OpenEffect() {
	}

	void CloseEffect() {
	}

	public void DeleteAnimation() {
		// The start tangent of -3 makes the curve dip below 0 before it rises to 1 at the end.
		Keyframe start = new Keyframe( 0f, 0f, -3, -3);
		Keyframe end = new Keyframe( 1, 1f, 0, 0);
		AnimationCurve ac = new AnimationCurve(start, end);
		TweenScale.Begin(gameObject, 0.2f, Vector3.one * 0.01f ).animationCurve = ac;
	}
}
