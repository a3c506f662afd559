/*
 * Holds the board's gem objects and drives a delete-then-refill cycle around them. DeleteAndCreate
 * (or DeleteAndCreatePVP) marks gems for deletion and casts their effects through a
 * FightGemCasting helper. DeleteGem then starts a delete animation on each marked gem and counts
 * it in deleteGemCount. Each finished animation calls GemDeleteAniFinish (or the PVP variant); the
 * call that brings the finish count up to deleteGemCount destroys the marked gems, shifts the
 * column contents down with ResetItemRow, creates replacements, merges newGemList into gemList and
 * gives every gem a move target. The remaining methods swap gems for new types or states, spread a
 * state to neighbours, and answer lookups with linear scans of gemList.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightGem
{
	/// <summary>
	/// Live board gems. Every lookup scans this list and matches on col and row, and GetGem returns
	/// the first match, so each cell is expected to hold at most one entry.
	/// </summary>
	private List<FightGemObj> gemList = new List<FightGemObj>();
	/// <summary>
	/// Gems collected through AddNewGem during a refill. The refill clears it first and appends it
	/// to gemList once CheckNewGem has run.
	/// </summary>
	private List<FightGemObj> newGemList = new List<FightGemObj>();
	/// <summary>
	/// Delete animations started by DeleteGem, paired with deleteAniFinishCount below; the refill
	/// runs only when the two become equal. Only DeleteAndCreate resets both counters.
	/// </summary>
	private int deleteGemCount = 0;
	private int deleteAniFinishCount = 0;
	/// <summary>
	/// Positions already handled for casting in the current DeleteAndCreate call. IsCasted both
	/// checks and records them, so each cell is cast at most once per call.
	/// </summary>
	private List<DefGem.SimpleGemData> castingGemList = new List<DefGem.SimpleGemData>();
	/// <summary>
	/// Queue of single-cell deletions built by AddDelOne and drained front to back by CheckDelOne.
	/// </summary>
	private List<DefFight.GemDeleteData> delOneGemList = new List<DefFight.GemDeleteData>();
	/// <summary>
	/// Replacement data handed to DeleteAndCreatePVP and consumed after the PVP delete animations
	/// finish.
	/// </summary>
	private List<DefGem.SimpleGemData> pvpNewGemDataList = new List<DefGem.SimpleGemData>();
	
	/// <summary>
	/// Gem currently showing the swap hint. While it is non-null, IsCanTipSwap returns false.
	/// </summary>
	private FightGemObj swapTipObj = null;
	private FightGemCasting gemCasting = null;
	
	public FightGem()
	{
		Init();
	}
	
	private void Init()
	{
		// The casting helper lives as long as this object and is released in Destroy.
		gemCasting = new FightGemCasting();
	}
	
	/// <summary>
	/// Releases the casting helper, then clears the hint, then destroys every gem. Afterwards
	/// gemCasting is null, so the casting paths in DeleteAndCreate and CheckDelOne cannot run again
	/// on this instance.
	/// </summary>
	public void Destroy()
	{
		gemCasting.Destroy();
		gemCasting = null;
		
		EndSwapGemTip();
		ClearAll();
	}
	
	public void Run(float _time)
	{
		
	}
	
	/// <summary>
	/// Returns true for exactly the five listed type codes. GemCasting uses this split to decide
	/// whether the no-magic-buff count may hold back a cast.
	/// </summary>
	public bool IsTypeGem(int _gemType)
	{
		if( _gemType == 1 || 
			_gemType == 3 ||
			_gemType == 0 ||
			_gemType == 2 ||
			_gemType == 9 )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns true for exactly the two listed type codes and false for everything else.
	/// </summary>
	public bool IsTypeKnife(int _gemType)
	{
		if( _gemType == 5 ||
			_gemType == 4 )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Checks only one axis. With _isCol true, a column difference of 1 is enough and rows are
	/// ignored, so (col 2,row 0) and (col 3,row 5) count as adjacent. The caller must make sure the
	/// other coordinate matches.
	/// </summary>
	public bool IsAdjacent(DefGem.SimpleGemData _gem0,DefGem.SimpleGemData _gem1,bool _isCol)
	{
		if( _isCol && Mathf.Abs(_gem0.col - _gem1.col) == 1 )
		{
			return true;
		}
		if( !_isCol && Mathf.Abs(_gem0.row - _gem1.row) == 1 )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Each gem's own Destroy runs before its GameObject is destroyed. newGemList is left
	/// untouched.
	/// </summary>
	public void ClearAll()
	{
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i] != null )
				{
					gemList[i].Destroy();
					GameObject.Destroy(gemList[i].gameObject);
				}
			}
			gemList.Clear();
		}
	}
	
	/// <summary>
	/// Null gems are ignored, here and in AddGem.
	/// </summary>
	public void AddNewGem(FightGemObj _gem)
	{
		if( _gem != null && newGemList != null)
		{
			newGemList.Add(_gem);
		}
	}
	
	public void AddGem(FightGemObj _gem)
	{
		if( _gem != null && gemList != null)
		{
			gemList.Add(_gem);
		}
	}
	
	/// <summary>
	/// Keeps the add list for GemDeleteAniFinishPVP, then marks only gems that are in NORMAL state
	/// and not yet marked. No casting happens and neither counter is reset here, so deleteGemCount
	/// keeps accumulating from earlier calls.
	/// </summary>
	public void DeleteAndCreatePVP(List<DefGem.SimpleGemData> _deleteDataList, List<DefGem.SimpleGemData> _addDataList)
	{
		pvpNewGemDataList = _addDataList;
		for( int i = 0 ; i < _deleteDataList.Count ; i++ )
		{
			FightGemObj gem = GetGem(_deleteDataList[i].col,_deleteDataList[i].row);
			if( gem != null && !gem.isDelete && gem.state == (int)DefGem.GEM_STATE.NORMAL )
			{
				gem.isDelete = true;
			}
		}
		DeleteGem();
	}
	
	/// <summary>
	/// Plays the delete animation only. It neither marks the gems nor counts them, so no refill
	/// follows from it.
	/// </summary>
	public void DeleteAnimation(List<DefGem.SimpleGemData> _deleteDataList)
	{
		for( int i = 0 ; i < _deleteDataList.Count ; i++ )
		{
			FightGemObj gem = GetGem(_deleteDataList[i].col,_deleteDataList[i].row);
			if( gem != null )
			{
				gem.DeleteAnimation();
			}
		}
	}

	
	/// <summary>
	/// Deletion entry point for a round. It resets the counters, builds the delete list, casts
	/// effects when _isRoundData is true, and marks and notifies gems. It then drains the
	/// single-delete queue and starts animations. If no animation was started, no finish callback
	/// will ever arrive, so the round-over check is called directly instead.
	/// </summary>
	public void DeleteAndCreate(List<DefGem.SimpleGemData> _dataList = null, bool _isRoundData = true)
	{
		// Both counters restart, so the finish callbacks of this call are compared only against
		// the animations started by this call.
		deleteGemCount = 0;
		deleteAniFinishCount = 0;
		
		// Clearing the cast record lets each position be cast once again during this call.
		castingGemList.Clear();
		delOneGemList.Clear();

		if( Main.scene.fight != null )
		{
			List<DefFight.GemDeleteData> data = Main.scene.fight.deleteNew.GetDeleteData();
			List<DefGem.SimpleGemData> dataTemp = new List<DefGem.SimpleGemData>();
			
			// An explicit list replaces the computed delete data. For example, two entries become
			// two GemDeleteData items, each with count 1 and par 100.
			if( _dataList != null )
			{
				data = new List<DefFight.GemDeleteData>();
				dataTemp = _dataList;
				for( int i = 0 ; i < dataTemp.Count ; i++ )
				{
					DefFight.GemDeleteData deleteData = new DefFight.GemDeleteData();
					deleteData.count = 1;
					deleteData.gemData = dataTemp[i];
					deleteData.par = 100;
					data.Add(deleteData);
				}
				
			}
			else
			{
				// Without an explicit list, the positions are taken from the delete data computed
				// by deleteNew.
				for( int i = 0 ; i < data.Count ; i++ )
				{
					dataTemp.Add(data[i].gemData);
				}
			}
			
			
			// Casting runs before any gem is marked, and GemCasting reads the state stored in each
			// data entry, not the live gem.
			if( data != null && _isRoundData )
			{
				GemCasting(data);
			}
			
			if( dataTemp != null )
			{
				for( int i = 0 ; i < dataTemp.Count ; i++ )
				{
					FightGemObj gem = GetGem(dataTemp[i].col,dataTemp[i].row);
					// Gems already marked are skipped, so a position listed twice is counted and
					// notified only once.
					if( gem != null && !gem.isDelete )
					{
						// Only NORMAL gems are actually removed. Gems in any other state get
						// CheckStateWhenDel and stay on the board.
						if( gem.state == (int)DefGem.GEM_STATE.NORMAL )
						{
							gem.isDelete = true;
							Main.scene.fight.data.AddGemDelCount(gem.type);
							// The 3x3 neighbourhood includes the deleted gem itself, since its own
							// distance is 0, so it also receives CheckStateWhenDelNear.
							List<FightGemObj> nearList = GetGemListNear(gem.col,gem.row);
							for( int t = 0 ; t < nearList.Count ; t++ )
							{
								nearList[t].CheckStateWhenDelNear(gem.type);
							}
						}
						else
						{
							gem.CheckStateWhenDel();
						}
					}
				}
				// The queue is drained before DeleteGem, so cells marked there get their
				// animations counted in the same pass.
				CheckDelOne();
				DeleteGem(_isRoundData);
				if( deleteGemCount == 0 )
				{
					Main.scene.fight.controller.CheckRoundOver();
				}
			}
			
		}
	}
	
	/// <summary>
	/// Runs until the queue is empty and re-reads Count on every pass, so entries added while it
	/// runs are handled in the same call. Unlike GemCasting, it casts regardless of state or type
	/// and is guarded only by IsCasted.
	/// </summary>
	private void CheckDelOne()
	{
		while( true )
		{
			if( delOneGemList.Count == 0 )
			{
				return;
			}
			
			DefFight.GemDeleteData data = delOneGemList[0];
			if( !IsCasted(data.gemData) )
			{
				gemCasting.Casting(data);
			}
			
			FightGemObj gem = GetGem(data.gemData.col,data.gemData.row);
			if( gem != null && !gem.isDelete )
			{
				if( gem.state == (int)DefGem.GEM_STATE.NORMAL )
				{
					gem.isDelete = true;
					Main.scene.fight.data.AddGemDelCount(gem.type);
					List<FightGemObj> nearList = GetGemListNear(gem.col,gem.row);
					for( int t = 0 ; t < nearList.Count ; t++ )
					{
						nearList[t].CheckStateWhenDelNear(gem.type);
					}
				}
				else
				{
					gem.CheckStateWhenDel();
				}
			}
			
			// The front entry is removed only after it has been processed, so the loop always
			// works on index 0.
			delOneGemList.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// Queues a one-gem deletion for the next CheckDelOne. par keeps its default value.
	/// </summary>
	public void AddDelOne(DefGem.SimpleGemData _data)
	{
		DefFight.GemDeleteData deleteData = new DefFight.GemDeleteData();
		deleteData.count = 1;
		deleteData.gemData = _data;
		delOneGemList.Add(deleteData);
	}
	
	/// <summary>
	/// Every delete animation reports here. Only the call that makes the finish count equal
	/// deleteGemCount runs the refill; with 3 animations, the first two calls just count to 1 and
	/// 2. The refill must come after all animations, because it destroys the marked GameObjects.
	/// </summary>
	public void GemDeleteAniFinish()
	{
		if( Main.scene.fight != null )
		{
			deleteAniFinishCount++;
			if( deleteAniFinishCount == deleteGemCount )
			{
				newGemList.Clear();
				var newY = Main.scene.fight.create.GetNewYList();
				// Walks backwards so that RemoveAt does not skip the element that slides into the
				// freed index.
				for( int i = gemList.Count - 1 ; i >= 0 ; i-- )
				{
					if( gemList[i].isDelete )
					{
						int col = gemList[i].col;
						int row = gemList[i].row;
						GameObject.Destroy(gemList[i].gameObject);
						gemList.RemoveAt(i);
						// Each deleted gem gets a replacement in its own column, so each column
						// receives as many new gems as it lost.
						DefGem.GemCastingData data = Main.scene.fight.controller.CreateGemCastingData();
						// The value CreateNewGem returns is stored back into the column's entry,
						// so the next gem created in that column starts from the updated value.
						newY[col] = Main.scene.fight.create.CreateNewGem(data.type,col,newY[col],data.ID);
						// Runs after the removal, so the deleted gem is not counted among the
						// column's remaining gems.
						ResetItemRow(col,row);
					}
				}
				
				
				var fightControll = Main.scene.fight.controller.GetController();
				
				Main.scene.fight.model.Trigger (DefEvent.E_TYPE.START_REPLACE, fightControll);
							
				if( newGemList != null && gemList != null )
				{
					Main.scene.fight.model.Trigger (DefEvent.E_TYPE.DEL_CREATED_GEM, fightControll);
					// CheckNewGem may take gems out of newGemList and put replacements straight
					// into gemList, so it must run before the merge.
					CheckNewGem();
					gemList.AddRange(newGemList);
					// Every gem, old or new, gets a move target, so shifted rows and spawned gems
					// both animate to their cells.
					for( int i = 0 ; i < gemList.Count ; i++ )
					{
						if( gemList[i] != null )
						{
							Main.scene.fight.create.SetGemMoveTarget(gemList[i]);
						}
					}
				}
				
				Main.scene.fight.controller.DeleteAndCreateFinish();
			}
		}
	}
	
	/// <summary>
	/// PVP refill. All marked gems are removed first, then replacements are built from the stored
	/// pvpNewGemDataList with explicit row and state, passing -1 in place of an ID. Completion is
	/// reported to pvpController instead of controller.
	/// </summary>
	public void GemDeleteAniFinishPVP()
	{
		if( Main.scene.fight != null )
		{
			deleteAniFinishCount++;
			if( deleteAniFinishCount == deleteGemCount )
			{
				newGemList.Clear();
				for( int i = gemList.Count - 1 ; i >= 0 ; i-- )
				{
					if( gemList[i].isDelete )
					{
						int col = gemList[i].col;
						int row = gemList[i].row;
						GameObject.Destroy(gemList[i].gameObject);
						gemList.RemoveAt(i);
						ResetItemRow(col,row);
					}
				}
				
				if( pvpNewGemDataList != null && gemList != null )
				{
					var newY = Main.scene.fight.create.GetNewYList();
					for( int i = 0 ; i < pvpNewGemDataList.Count ; i++ )
					{
						// As in the normal refill, the returned value replaces the column's entry,
						// which stacks several gems created in the same column.
						newY[pvpNewGemDataList[i].col] = Main.scene.fight.create.CreateNewGemPVP(
							pvpNewGemDataList[i].type,
							pvpNewGemDataList[i].col,
							pvpNewGemDataList[i].row,
							newY[pvpNewGemDataList[i].col],
							-1,
							pvpNewGemDataList[i].state
							);
					}
					gemList.AddRange(newGemList);
					for( int i = 0 ; i < gemList.Count ; i++ )
					{
						if( gemList[i] != null )
						{
							Main.scene.fight.create.SetGemMoveTarget(gemList[i]);
						}
					}
				}
				
				Main.scene.fight.pvpController.CheckDelAndCreateFinish();
			}
		}
	}
	
	/// <summary>
	/// Re-rolls the freshly spawned gems. newGemList is sorted by column ascending, then row
	/// descending, and walked from the end. For example, (0,5),(0,4),(1,3) are visited as
	/// (1,3),(0,4),(0,5). Every visited entry is destroyed, removed from newGemList and replaced by
	/// a new gem added directly to gemList at the same column, row and y.
	/// </summary>
	private void CheckNewGem()
	{
		Debug.Log("Start CheckNewGem !!!");
		DefGem.GemGroupData typeGroup = Main.scene.fight.data.GetGemGroupData();
		newGemList.Sort(delegate (FightGemObj _gem0, FightGemObj _gem1) {
				if (_gem0.col != _gem1.col)
				{
					return ((int)_gem0.col).CompareTo((int)_gem1.col);
				}
				else
				{
					return (((int)_gem1.row).CompareTo((int)_gem0.row));
			    }
				});
		for( int i = newGemList.Count - 1 ; i >= 0 ; i-- )
		{

			// If the create object supplies an ID, that configured gem replaces the spawned one
			// outright and no match checks are made.
			int createID = Main.scene.fight.create.GetCreateID();
			if (createID != -1)
			{
				DefGem.GemCastingData newData = Main.config.gem.GetGemCastingData(createID);
				DefGem.SimpleGemData thisData = newGemList[i].GetSimpleData();
				if (newGemList[i].gameObject != null)
				{
					GameObject.Destroy(newGemList[i].gameObject);
				}
				newGemList.RemoveAt(i);

				FightGemObj newGem = Main.scene.fight.create.CreateNewGem(newData.type,thisData.col,thisData.row,thisData.pos.y, newData.ID);
				gemList.Add(newGem);
			}
			else
			{
				List<int> canDeleteTypeList = new List<int>();
				DefGem.SimpleGemData thisData = newGemList[i].GetSimpleData();
				// Candidate types are tried by overwriting thisData.type on the copy, so the
				// spawned gem itself is not changed while testing.
				for( int n = 0 ; n < typeGroup.gemList.Count ; n++ )
				{
					// Only group entries with a drop percent of exactly 0 and a non-zero drop
					// value are tested.
					if (typeGroup.dropPercentList[n] == 0f && typeGroup.dropList[n] != 0f)
					{
						DefGem.GemCastingData data = Main.config.gem.GetGemCastingData(typeGroup.gemList[n]);
						thisData.type = data.type;
						int delCount = Main.scene.fight.deleteNew.CheckIsCanDeleteByCol(thisData);
						// A type qualifies as soon as any of the six checks, in column, in row, or
						// after a left, right, down or up change, reports 4 or more. The later
						// checks run only when the earlier ones fail.
						if( delCount >= 4 )
						{
							canDeleteTypeList.Add(thisData.type);
						}
						else
						{
							delCount = Main.scene.fight.deleteNew.CheckIsCanDeleteByRow(thisData);
							if( delCount >= 4 )
							{
								canDeleteTypeList.Add(thisData.type);
							}
							else
							{
								delCount = Main.scene.fight.deleteNew.CheckIsCanDeleteLeftChange(thisData);
								if( delCount >= 4 )
								{
									canDeleteTypeList.Add(thisData.type);
								}
								else
								{
									delCount = Main.scene.fight.deleteNew.CheckIsCanDeleteRightChange(thisData);
									if( delCount >= 4 )
									{
										canDeleteTypeList.Add(thisData.type);
									}
									else
									{
										delCount = Main.scene.fight.deleteNew.CheckIsCanDeleteDownChange(thisData);
										if( delCount >= 4 )
										{
											canDeleteTypeList.Add(thisData.type);
										}
										else
										{
											delCount = Main.scene.fight.deleteNew.CheckIsCanDeleteUpChange(thisData);
											if( delCount >= 4 )
											{
												canDeleteTypeList.Add(thisData.type);
											}
										}
									}
								}
							}
						}
					}
				}
				
				if( canDeleteTypeList.Count > 0 )
				{
					// One of the qualifying types is picked through CalculationCreatePercent, and
					// fresh casting data is made for it.
					DefGem.GemCastingData data = Main.scene.fight.controller.CreateGemCastingData(Main.scene.fight.create.CalculationCreatePercent(canDeleteTypeList));

					DefGem.SimpleGemData newData = newGemList[i].GetSimpleData();
					if (newGemList[i].gameObject != null)
					{
						GameObject.Destroy(newGemList[i].gameObject);
					}
					newGemList.RemoveAt(i);

					FightGemObj newGem = Main.scene.fight.create.CreateNewGem(data.type,newData.col,newData.row,newData.pos.y, data.ID);
					gemList.Add(newGem);
				}
				else
				{
					// No candidate qualified. newData is read fresh, so the gem is recreated with
					// its original type and ID.
					DefGem.SimpleGemData newData = newGemList[i].GetSimpleData();
					if (newGemList[i].gameObject != null)
					{
						GameObject.Destroy(newGemList[i].gameObject);
					}
					newGemList.RemoveAt(i);

					FightGemObj newGem = Main.scene.fight.create.CreateNewGem(newData.type,newData.col,newData.row,newData.pos.y, newData.ID);
					gemList.Add(newGem);
				}
			}
		}
	}

	
	/// <summary>
	/// Starts animations for gems that are marked but not yet started. isStartDelete keeps repeated
	/// calls from counting a gem twice, which keeps deleteGemCount equal to the number of finish
	/// callbacks. Energy effects fly only for round data, and they fly toward PLAYER whenever
	/// either controller is PLAYER.
	/// </summary>
	private void DeleteGem(bool _isRoundData = true)
	{
		if( gemList != null && Main.scene.fight != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i] != null )
				{
					if( gemList[i].isDelete && !gemList[i].isStartDelete )
					{
						deleteGemCount++;
						gemList[i].isStartDelete = true;
						gemList[i].CreateDeleteAni();
						Main.scene.fight.effect.AddGemDeleteEffect(gemList[i].type,gemList[i].transform.localPosition);
						

						if( _isRoundData )
						{
							if( Main.scene.fight.controller.GetController() == DefFight.Controller.PLAYER )
							{
								Main.scene.fight.effect.AddGemEnergyFlyEffect(gemList[i].type,DefFight.Controller.PLAYER,gemList[i].transform.position);
							}
							else if( Main.scene.fight.pvpController.GetController() == DefFight.Controller.PLAYER )
							{
								Main.scene.fight.effect.AddGemEnergyFlyEffect(gemList[i].type,DefFight.Controller.PLAYER,gemList[i].transform.position);
							}
						}
						
						DefFight.Controller controller = DefFight.Controller.NULL;
						if( Main.scene.fight.IsPVP() )
						{
							controller = Main.scene.fight.pvpController.GetController();
						}
						else
						{
							controller = Main.scene.fight.controller.GetController();
						}
						
						if( gemList[i].type == (int)DefGem.GEM_TYPE.SWORD ||
							gemList[i].type == (int)DefGem.GEM_TYPE.S_SOAD )
						{
							if( controller == DefFight.Controller.NPC )
							{
								continue;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Shifts the column down after the cell at _row has been emptied. Gems with a non-zero
	/// downType that are not new stay fixed, and their rows are collected first. Every other gem
	/// above _row drops one row, and if it lands on a fixed row it keeps dropping. Example: deleted
	/// row 2, fixed gem at row 3, a gem at row 4 moves to 3, hits the fixed row and ends at 2.
	/// </summary>
	private void ResetItemRow(int _col,int _row)
	{
		List<int> rowList = new List<int>();
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i] != null && gemList[i].col == _col && gemList[i].downType != 0 && !gemList[i].isNewGem )
				{
					rowList.Add(gemList[i].row);
				}
			}
		}
		if( newGemList != null )
		{
			for( int i = 0 ; i < newGemList.Count ; i++ )
			{
				if( newGemList[i] != null && newGemList[i].col == _col && newGemList[i].downType != 0 && !newGemList[i].isNewGem)
				{
					rowList.Add(newGemList[i].row);
				}
			}
		}
		
		
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i] != null && gemList[i].col == _col )
				{
					if(gemList[i].downType != 0 && !gemList[i].isNewGem )
					{
						continue;
					}
					if( gemList[i].row > _row )
					{
						gemList[i].row--;
					}
					for( int n = 0 ; n < rowList.Count ; n++ )
					{
						if( gemList[i].row == rowList[n] )
						{
							gemList[i].row --;
							// Setting n to -1 restarts the scan, because after dropping a row the
							// gem may now sit on a fixed row it already passed over.
							n = -1;
						}
					}
				}
			}
		}
		
		if( newGemList != null )
		{
			for( int i = 0 ; i < newGemList.Count ; i++ )
			{
				if( newGemList[i] != null && newGemList[i].col == _col )
				{
					if(newGemList[i].downType != 0 && !newGemList[i].isNewGem)
					{
						continue;
					}
					if( newGemList[i].row > _row )
					{
						newGemList[i].row--;
					}
					for( int n = 0 ; n < rowList.Count ; n++ )
					{
						if( newGemList[i].row == rowList[n] )
						{
							newGemList[i].row --;
							n = -1;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The no-magic-buff count is read once for the current controller. Entries not in NORMAL state
	/// are skipped. Types accepted by IsTypeGem are cast only when the count is 0 or below, and all
	/// other types are always cast.
	/// </summary>
	private void GemCasting(List<DefFight.GemDeleteData> _delData)
	{
		int count = Main.scene.fight.data.GetNoMagicBuffCount(Main.scene.fight.controller.GetController());
		for(int i = 0 ; i < _delData.Count ; i++ )
		{
			DefFight.GemDeleteData gemPar = _delData[i];
			if( gemPar.gemData.state == (int)DefGem.GEM_STATE.NORMAL )
			{
				// IsCasted records the position even when the count then holds the cast back, so
				// CheckDelOne will not cast that cell later in the same call.
				if( !IsCasted(_delData[i].gemData) )
				{
					if( IsTypeGem(_delData[i].gemData.type) )
					{
						if(count <= 0 )
						{
							gemCasting.Casting(_delData[i]);
						}
					}
					else
					{
						gemCasting.Casting(_delData[i]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Has a side effect: if the position is not yet recorded, it is added before false is
	/// returned. A second query for the same position therefore returns true.
	/// </summary>
	private bool IsCasted(DefGem.SimpleGemData _gem)
	{
		if( castingGemList != null )
		{
			for( int i = 0 ; i < castingGemList.Count ; i++ )
			{
				if( castingGemList[i].col == _gem.col )
				{
					if( castingGemList[i].row == _gem.row )
					{
						return true;
					}
				}
			}
			castingGemList.Add(_gem);
		}
		
		return false;
	}
	
	/// <summary>
	/// Clears any earlier hint, then shows a new one only when the ai has both a target and a swap
	/// gem (type not -1). The hint is placed on the gem at the ai's tipGem position.
	/// </summary>
	public void SwapGemTip()
	{
		EndSwapGemTip();
		if( Main.scene.fight != null )
		{
			if( Main.scene.fight.ai.targetGem.type != -1 && Main.scene.fight.ai.swapGem.type != -1 )
			{
				FightGemObj gem = GetGem(Main.scene.fight.ai.tipGem.col,Main.scene.fight.ai.tipGem.row);
				if( gem != null )
				{
					gem.CreateSwapTipAni();
					swapTipObj = gem;
				}
			}
		}
	}
	public void EndSwapGemTip()
	{
		if( swapTipObj != null )
		{
			swapTipObj.DeleteSwapTipAni();
			swapTipObj = null;
		}
	}
	
	public bool IsCanTipSwap()
	{
		if( swapTipObj == null )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Replaces the first gem found at the position with a gem of _toType, using the normal casting
	/// ID for that type. The old delValue is carried over, and the new gem is created at the old y
	/// position.
	/// </summary>
	public void ChangeType(int _col,int _row,int _toType)
	{
		if( gemList != null && Main.scene.fight != null )
		{
			int newId = Main.scene.fight.data.GetGemCastingDataNormal(_toType).ID;
			List<DefGem.SimpleGemData> changeList = new List<DefGem.SimpleGemData>();
			// The break stops after one match, so only one gem is replaced even if two entries
			// share the cell.
			for( int i = gemList.Count - 1 ; i >= 0 ; i-- )
			{
				if( gemList[i].col == _col && gemList[i].row == _row )
				{
					DefGem.SimpleGemData data = new DefGem.SimpleGemData();
					data.delValue = gemList[i].delValue;
					data.col = gemList[i].col;
					data.row = gemList[i].row;
					data.pos = gemList[i].transform.localPosition;
					data.type = _toType;
					data.state = gemList[i].state;
					data.ID = newId;
					changeList.Add(data);

					GameObject.Destroy(gemList[i].gameObject);
					gemList.RemoveAt(i);
					break;
				}
			}
			for( int i = 0 ; i < changeList.Count ; i++ )
			{
				FightGemObj newGem = Main.scene.fight.create.CreateNewGem(changeList[i].type,changeList[i].col,changeList[i].row,changeList[i].pos.y, changeList[i].ID);
				newGem.delValue = changeList[i].delValue;
				if( newGem != null )
				{
					gemList.Add(newGem);
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces every gem of _fromType. The backward loop keeps removals from skipping entries.
	/// Replacements are created only after the scan, so gems already converted are never
	/// re-examined.
	/// </summary>
	public void ChangeType(int _fromType,int _toType)
	{
		if( gemList != null && Main.scene.fight != null )
		{
			int newId = Main.scene.fight.data.GetGemCastingDataNormal(_toType).ID;
			List<DefGem.SimpleGemData> changeList = new List<DefGem.SimpleGemData>();
			for( int i = gemList.Count - 1 ; i >= 0 ; i-- )
			{
				if( gemList[i].type == _fromType )
				{
					DefGem.SimpleGemData data = new DefGem.SimpleGemData();
					data.delValue = gemList[i].delValue;
					data.col = gemList[i].col;
					data.row = gemList[i].row;
					data.pos = gemList[i].transform.localPosition;
					data.type = _toType;
					data.state = gemList[i].state;
					data.ID = newId;
					changeList.Add(data);

					GameObject.Destroy(gemList[i].gameObject);
					
					gemList.RemoveAt(i);
				}
			}
			for( int i = 0 ; i < changeList.Count ; i++ )
			{
				FightGemObj newGem = Main.scene.fight.create.CreateNewGem(changeList[i].type,changeList[i].col,changeList[i].row,changeList[i].pos.y, changeList[i].ID);
				newGem.delValue = changeList[i].delValue;
				if( newGem != null )
				{
					gemList.Add(newGem);
				}
			}
		}
	}
	
	/// <summary>
	/// For each entry, removes at most one gem whose type, column and row all match. A replacement
	/// is created for every entry even when no gem matched, placed at the entry's own y position.
	/// </summary>
	public void ChangeType(List<DefGem.SimpleGemData> _changeList,int _toType)
	{
		if( gemList != null && _changeList != null && Main.scene.fight != null )
		{
			int newId = Main.scene.fight.data.GetGemCastingDataNormal(_toType).ID;
			for( int i = 0 ; i < _changeList.Count ; i++ )
			{
				for( int n = 0 ; n < gemList.Count ; n++ )
				{
					if( gemList[n].type == _changeList[i].type )
					{
						if( gemList[n].col == _changeList[i].col )
						{
							if( gemList[n].row == _changeList[i].row )
							{
								GameObject.Destroy(gemList[n].gameObject);
								gemList.RemoveAt(n);
								break;
							}
						}
					}
				}
			}
			for( int i = 0 ; i < _changeList.Count ; i++ )
			{
				FightGemObj newGem = Main.scene.fight.create.CreateNewGem(_toType,_changeList[i].col,_changeList[i].row,_changeList[i].pos.y, newId);
				newGem.delValue = _changeList[i].delValue;
				if( newGem != null )
				{
					gemList.Add(newGem);
				}
			}
		}
	}
	
	/// <summary>
	/// Swaps gems for ones in _state. Each replacement's type and ID come from the config lookup of
	/// the entry's original type combined with _state.
	/// </summary>
	public void ChangeState(List<DefGem.SimpleGemData> _changeList,int _state)
	{
		if( gemList != null && _changeList != null && Main.scene.fight != null )
		{
			for( int i = 0 ; i < _changeList.Count ; i++ )
			{
				for( int n = 0 ; n < gemList.Count ; n++ )
				{
					if( gemList[n].type == _changeList[i].type )
					{
						if( gemList[n].col == _changeList[i].col )
						{
							if( gemList[n].row == _changeList[i].row )
							{
								GameObject.Destroy(gemList[n].gameObject);
								gemList.RemoveAt(n);
								break;
							}
						}
					}
				}
			}
			for( int i = 0 ; i < _changeList.Count ; i++ )
			{
				DefGem.GemCastingData data = Main.config.gem.GetGemCastingData(_changeList[i].type,_state);
				int newType = data.type;
				int newId = data.ID;
				FightGemObj newGem = Main.scene.fight.create.CreateNewGem(newType,_changeList[i].col,_changeList[i].row,_changeList[i].pos.y, newId);
				if( newGem != null )
				{
					gemList.Add(newGem);
				}
			}
		}
	}

    /// <summary>
    /// Like the two-argument version, but each replacement's type is drawn at random from _type.
    /// _type must hold at least one entry; an empty list makes _type[0] throw.
    /// </summary>
    public void ChangeState(List<DefGem.SimpleGemData> _changeList, int _state, List<int> _type)
    {
        if (gemList != null && _changeList != null && Main.scene.fight != null)
        {
            for (int i = 0; i < _changeList.Count; i++)
            {
                for (int n = 0; n < gemList.Count; n++)
                {
                    if (gemList[n].type == _changeList[i].type)
                    {
                        if (gemList[n].col == _changeList[i].col)
                        {
                            if (gemList[n].row == _changeList[i].row)
                            {
                                GameObject.Destroy(gemList[n].gameObject);
                                gemList.RemoveAt(n);
                                break;
                            }
                        }
                    }
                }
            }
            for (int i = 0; i < _changeList.Count; i++)
            {
                int type = 0;
                if (_type.Count > 1)
                {
                    // The integer Random.Range excludes its upper bound, so every index from 0 to
                    // Count-1 can be drawn.
                    int r = Random.Range(0, _type.Count);
                    type = _type[r];
                }
                else
                {
                    type = _type[0];
                }
                DefGem.GemCastingData data = Main.config.gem.GetGemCastingData(type, _state);
                int newId = data.ID;
                FightGemObj newGem = Main.scene.fight.create.
                    CreateNewGem(type, _changeList[i].col, _changeList[i].row, _changeList[i].pos.y, newId);
                if (newGem != null)
                {
                    gemList.Add(newGem);
                }
            }
        }
    }

	/// <summary>
	/// Returns the field itself, not a copy, so changes made by callers change the board.
	/// </summary>
	public List<FightGemObj> GetGemList()
	{
		return gemList;
	}
	
	public List<FightGemObj> GetNewGemList()
	{
		return newGemList;
	}
	
	public int GetGemCount()
	{
		if( gemList != null )
		{
			return gemList.Count;
		}
		return 0;
	}
	
	public int GetGemCount(int _gemType)
	{
		int count = 0;
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i] != null && gemList[i].type == _gemType )
				{
					count++;
				}
			}
		}
		return count;
	}
	
	public int GetNewGemCount(int _gemType)
	{
		int count = 0;
		if( newGemList != null )
		{
			for( int i = 0 ; i < newGemList.Count ; i++ )
			{
				if( newGemList[i] != null && newGemList[i].type == _gemType )
				{
					count++;
				}
			}
		}
		return count;
	}
	
	public FightGemObj GetGem(int _col , int _row)
	{
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i] != null && gemList[i].col == _col && gemList[i].row == _row )
				{
					return gemList[i];
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// When no gem sits at the position, it returns a fresh data object with type -1, which callers
	/// can test for.
	/// </summary>
	public DefGem.SimpleGemData GetGemDate(int _col , int _row)
	{
		DefGem.SimpleGemData ret = new DefGem.SimpleGemData();
		ret.type = -1;
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i] != null && gemList[i].col == _col && gemList[i].row == _row )
				{
					return gemList[i].GetSimpleData();
				}
			}
		}
		return ret;
	}
	public List<DefGem.SimpleGemData> GetGemDateList()
	{
		List<DefGem.SimpleGemData> ret = new List<DefGem.SimpleGemData>();
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i] != null )
				{
					ret.Add(gemList[i].GetSimpleData());
				}
			}
		}
		return ret;
	}
	
	public List<FightGemObj> GetGemListCol(int _col)
	{
		List<FightGemObj> ret = new List<FightGemObj>();
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i].col == _col )
				{
					ret.Add(gemList[i]);
				}
			}
		}
		return ret;
	}
	
	public List<FightGemObj> GetGemListRow(int _row)
	{
		List<FightGemObj> ret = new List<FightGemObj>();
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i].row == _row )
				{
					ret.Add(gemList[i]);
				}
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Matches the whole 3x3 block, diagonals and the centre gem included. Near the board edge it
	/// simply returns fewer gems.
	/// </summary>
	public List<FightGemObj> GetGemListNear(int _col,int _row)
	{
		List<FightGemObj> ret = new List<FightGemObj>();
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( Mathf.Abs(gemList[i].row - _row) <= 1 && Mathf.Abs(gemList[i].col - _col) <= 1 )
				{
					ret.Add(gemList[i]);
				}
			}
		}
		return ret;
	}
	
	public List<FightGemObj> GetGemListType(int _gemType)
	{
		List<FightGemObj> ret = new List<FightGemObj>();
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i].type == _gemType )
				{
					ret.Add(gemList[i]);
				}
			}
		}
		return ret;
	}

	public List<DefGem.SimpleGemData> GetGemListDataCol(int _col)
	{
		List<DefGem.SimpleGemData> ret = new List<DefGem.SimpleGemData>();
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i].col == _col )
				{
					ret.Add(gemList[i].GetSimpleData());
				}
			}
		}
		return ret;
	}
	
	public List<DefGem.SimpleGemData> GetGemListDataRow(int _row)
	{
		List<DefGem.SimpleGemData> ret = new List<DefGem.SimpleGemData>();
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i].row == _row )
				{
					ret.Add(gemList[i].GetSimpleData());
				}
			}
		}
		return ret;
	}
	
	public List<DefGem.SimpleGemData> GetGemListDataNear(int _col, int _row)
	{
		List<DefGem.SimpleGemData> ret = new List<DefGem.SimpleGemData>();
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( Mathf.Abs(gemList[i].row - _row) <= 1 && Mathf.Abs(gemList[i].col - _col) <= 1 )
				{
					ret.Add(gemList[i].GetSimpleData());
				}
			}
		}
		return ret;
	}
	
	public List<DefGem.SimpleGemData> GetGemListDataType(int _gemType)
	{
		List<DefGem.SimpleGemData> ret = new List<DefGem.SimpleGemData>();
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i].type == _gemType )
				{
					ret.Add(gemList[i].GetSimpleData());
				}
			}
		}
		return ret;
	}
	
	public List<DefGem.SimpleGemData> GetGemListDataState(int _gemState)
	{
		List<DefGem.SimpleGemData> ret = new List<DefGem.SimpleGemData>();
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i].state == _gemState )
				{
					ret.Add(gemList[i].GetSimpleData());
				}
			}
		}
		return ret;
	}
	
	public int GetGemNumByStateAndType(int _gemState,int _gemType)
	{
		int ret = 0;
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i].type == _gemType && gemList[i].state == _gemState )
				{
					ret++;
				}
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Counts gems of _type up to two cells away in four directions. Index 0 holds col-1 and col-2,
	/// index 1 col+1 and col+2, index 2 row-1 and row-2, index 3 row+1 and row+2. Each counter is 0
	/// to 2, and a run does not have to be contiguous: a match at col-2 counts even if col-1
	/// differs. Example: matches at col-1 and col-2 only give {2,0,0,0}.
	/// </summary>
	public List<int> GetGemCountLeftRightDown(int _col,int _row,int _type)
	{
		
		List<int>  countList = new List<int>(){0,0,0,0};
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				if( gemList[i] != null && gemList[i].row == _row && gemList[i].col == _col - 1 && gemList[i].type == _type)
				{
					countList[0]++;
				}
				else if( gemList[i] != null && gemList[i].row == _row && gemList[i].col == _col - 2 && gemList[i].type == _type)
				{
					countList[0]++;
				}
				else if( gemList[i] != null && gemList[i].row == _row && gemList[i].col == _col + 1 && gemList[i].type == _type)
				{
					countList[1]++;
				}
				else if( gemList[i] != null && gemList[i].row == _row && gemList[i].col == _col + 2 && gemList[i].type == _type)
				{
					countList[1]++;
				}
				else if( gemList[i] != null && gemList[i].row == _row - 1 && gemList[i].col == _col && gemList[i].type == _type)
				{
					countList[2]++;
				}
				else if( gemList[i] != null && gemList[i].row == _row - 2 && gemList[i].col == _col && gemList[i].type == _type)
				{
					countList[2]++;
				}
				else if( gemList[i] != null && gemList[i].row == _row + 1 && gemList[i].col == _col && gemList[i].type == _type)
				{
					countList[3]++;
				}
				else if( gemList[i] != null && gemList[i].row == _row + 2 && gemList[i].col == _col && gemList[i].type == _type)
				{
					countList[3]++;
				}
			}
		}
		return countList;
	}
	
	/// <summary>
	/// Forwards the round check to every gem; this method and the two after it contain no logic of
	/// their own.
	/// </summary>
	public void CheckStateWhenRound()
	{
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				gemList[i].CheckStateWhenRound();
			}
		}
	}
	
	public void ResetStateWhenDelNear()
	{
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				gemList[i].ResetStateWhenDelNear();
			}
		}
	}
	
	
	public void CheckGemState()
	{
		if( gemList != null )
		{
			for( int i = 0 ; i < gemList.Count ; i++ )
			{
				gemList[i].CheckState();
			}
		}
	}
	
	/// <summary>
	/// Gems in KEY_SPELT state with delType OUT_PAR alternate their isSpread flag on each call. A
	/// source with the flag clear only sets it. A source with the flag set converts one random
	/// NORMAL orthogonal neighbour and clears its flag, so a source spreads every second call.
	/// gemCount is read up front, and the list is not changed inside the loop.
	/// </summary>
	public void SpreadGem()
	{
		int gemCount = gemList.Count;
		FightGemObj gem;
		List<Vector2> spreadGem = new List<Vector2>();
		for(int i = 0;i<gemCount;i++)
		{
			gem = gemList[i];
			// ignore the gem already in spreadGem
			if(spreadGem.Contains(new Vector2(gem.col,gem.row)))
				continue;
			//basestone gem
			if(gem.state.Equals((int)DefGem.GEM_STATE.KEY_SPELT) && gem.delType.Equals((int)DefGem.DEL.OUT_PAR))
			{
				if(gem.isSpread)
				{
					// (-1,-1) is the value returned when no NORMAL neighbour exists. In that case
					// nothing spreads, but the flag is still cleared.
					Vector2 vec = _getRandomSpreadNeibor(gem.col,gem.row);
					if(!vec.Equals(Vector2.one * -1))
					{
						// The converted cell is recorded so it is skipped for the rest of this
						// call. Since its isSpread is already true, it can spread on the next
						// call.
						spreadGem.Add(vec);
						FightGemObj newgem = GetGem( (int)vec.x,(int)vec.y );
						newgem.state = (int)DefGem.GEM_STATE.KEY_SPELT;
						newgem.delType = (int)DefGem.DEL.OUT_PAR;
						newgem.isSpread = true;
						// The converted gem takes delValue, ID and round delete types from config
						// for its own type in the new state. It also receives a copy of the source
						// gem's state icon, parented to it.
						DefGem.GemCastingData data =  Main.config.gem.GetGemCastingData( newgem.type, newgem.state );
						newgem.delValue = data.delValue;		
						newgem.ID = data.ID;
						newgem.roundDelTypeList = data.roundDelTypeList;
						GameObject stateIcon = Main.monoTool.InstantiateObj(gem.stateIcon);
						stateIcon.transform.parent = newgem.transform;
						stateIcon.transform.localPosition = Vector3.zero;
						stateIcon.transform.localScale = Vector3.one;
						newgem.stateIcon = stateIcon;
					}
					gemList[i].isSpread = false;
				}
				else
				{
					gemList[i].isSpread = true;
				}
			}
		}
	}

	/// <summary>
	/// Collects the left, right, row-1 and row+1 neighbours that are in NORMAL state and picks one
	/// uniformly at random. It returns (-1,-1) when there are none.
	/// </summary>
	private Vector2 _getRandomSpreadNeibor(int col,int row)
	{
		List<FightGemObj> list = new List<FightGemObj>();
		Vector2 ret = Vector2.one * -1;
		//左边
		FightGemObj spreadGemInGem = GetGem(col - 1, row); ;
		if(spreadGemInGem != null && spreadGemInGem.state.Equals((int)DefGem.GEM_STATE.NORMAL))
		{
			list.Add(spreadGemInGem);
		}
		// 右边
		spreadGemInGem = GetGem(col + 1, row);
		if(spreadGemInGem != null && spreadGemInGem.state.Equals((int)DefGem.GEM_STATE.NORMAL))
		{
			list.Add(spreadGemInGem);
		}
		// 下边
		spreadGemInGem = GetGem(col, row - 1);
		if(spreadGemInGem != null && spreadGemInGem.state.Equals((int)DefGem.GEM_STATE.NORMAL))
		{
			list.Add(spreadGemInGem);
		}
		//上边
		spreadGemInGem = GetGem(col, row + 1);
		if(spreadGemInGem != null && spreadGemInGem.state.Equals((int)DefGem.GEM_STATE.NORMAL))
		{
			list.Add(spreadGemInGem);
		}
		if(list.Count > 0)
		{
			int randomIndex = Random.Range(0,list.Count);
			spreadGemInGem = list[randomIndex];
			ret = new Vector2(spreadGemInGem.col,spreadGemInGem.row);
		}
		return ret;
	}
}
