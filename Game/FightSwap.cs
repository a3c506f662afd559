/*
 * Tracks a two-gem selection on the fight board and drives the swap between the pair. Mouse input
 * reaches SelectGem directly, or through CheckMouseEnter while dragging. Once an orthogonally
 * adjacent pair exists, the swap goes to the fight controller, or in PVP to the pvp controller
 * when IsCanSwap allows it. StartSwap exchanges the gems' positions and grid coordinates. Run then
 * polls them each frame until both finish, and reports SwapFinish, or SwapBackFinish after
 * StartSwapBack.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fight swap.
/// 
/// 交换操作
/// </summary>
public class FightSwap
{
	#region field
	public FightGemObj selectGem;
	public FightGemObj swapGem;
	
	private bool isMouseDown;
	private bool isSwapBack;
	
	public bool isPlayerSwap;
	#endregion field
	
	#region normal
	public FightSwap()
	{
		Init();
	}
	
	private void Init()
	{
	}
	
	public void Destroy()
	{
	}
	
	/// <summary>
	/// Only works while the button is held; the first gem found under the cursor is taken and the
	/// scan stops.
	/// </summary>
	public void CheckMouseEnter()
	{
		if(isMouseDown)
		{
			List<FightGemObj> gemList = Main.scene.fight.gem.GetGemList();
			
			for(int i = 0; i < gemList.Count; i++)
			{
				bool isMouseEnter = gemList[i].IsMouseEnter();
				
				if(isMouseEnter)
				{
					GemMouseEnter(gemList[i]);
					break;
				}
			}
		}
	}
	
	public void Run(float _time)
	{
		CheckIsSwapFinish();
	}
	
	public bool IsHaveSwapGem()
	{
		if(selectGem != null && swapGem != null)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public void ClearSwapGem()
	{
		selectGem = null;
		swapGem = null;
	}
	
	public void SetMouseDown()
	{
		isMouseDown = true;
	}
	
	public void SetMouseUp()
	{
		isMouseDown = false;
	}
	
	public void SelectGem(FightGemObj _gem)
	{
		DefFight.Controller controller = Main.scene.fight.pvpController.GetController();

		if(_gem != null)
		{
			if(selectGem == null)
			{
				selectGem = _gem;
				Main.scene.fight.create.AddGemSelectEffect(selectGem.col, selectGem.row, controller);
			}
			else
			{
				if(_gem == selectGem)
				{
					return;
				}

				swapGem = null;

				// Neither column nor row matches, so a diagonal pick replaces the selection rather
				// than pairing with it.
				if(_gem.col != selectGem.col && _gem.row != selectGem.row)
				{
					selectGem = _gem;
					Main.scene.fight.create.AddGemSelectEffect(selectGem.col, selectGem.row, controller);
				}
				else if(_gem.col == selectGem.col && Mathf.Abs(_gem.row - selectGem.row) > 1)
				{
					selectGem = _gem;
					Main.scene.fight.create.AddGemSelectEffect(selectGem.col, selectGem.row, controller);
				}
				else if(_gem.row == selectGem.row && Mathf.Abs(_gem.col - selectGem.col) > 1)
				{
					selectGem = _gem;
					Main.scene.fight.create.AddGemSelectEffect(selectGem.col, selectGem.row, controller);
				}
				else if(_gem.col == selectGem.col && Mathf.Abs(_gem.row - selectGem.row) == 1)
				{
					swapGem = _gem;
				}
				else if(_gem.row == selectGem.row && Mathf.Abs(_gem.col - selectGem.col) == 1)
				{
					swapGem = _gem;
				}
			}

			if(selectGem != null && swapGem != null && Main.scene.fight != null)
			{
				// Ends the drag so CheckMouseEnter stops picking gems while the swap runs.
				SetMouseUp();
				
				if(!Main.scene.fight.IsPVP())
				{
					Main.scene.fight.controller.Swap();
				}
				else
				{
					if(Main.scene.fight.pvpController.IsCanSwap())
					{
						isPlayerSwap = true;
						Main.scene.fight.pvpController.Swap();
					}
				}
			}
		}
	}
	
	public void GemMouseEnter(FightGemObj _gem)
	{
		// Requires an existing selection, so dragging can extend a selection but never start one.
		if(_gem != null)
		if(selectGem != null)
		{
			if(isMouseDown)
			{
				SelectGem(_gem);
			}
		}
	}
	
	public void StartSwap()
	{
		if(selectGem != null && swapGem != null)
		{
			// Both destinations are read before either gem is told to move, so each goes to the
			// other's original spot and grid cell.
			int col = swapGem.col;
			int row = swapGem.row;
			
			Vector3 pos = swapGem.transform.localPosition;
			float x = pos.x;
			float y = pos.y;

			Vector3 pos2 = selectGem.transform.localPosition;
			
			swapGem.StartSwap(pos2.x, pos2.y, selectGem.col, selectGem.row);
			selectGem.StartSwap(x, y, col, row);
		}
	}
	
	public void StartSwapBack()
	{
		isSwapBack = true;
		StartSwap();
	}
	
	public void AutoSwap()
	{
		if(Main.scene.fight != null)
		{
			if(Main.scene.fight.ai.targetGem.type != -1 && Main.scene.fight.ai.swapGem.type != -1)
			{
				selectGem = Main.scene.fight.gem.GetGem(Main.scene.fight.ai.targetGem.col, Main.scene.fight.ai.targetGem.row);
				swapGem = Main.scene.fight.gem.GetGem(Main.scene.fight.ai.swapGem.col, Main.scene.fight.ai.swapGem.row);
				StartSwap();
			}
		}
	}
	
	private void CheckIsSwapFinish()
	{
		if(Main.scene.fight.pvpController.isSendSwapCMD)
		{
			return;
		}

		// A null gem counts as finished, so with neither gem set every Run call reports a finish.
		bool isFinish = true;
		
		if(selectGem != null)
		{
			if(!selectGem.isSwapFinish)
			{
				selectGem.Swaping();
				isFinish = false;
			}
		}
		
		if(swapGem != null)
		{
			if(!swapGem.isSwapFinish)
			{
				swapGem.Swaping();
				isFinish = false;
			}
		}
		
		if(isFinish)
		{
			if(isSwapBack)
			{
				// Cleared before notifying, so the next completion counts as a forward swap.
				isSwapBack = false;
				if(!Main.scene.fight.IsPVP())
				{
					Main.scene.fight.controller.SwapBackFinish();
				}
				else
				{
					Main.scene.fight.pvpController.SwapBackFinish();
				}
			}
			else
			{
				if(!Main.scene.fight.IsPVP())
				{
					Main.scene.fight.controller.SwapFinish();
				}
				else
				{
					Main.scene.fight.pvpController.SwapFinish();
				}
			}
		}
	}
	
	public void SwapCMD()
	{
		// The flag blocks a second Move command, and it makes CheckIsSwapFinish return early until
		// it is cleared.
		if(!Main.scene.fight.pvpController.isSendSwapCMD)
		{
			Main.scene.fight.pvpController.isSendSwapCMD = true;
			Main.cmd.fight.Move(selectGem.col, selectGem.row, swapGem.col, swapGem.row);
		}
	}
	#endregion normal
}
