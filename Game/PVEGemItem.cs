/*
 * Drives one gem on the board. It sends presses to either skill targeting or swapping, and it
 * plans a fall path cell by cell from each grid cell's path data. It then hands that path to a
 * move helper and animates swaps, hint pulses and removal with tweens. Calls run in this order:
 * FindPath (or repeated IsFindPathSkip) fills pathList, StartMove consumes it, and MoveFinished
 * clears it. col and row always hold the gem's logical cell, which is updated before any animation
 * catches up.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVEGemItem : MonoBehaviour {

	/// <summary>
	/// Duration in seconds of a swap tween; UpdateUi also uses it as the delay before refreshing
	/// the shadow.
	/// </summary>
	private const float SWAP_SPEED = 0.1f;

	public int ID;
	/// <summary>
	/// -1 matches no branch in UpdateUi, so the sprite stays as set in the scene until real gem
	/// data arrives.
	/// </summary>
	public int type = -1;
	public int col;
	public int row;

	public int state;
	public int delType;

	public bool isEnabled = true;
	public bool isCasting;
	public bool isDel=false;
	public bool isSwapFinish = true;
	/// <summary>
	/// Set by SetBirthInfo and cleared by the next FindPath, which starts the path at firstPos
	/// instead of the current cell.
	/// </summary>
	private bool isBirth;
	private PVEDef.MovePath firstPos;

	/// <summary>
	/// Scale captured in Awake; EndSwapTip restores it because the hint pulse tweens from whatever
	/// scale is current.
	/// </summary>
	private Vector3 oldScale = new Vector3();
	private PVEGemItemMove move;
    public bool isMoveFinish = true;

	public UISprite spr;
	public UISprite spr_shadow;
    public GameObject dabaojian;
    public GameObject dajiu;

		
	public UIEventListener eventListener;
	public Collider collider;

	private TweenPosition tweenPos;
	private TweenScale tweenScale;
	private TweenAlpha tweenAlpha;

	/// <summary>
	/// Shared by FindPath, IsFindPathSkip and StartMove, and emptied again by StartMove (when
	/// empty) and MoveFinished.
	/// </summary>
	private List<PVEDef.MovePath> pathList = new List<PVEDef.MovePath>();

	void Awake () {
		move = new PVEGemItemMove(this);
		oldScale = this.transform.localScale;
		// eventListener must already be assigned in the scene, because Awake runs before any other
		// setup.
		eventListener.onPress = MouseDown;
	}
	
	void Start () {
		
	}

	/// <summary>
	/// Presses made during the NPC's turn only show a warning. Otherwise a press selects this gem
	/// for an active skill or starts a swap, and any release ends the swap.
	/// </summary>
	void MouseDown (GameObject _obj,bool _state)
	{
		if (Main.scene.fightPVE.player.GetCurrentPlayer()==PVEDef.Controller.NPC) {
			Main.tips.AlertWarning(Input.mousePosition);
			return;
		}
		if (_state) {
			if (Main.scene.fightPVE.skill.IsCasting()) {
				Main.scene.fightPVE.skill.SelectGem(this);
			}
			else
				Main.scene.fightPVE.swap.MouseDown(this);
		}
		else
			Main.scene.fightPVE.swap.MouseUp();
	}

	public void SetBirthInfo (PVEDef.MovePath _firstPos)
	{
		firstPos = _firstPos;
		isBirth = true;
	}

	/// <summary>
	/// Copies gem data onto this item and redraws the sprite to match the new type.
	/// </summary>
	public void SetGemInfo (DefGem.GemCastingData _castingData)
	{
		ID = _castingData.ID;
		type = _castingData.type;
		state = _castingData.state;
		delType = _castingData.delType;
		UpdateUi();
	}

	/// <summary>
	/// Moves col and row to the final resting cell and records each step, with its grid position,
	/// in pathList. At each cell, a target (targetX, targetY both at least 0) teleports the gem
	/// there if that cell is empty, and the step is marked isTransfer. Otherwise each priority bit
	/// masked with the cell's direction is tried in turn: 1 down, 2 right-down, 4 right, 8
	/// right-up, 16 up, 32 left-up, 64 left, 128 left-down (row+1 taken as down). The walk ends
	/// when no listed neighbour is empty or a cell has no direction and no target.
	/// </summary>
	public void FindPath ()
	{
		pathList.Clear();
		if (isBirth) {
			col = firstPos.col;
			row = firstPos.row;
			pathList.Add(firstPos);
			isBirth = false;
		}

		PVEGridItem grid = null;
		DefChapter.BattlePathData data = new DefChapter.BattlePathData();
		grid = Main.scene.fightPVE.grid.GetGrid(col,row);
		if (grid!=null) {
			data = grid.GetPathData();
			if (data.direction <= 0 && data.targetX == -1 && data.targetY == -1) {
				return;
			}
		}
		while ((data.priorityList!=null && data.priorityList.Count > 0) || (data.targetX >= 0 && data.targetY >= 0)) {
			PVEGemItem gem = null;
			bool isFind = false;
			bool isTransfer = false;
			if (data.targetX >= 0 && data.targetY >= 0) {
				gem = Main.scene.fightPVE.gem.GetGem(data.targetX,data.targetY);
				if (gem == null) {
					isTransfer = true;
					isFind = true;
					col = data.targetX;
					row = data.targetY;
				}
			}
			else {
				for (int i = 0;i < data.priorityList.Count;i++) {
					// The masked value must equal one single bit. For example, with direction 5
					// and priorities [4,1], (col+1,row) is tried first, then (col,row+1) if that
					// cell is occupied.
					if ((data.direction & data.priorityList[i])==1) {
						gem = Main.scene.fightPVE.gem.GetGem(col,row+1);
						if (gem == null) {
							isFind = true;
							row++;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==2) {
						gem = Main.scene.fightPVE.gem.GetGem(col+1,row+1);
						if (gem == null) {
							isFind = true;
							col++;
							row++;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==4) {
						gem = Main.scene.fightPVE.gem.GetGem(col+1,row);
						if (gem == null) {
							isFind = true;
							col++;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==8) {
						gem = Main.scene.fightPVE.gem.GetGem(col+1,row-1);
						if (gem == null) {
							isFind = true;
							col++;
							row--;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==16) {
						gem = Main.scene.fightPVE.gem.GetGem(col,row-1);
						if (gem == null) {
							isFind = true;
							row--;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==32) {
						gem = Main.scene.fightPVE.gem.GetGem(col-1,row-1);
						if (gem == null) {
							isFind = true;
							col--;
							row--;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==64) {
						gem = Main.scene.fightPVE.gem.GetGem(col-1,row);
						if (gem == null) {
							isFind = true;
							col--;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==128) {
						gem = Main.scene.fightPVE.gem.GetGem(col-1,row+1);
						if (gem == null) {
							isFind = true;
							col--;
							row++;
							break;
						}
					}
				}
			}
			if (isFind == false) {
				return;
			}
			// When the new cell has no grid, no step is recorded and the previous cell's data
			// drives the next iteration.
			grid = Main.scene.fightPVE.grid.GetGrid(col,row);
			if (grid!=null) {
				PVEDef.MovePath path = new PVEDef.MovePath();
				path.col = col;
				path.row = row;
				path.pos = grid.transform.localPosition;
				path.isTransfer = isTransfer;
				pathList.Add(path);
				data = grid.GetPathData();
				if (data.direction <= 0 && data.targetX == -1 && data.targetY == -1) {
					return;
				}
			}
		}
		return;
	}

	/// <summary>
	/// Runs a single step of the FindPath walk. It appends to pathList without clearing it and
	/// returns true when the gem moved, so callers can advance one cell per call. It also returns
	/// true when the new cell has no grid, even though nothing is appended in that case.
	/// </summary>
	public bool IsFindPathSkip ()
	{
		PVEGridItem grid = null;
		DefChapter.BattlePathData data = new DefChapter.BattlePathData();
		grid = Main.scene.fightPVE.grid.GetGrid(col,row);
		if (grid!=null) {
			data = grid.GetPathData();
			if (data.direction <= 0 && data.targetX == -1 && data.targetY == -1) {
				return false;
			}
		}
		if ((data.priorityList!=null && data.priorityList.Count > 0) || (data.targetX >= 0 && data.targetY >= 0)) {
			PVEGemItem gem = null;
			bool isFind = false;
			bool isTransfer = false;
			if (data.targetX >= 0 && data.targetY >= 0) {
				gem = Main.scene.fightPVE.gem.GetGem(data.targetX,data.targetY);
				if (gem == null) {
					isTransfer = true;
					isFind = true;
					col = data.targetX;
					row = data.targetY;
				}
			}
			else {
				for (int i = 0;i < data.priorityList.Count;i++) {
					if ((data.direction & data.priorityList[i])==1) {
						gem = Main.scene.fightPVE.gem.GetGem(col,row+1);
						if (gem == null) {
							isFind = true;
							row++;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==2) {
						gem = Main.scene.fightPVE.gem.GetGem(col+1,row+1);
						if (gem == null) {
							isFind = true;
							col++;
							row++;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==4) {
						gem = Main.scene.fightPVE.gem.GetGem(col+1,row);
						if (gem == null) {
							isFind = true;
							col++;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==8) {
						gem = Main.scene.fightPVE.gem.GetGem(col+1,row-1);
						if (gem == null) {
							isFind = true;
							col++;
							row--;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==16) {
						gem = Main.scene.fightPVE.gem.GetGem(col,row-1);
						if (gem == null) {
							isFind = true;
							row--;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==32) {
						gem = Main.scene.fightPVE.gem.GetGem(col-1,row-1);
						if (gem == null) {
							isFind = true;
							col--;
							row--;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==64) {
						gem = Main.scene.fightPVE.gem.GetGem(col-1,row);
						if (gem == null) {
							isFind = true;
							col--;
							break;
						}
					}
					else if ((data.direction & data.priorityList[i])==128) {
						gem = Main.scene.fightPVE.gem.GetGem(col-1,row+1);
						if (gem == null) {
							isFind = true;
							col--;
							row++;
							break;
						}
					}
				}
			}
			if (isFind == false) {
				return false;
			}
			grid = Main.scene.fightPVE.grid.GetGrid(col,row);
			if (grid!=null) {
				PVEDef.MovePath path = new PVEDef.MovePath();
				path.col = col;
				path.row = row;
				path.pos = grid.transform.localPosition;
				path.isTransfer = isTransfer;
				pathList.Add(path);
			}
			return true;
		}
		return false;
	}

    /// <summary>
    /// isMoveFinish is cleared first, so an empty path flips it straight back to true and callers
    /// never wait on a move that has nothing to do.
    /// </summary>
    public void StartMove () {
		isMoveFinish = false;
        if (pathList != null && pathList.Count > 0) {
            move.StartMove(pathList);
        }
        else {
            pathList.Clear();
            isMoveFinish = true;
        }
    }

    public void Move () {
        move.Move();
    }

    public void MoveFinished () {
        pathList.Clear();
        isMoveFinish = true;
    }
		
	
	/// <summary>
	/// col and row change at once, so board lookups see the new cell while the 0.1 s tween is still
	/// running. The tween component is added once and reused.
	/// </summary>
	public void Swap (PVEDef.MovePath _path)
	{
		isSwapFinish = false;
		col = _path.col;
		row = _path.row;
		if (tweenPos == null) {
			tweenPos = this.transform.gameObject.AddComponent<TweenPosition>();
		}
		UITweener.Begin<TweenPosition>(this.gameObject,SWAP_SPEED);
		tweenPos.enabled = true;
		tweenPos.from = transform.localPosition;
		tweenPos.to = _path.pos;
		tweenPos.duration = SWAP_SPEED;
		tweenPos.style = UITweener.Style.Once;
		// NGUI calls SwapFinished by name on eventReceiver when the tween ends; isSwapFinish stays
		// false until then.
		tweenPos.callWhenFinished = "SwapFinished";
		tweenPos.eventReceiver = this.gameObject;
	}

	private void SwapFinished ()
	{
		tweenPos.enabled = false;
		isSwapFinish = true;
	}

	/// <summary>
	/// Pulses scale up to 1.2 and alpha between 0.3 and 1 over 1 s in ping-pong, which repeats
	/// until EndSwapTip disables both tweens.
	/// </summary>
	public void StartSwapTip ()
	{
		float duration = 1f;
		if (tweenScale == null) {
			tweenScale = this.transform.gameObject.AddComponent<TweenScale>();
		}
		UITweener.Begin<TweenScale>(this.gameObject,duration);
		tweenScale.enabled = true;
		tweenScale.from = this.transform.localScale;
		tweenScale.to = new Vector3(1.2f,1.2f,1.2f);
		tweenScale.duration = duration;
		tweenScale.style = UITweener.Style.PingPong;
		tweenScale.eventReceiver = this.gameObject;


		if (tweenAlpha == null) {
			tweenAlpha = this.transform.gameObject.AddComponent<TweenAlpha>();
		}
		UITweener.Begin<TweenAlpha>(this.gameObject,duration);
		tweenAlpha.enabled = true;
		tweenAlpha.from = 0.3f;
		tweenAlpha.to = 1f;
		tweenAlpha.duration = duration;
		tweenAlpha.style = UITweener.Style.PingPong;
		tweenAlpha.eventReceiver = this.gameObject;
	}

	/// <summary>
	/// Undoes the hint pulse by restoring the Awake scale, and resets the sprite colour to white so
	/// the alpha returns to full.
	/// </summary>
	public void EndSwapTip ()
	{
		if (tweenScale != null) {
			tweenScale.enabled = false;
		}
		if (tweenAlpha != null) {
			tweenAlpha.enabled = false;
		}
		this.transform.localScale = oldScale;
		spr.color = Color.white;
	}

	/// <summary>
	/// Keeps the current state and looks up the casting data for the new type. An ID of 0 is
	/// treated as no such gem, and the type is then left unchanged.
	/// </summary>
	public void ChangeType (int _type)
	{
		int id = Main.scene.fightPVE.data.GetGemCastingDataByState(_type,state).ID;
		if (id != 0) {
			type = _type;
			ID = id;
			UpdateUi();
		}
	}

	public int GetWidth ()
	{
		return spr.width;
	}

	public int GetHeight ()
	{
		return spr.height;
	}

	public PVEDef.GemSimpleData GetSimpleData ()
	{
		return new PVEDef.GemSimpleData
		{
			ID = this.ID,
			state = this.state,
			col = this.col,
			row = this.row,
			type = this.type,
			isEnabled = this.isEnabled,
			isDel = this.isDel,
			delType = this.delType
		};
	}

	/// <summary>
	/// True when the collider most recently hit by NGUI's UICamera raycast is this gem's collider.
	/// </summary>
	public bool IsMouseEnter ()
	{
		if (UICamera.lastHit.collider == collider) {
			return true;
		}
		return false;
	}

	public bool IsCanSwap()
	{
		return true;
	}

	/// <summary>
	/// Each known type picks a sprite, and only types 5 and 6 switch on one of the two extra
	/// objects. A type with no branch keeps the previous sprite and object states.
	/// </summary>
	private void UpdateUi ()
	{
		if (type == 0) {
			spr.spriteName = "007_baoshi1";
	        dabaojian.SetActive(false);
	        dajiu.SetActive(false);
	    }else if (type == 1) {
			spr.spriteName = "007_baoshi4";
	        dabaojian.SetActive(false);
	        dajiu.SetActive(false);
	    }else if (type == 2) {
			spr.spriteName = "007_baoshi3";
	        dabaojian.SetActive(false);
	        dajiu.SetActive(false);
	    }else if (type == 3) {
			spr.spriteName = "007_baoshi2";
	        dabaojian.SetActive(false);
	        dajiu.SetActive(false);
		}else if (type == 8) {
			spr.spriteName = "002_icon_13";
	        dabaojian.SetActive(false);
	        dajiu.SetActive(false);
		}else if (type == 9) {
			spr.spriteName = "007_baoshi5";
	        dabaojian.SetActive(false);
	        dajiu.SetActive(false);
	    }
	    else if (type == 4){
			spr.spriteName = "007_dao";
	        dabaojian.SetActive(false);
	        dajiu.SetActive(false);
	    }
	    else if (type == 5)
	    {
			spr.spriteName = "007_jian";
	        dabaojian.SetActive(true);
	        dajiu.SetActive(false);
	    }
		else if (type == 7){
			spr.spriteName = "007_baoshi6";
	        dabaojian.SetActive(false);
	        dajiu.SetActive(false);
		} else if (type == 6) {
			spr.spriteName = "007_qianbi";
			dajiu.SetActive(true);
			dabaojian.SetActive(false);
		}
	    spr.MakePixelPerfect();
	    // Invoked by name after a short delay; UpdateShadow derives the shadow from the sprite
	    // name set here.
	    Invoke("UpdateShadow", SWAP_SPEED);
	}

	public void UpdateShadow()
	{
		// Shadow sprites follow a naming rule of the main sprite name plus "s".
		spr_shadow.spriteName = spr.spriteName + "s";
		spr_shadow.MakePixelPerfect();	
	}

	/// <summary>
	/// Shrinks the gem to 0.01 of its size in 0.2 s. The first key's tangent of -3 makes the curve
	/// dip below 0 early on, so the scale first moves past its start before shrinking.
	/// </summary>
	public void DeleteAnimation () {
		Keyframe key1 = new Keyframe(0f,0f,-3f,-3f);
		Keyframe key2 = new Keyframe(1f,1f,0f,0f);
		AnimationCurve curve = new AnimationCurve(new Keyframe[]{key1,key2});
		TweenScale tweenScale1 = TweenScale.Begin(this.gameObject,0.2f,Vector3.one*0.01f);
		tweenScale1.animationCurve = curve;
	}
}
