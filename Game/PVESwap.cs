/*
 * Tracks the player's choice of a first gem and a neighbouring target gem, then starts the
 * exchange once both are known. MouseDown sets the first gem or the target. While the button is
 * held, Run polls for hovering so that dragging onto a neighbour also sets the target. CanSwap
 * then hands off to the fight controller, and guide mode can veto the pair. Swap moves the two
 * gems into each other's cells, and IsSwapFinish polls until every gem reports done. IsHaveSwapGem
 * scans the board for a pair whose exchange would cause a deletion and stores it for AutoSwap.
 */
using UnityEngine;
using System.Collections.Generic;
using static DefSkill;

public class PVESwap
{
	#region 选中宝石状态
	/// <summary>
	/// 上一个选择的宝山精灵
	/// </summary>
	private PVEGemItem selectGem;
	/// <summary>
	/// 正在交换的精灵
	/// </summary>
	private PVEGemItem swapGem;
	/// <summary>
	/// 上一个可交换提示的宝石
	/// </summary>
	private PVEGemItem tipGem;
	/// <summary>
	/// 鼠标按下状态
	/// </summary>
	private bool isMouseDown =false;
	/// <summary>
	/// 可交换的最远距离
	/// </summary>
	private int swapSpace=1;
	/// <summary>
	/// 可交换队列(提示用)
	/// </summary>
	private List<PVEDef.GemSimpleData> canSwapList=new List<PVEDef.GemSimpleData>();
	#endregion

	public PVESwap ()
	{
		Init ();
	}

	private void Init()
	{
	}

	public void Destroy()
	{
		
	}

	/// <summary>
	/// The mouse-down flag is cleared by MouseUp or when a swap starts, so hover polling only
	/// happens during a drag.
	/// </summary>
	public void Run(float _time)
	{
		if(isMouseDown)
		{
			List<PVEGemItem> _list=Main.scene.fightPVE.gem.GetGemList();
			for(int i=0;i<_list.Count;i++)
			{
				bool _isEnter = _list[i].IsMouseEnter();
				if(_isEnter)
				{	
					MouseEnter(_list[i]);
					// Only the first hovered gem in list order is used each frame.
					break;
				}
			}
		}
	}

	#region 鼠标操作
	/// <summary>
	/// 鼠标按下
	/// </summary>
	public void MouseDown(PVEGemItem _gem)
	{
		// Returning before setting isMouseDown means a blocked click cannot start a drag either.
		if (!Main.scene.fightPVE.controller.IsCanSwap()) {
			return;}
		isMouseDown=true;

		PVEDef.Controller _ctrler=Main.scene.fightPVE.player.GetCurrentPlayer();
		if(selectGem ==null)
		{
			selectGem=_gem;
			// add gem selectStatus
			Main.scene.fightPVE.create.AddGemSelectEffect(selectGem.col,selectGem.row,_ctrler);
		}
		else
		{
			if(_gem!=selectGem)
			{
				// Example: with selectGem at (3,3), a click on (5,3) gives a column distance of 2,
				// which is more than 1, so (5,3) becomes the new selection instead of a target.
				if(Mathf.Abs(_gem.col-selectGem.col)>swapSpace || Mathf.Abs(_gem.row-selectGem.row)>swapSpace)
				{
					selectGem=_gem;
					// add gem selectStatus
					Main.scene.fightPVE.create.AddGemSelectEffect(selectGem.col,selectGem.row,_ctrler);
				}
				else if(Mathf.Abs(_gem.col-selectGem.col)==swapSpace && 
						Mathf.Abs(_gem.row-selectGem.row)==swapSpace &&
						_gem.row!=selectGem.row && _gem.col!=selectGem.col)
				{
					// Diagonal neighbours such as (4,4) from (3,3) have both distances equal to 1,
					// so they also reselect rather than swap.
					selectGem=_gem;
					// add gem selectStatus
					Main.scene.fightPVE.create.AddGemSelectEffect(selectGem.col,selectGem.row,_ctrler);
				}
				else if(_gem.row==selectGem.row && Mathf.Abs(_gem.col-selectGem.col)<=swapSpace)
				{
					// Same row, one column apart, so this gem becomes the target; clicking
					// selectGem again matches no branch and changes nothing.
					swapGem=_gem;
				}
				else if(_gem.col==selectGem.col && Mathf.Abs(_gem.row-selectGem.row)<=swapSpace)
				{
					swapGem=_gem;
				}
			}
		}
		Debug.Log("select gem : "+selectGem+"  swap gem :"+swapGem);
		// If only a selection exists, CanSwap does nothing and waits for a second gem.
		CanSwap();
	}

	private void MouseEnter(PVEGemItem _gem)
	{	
		if (!Main.scene.fightPVE.controller.IsCanSwap()) {
			return;}
		// Hovering diagonal or distant gems leaves swapGem as it was, but CanSwap is still called.
		if(isMouseDown && _gem!=null && _gem!=selectGem)
		{
			if(_gem.row==selectGem.row && Mathf.Abs(_gem.col-selectGem.col)<=swapSpace)
			{
				swapGem=_gem;
			}
			else if(_gem.col==selectGem.col && Mathf.Abs(_gem.row-selectGem.row)<=swapSpace)
			{
				swapGem=_gem;
			}
			CanSwap();
		}
	}

	/// <summary>
	/// 鼠标松开
	/// </summary>
	public void MouseUp()
	{
		isMouseDown=false;
	}
	#endregion

	#region 水泡交换
	/// <summary>
	/// 是否可交换
	/// </summary>
	private void CanSwap()
	{
		// Clearing isMouseDown before the controller swaps stops Run from retargeting during the
		// exchange.
		if(selectGem!=null && swapGem!=null)
		{
			// 非引导
			if(!Main.guide.IsGuideNow())
			{
				isMouseDown=false;
				Main.scene.fightPVE.controller.Swap();
			}
			// 引导
			else
			{
				// In guide mode only the scripted pair may swap; any other pair releases the mouse
				// and drops both selections, so the player must start over.
				if(Main.guide.IsCanSwap(selectGem.col,selectGem.row,swapGem.col,swapGem.row))
				{
					isMouseDown=false;
					Main.scene.fightPVE.controller.Swap();
					Main.guide.SwapNext();
				}
				else
				{
					MouseUp();
					Clear();
				}
			}
		}
	}

	/// <summary>
	/// 交换
	/// </summary>
	public void Swap()
	{
		if(selectGem!=null && swapGem!=null)
		{
			// Both paths are built before either gem moves, so each gem gets the other's original
			// cell and local position.
			PVEDef.MovePath _s=new PVEDef.MovePath();
			_s.col=swapGem.col;
			_s.row=swapGem.row;
			_s.pos=swapGem.transform.localPosition;

			PVEDef.MovePath _o=new PVEDef.MovePath();
			_o.col=selectGem.col;
			_o.row=selectGem.row;
			_o.pos=selectGem.transform.localPosition;

			selectGem.Swap(_s);
			swapGem.Swap(_o);
		}
	}

	/// <summary>
	/// 交换是否完毕
	/// </summary>
	/// <returns><c>true</c>, if swap finish was ised, <c>false</c> otherwise.</returns>
	public bool IsSwapFinish()
	{
		// A null list or an empty list counts as finished.
		List<PVEGemItem> _gemList=Main.scene.fightPVE.gem.GetGemList();
		if(_gemList!=null)
		{
			for(int i=0;i<_gemList.Count;i++)
			{
				if(!_gemList[i].isSwapFinish)
				{
					return false;
				}
			}
		}
		return true;
	}
	#endregion

	/// <summary>
	/// 是否有可交换的宝石
	/// </summary>
	/// <returns><c>true</c>, if have swap gem was ised, <c>false</c> otherwise.</returns>
	public bool IsHaveSwapGem ()
	{
		// Cleared first so that a false result leaves no stale pair for AutoSwap. Only right and
		// down neighbours are tried, because the left and up pairs were already tried from the
		// other gem. Example: gem (2,4) of type A next to (3,4) of type B. Column 2 is rebuilt
		// with B at row 4, column 3 with A at row 4, then row 4 with both exchanged. The first
		// rebuilt line that the delete module accepts records the pair and returns.
		canSwapList.Clear();
		List<PVEGemItem> _gemList=Main.scene.fightPVE.gem.GetGemList();
		List<PVEDef.GemSimpleData> _dataList=new List<PVEDef.GemSimpleData>();
		if(_gemList!=null)
		{
			for(int i=0;i<_gemList.Count;i++)
			{
				if(_gemList[i].isEnabled && _gemList[i].IsCanSwap())
				{
					PVEDef.GemSimpleData _selectGemData=_gemList[i].GetSimpleData();
					// 右侧
					if(_gemList[i].col<7)
					{
						// The col<7 check keeps col+1 at index 7 or less.
						PVEGemItem _rightGem=Main.scene.fightPVE.gem.GetGem(_gemList[i].col+1,_gemList[i].row);
						// 有右侧物品
						if(_rightGem !=null && _rightGem.isEnabled && _rightGem.IsCanSwap())
						{
							PVEDef.GemSimpleData _rightGemData=_rightGem.GetSimpleData();
							// 交换之后 左侧列数据
							_dataList=Main.scene.fightPVE.gem.GetGemSimpleDataListByCol(_selectGemData.col);
							_dataList=ReplaceSwapData(_dataList,_selectGemData.col,_selectGemData.row,_rightGemData.type);
							if(Main.scene.fightPVE.delete.IsHaveDel(_dataList))
							{
								canSwapList.Add(_gemList[i].GetSimpleData());
								canSwapList.Add(_rightGem.GetSimpleData());
								return true;
							}

							// 交换之后 右侧列数据
							_dataList=Main.scene.fightPVE.gem.GetGemSimpleDataListByCol(_selectGemData.col+1);
							_dataList=ReplaceSwapData(_dataList,_selectGemData.col+1,_selectGemData.row,_selectGemData.type);
							if(Main.scene.fightPVE.delete.IsHaveDel(_dataList))
							{
								canSwapList.Add(_gemList[i].GetSimpleData());
								canSwapList.Add(_rightGem.GetSimpleData());
								return true;
							}

							// 交换之后 行数据
							_dataList=Main.scene.fightPVE.gem.GetGemSimpleDataListByRow(_selectGemData.row);
							_dataList=ReplaceSwapData(_dataList,_selectGemData.col,_selectGemData.row,_rightGemData.type);
							// The row holds both gems, so both cells are replaced before the
							// check.
							_dataList=ReplaceSwapData(_dataList,_selectGemData.col+1,_selectGemData.row,_selectGemData.type);
							if(Main.scene.fightPVE.delete.IsHaveDel(_dataList))
							{
								canSwapList.Add(_gemList[i].GetSimpleData());
								canSwapList.Add(_rightGem.GetSimpleData());
								return true;
							}
						}
					}
					// 下方 可交换
					if(_gemList[i].row<7)
					{
						PVEGemItem _downGem=Main.scene.fightPVE.gem.GetGem(_gemList[i].col,_gemList[i].row+1);
						// 有下方物品
						if(_downGem !=null && _downGem.isEnabled && _downGem.IsCanSwap())
						{
							PVEDef.GemSimpleData _downGemData=_downGem.GetSimpleData();
							// 交换之后 行数据
							_dataList=Main.scene.fightPVE.gem.GetGemSimpleDataListByRow(_selectGemData.row);
							_dataList=ReplaceSwapData(_dataList,_selectGemData.col,_selectGemData.row,_downGemData.type);
							if(Main.scene.fightPVE.delete.IsHaveDel(_dataList))
							{
								canSwapList.Add(_gemList[i].GetSimpleData());
								canSwapList.Add(_downGem.GetSimpleData());
								return true;
							}

							// 交换之后 下行数据
							_dataList=Main.scene.fightPVE.gem.GetGemSimpleDataListByRow(_selectGemData.row+1);
							_dataList=ReplaceSwapData(_dataList,_selectGemData.col,_selectGemData.row+1,_selectGemData.type);
							if(Main.scene.fightPVE.delete.IsHaveDel(_dataList))
							{
								canSwapList.Add(_gemList[i].GetSimpleData());
								canSwapList.Add(_downGem.GetSimpleData());
								return true;
							}

							// 交换之后 列数据
							_dataList=Main.scene.fightPVE.gem.GetGemSimpleDataListByCol(_selectGemData.col);
							_dataList=ReplaceSwapData(_dataList,_selectGemData.col,_selectGemData.row,_downGemData.type);
							_dataList=ReplaceSwapData(_dataList,_selectGemData.col,_selectGemData.row+1,_selectGemData.type);
							if(Main.scene.fightPVE.delete.IsHaveDel(_dataList))
							{
								canSwapList.Add(_gemList[i].GetSimpleData());
								canSwapList.Add(_downGem.GetSimpleData());
								return true;
							}
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 替换交换后的数据
	/// </summary>
	/// <returns>The swap data.</returns>
	/// <param name="_gemDataList">Gem data list.</param>
	/// <param name="_col">Col.</param>
	/// <param name="_row">Row.</param>
	/// <param name="_type">Type.</param>
	private List<PVEDef.GemSimpleData> ReplaceSwapData(List<PVEDef.GemSimpleData> _gemDataList,int _col,int _row,int _type)
	{
		// Changes the type of only the first entry at (_col,_row) and changes the list that was
		// passed in. If no entry matches, the list comes back unchanged. Writing the copy back by
		// index keeps the change even when the entry is a value type.
		for(int i=0;i<_gemDataList.Count;i++)
		{
			if(_gemDataList[i].col==_col)
			{
				if(_gemDataList[i].row==_row)
				{
					PVEDef.GemSimpleData _data=_gemDataList[i];
					_data.type=_type;
					_gemDataList[i]=_data;
					return _gemDataList;
				}
			}
		}
		return _gemDataList;
	}

	public void AutoSwap(List<PVEDef.GemSimpleData> _dataList)
	{
		// Entry 0 becomes the selection and entry 1 the target, and any extra entries are ignored.
		// If GetGem returns null for either cell, CanSwap does nothing. Guide gating still
		// applies.
		if(_dataList!=null && _dataList.Count>=2)
		{
			selectGem=Main.scene.fightPVE.gem.GetGem(_dataList[0].col,_dataList[0].row);
			swapGem=Main.scene.fightPVE.gem.GetGem(_dataList[1].col,_dataList[1].row);
			CanSwap();
		}
	}

	public void AutoSwap()
	{
		// Uses the pair from the most recent IsHaveSwapGem call, so that call has to come first.
		if(canSwapList!=null && canSwapList.Count>=2)
		{
			selectGem=Main.scene.fightPVE.gem.GetGem(canSwapList[0].col,canSwapList[0].row);
			swapGem=Main.scene.fightPVE.gem.GetGem(canSwapList[1].col,canSwapList[1].row);
			CanSwap();
		}
	}

	#region 提供交换建议
	/// <summary>
	/// 开始交换提示
	/// </summary>
	public void StartSwapTip()
	{
		if(tipGem ==null)
		{
			// The hint marks only the single gem that the AI call names, and nothing happens if no
			// gem sits at that cell.
			PVEDef.GemSimpleData _gemData=Main.scene.fightPVE.ai.GetBeatGem();
			tipGem=Main.scene.fightPVE.gem.GetGem(_gemData.col,_gemData.row);
			if(tipGem!=null)
			{
				tipGem.StartSwapTip();
			}
		}
	}

	/// <summary>
	/// 结束交换提示
	/// </summary>
	public void EndSwapTip()
	{
		if(tipGem !=null)
		{
			tipGem.EndSwapTip();
			// Nulling the field lets the next StartSwapTip show a new hint.
			tipGem=null;
		}
	}
	#endregion

	public void Clear()
	{
		// isMouseDown is not reset here; MouseUp does that.
		selectGem = null;
		swapGem = null;
	}

	/// <summary>
	/// 是否可交换
	/// </summary>
	/// <returns><c>true</c>, if can swap was ised, <c>false</c> otherwise.</returns>
	public bool IsCanSwap()
	{
		// 是否有交换目标
		if(selectGem!=null && swapGem!=null) {return true;}
		return false;
	}
}
