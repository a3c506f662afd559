/*
 * Finds runs of three or more adjacent matching gems on a board whose rows and columns run from 0
 * to 7, using the board data and the adjacency and type tests from Main.scene.fight.gem.
 * CheckIsCanDelete collects each column and each row and passes it to CheckRowAndCol.
 * CheckRowAndCol adds the matched gems to delDataList, adds one count entry per run to
 * countDataList and raises delMaxCount. CheckIsCanDelete then tells Main.scene.fight.controller
 * whether anything matched. IsHaveDelete runs the same scan over one caller-supplied line but
 * stops at the first run, reports only its type and changes no stored result. Type 8 can extend or
 * bridge runs of ordinary gem types, and knife types match each other.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightDelete{

	/// <summary>
	/// Gems matched by the last CheckIsCanDelete. A gem in both a row run and a column run is added
	/// once for each, so it can appear twice.
	/// </summary>
	private List<DefGem.SimpleGemData> delDataList = new List<DefGem.SimpleGemData>();
	/// <summary>
	/// Length of the longest recorded run. CheckIsCanDelete never resets it, so it keeps the
	/// maximum across calls until ClearDeleteMaxCount.
	/// </summary>
	private int delMaxCount;
	/// <summary>
	/// One entry per recorded run, holding the run's recorded type and its length.
	/// </summary>
	private List<DefFight.DeleteCountData> countDataList = new List<DefFight.DeleteCountData>();

	public FightDelete(){
		Init();
	}

	private void Init(){
	
	}

	public void Destroy(){
	
	}

	/// <summary>
	/// These getters return the lists themselves, so the next CheckIsCanDelete clears what a caller
	/// is holding.
	/// </summary>
	public List<DefGem.SimpleGemData> GetDeleteDataList(){
		return delDataList;
	}
	public List<DefFight.DeleteCountData> GetDeleteCountList(){
		return countDataList;
	}
	public int GetDeleteMaxCount(){
		return delMaxCount;
	}
	/// <summary>
	/// Resets the maximum and the per-run counts but leaves delDataList as it is.
	/// </summary>
	public void ClearDeleteMaxCount(){
		delMaxCount = 0;
		countDataList.Clear ();
	}

	/// <summary>
	/// Sorts the caller's list in place, by col when _isCol is true and by row otherwise. It then
	/// walks the list, keeping the current run in recordList, its last gem in tempGemData and its
	/// type in tempRecordType. It returns at the first run of at least three with isHaveDelete true
	/// and that run's type. Otherwise, including for a null or empty list, isHaveDelete is false
	/// and deleteGemType is -1.
	/// </summary>
	public DefFight.HaveDeleteData IsHaveDelete(List<DefGem.SimpleGemData> _gemDataList, bool _isCol){
		DefFight.HaveDeleteData tempDateta = new DefFight.HaveDeleteData ();
		tempDateta.isHaveDelete = false;
		tempDateta.deleteGemType = -1;

		if (_gemDataList != null && _gemDataList.Count > 0){
			if(_isCol){
				_gemDataList.Sort(delegate(DefGem.SimpleGemData _item0, DefGem.SimpleGemData _item1){
					return _item0.col.CompareTo(_item1.col);}
				);
			}else{
				_gemDataList.Sort(delegate(DefGem.SimpleGemData _item0, DefGem.SimpleGemData _item1){
					return _item0.row.CompareTo(_item1.row);}
				);
			}


			DefGem.SimpleGemData tempGemData = new DefGem.SimpleGemData();
			tempGemData.type = -1;

			int tempRecordType = -1;
			// Index of a type-8 gem that joined an ordinary gem run, or -1. When that run breaks,
			// the scan rewinds to this gem so it can also start the next run.
			int tempStartIndex = -1;
			List<DefGem.SimpleGemData> recordList = new List<DefGem.SimpleGemData>();

			for (int i=0; i<_gemDataList.Count; i++){
				if (i == 0){
					tempGemData = _gemDataList[i];
					tempRecordType = tempGemData.type;
					recordList.Add(_gemDataList[i]);
				}else{
					// A run whose current type is 8 takes more adjacent type-8 gems. It also takes
					// any adjacent gem that passes IsTypeGem, and that gem's type becomes the run
					// type.
					if(tempRecordType == 8){
						if(Main.scene.fight.gem.IsAdjacent(_gemDataList[i], tempGemData, _isCol)){
							if(_gemDataList[i].type == 8){
								tempRecordType = _gemDataList[i].type;
								tempGemData = _gemDataList[i];
								recordList.Add(_gemDataList[i]);
								// A run that reaches the end of the line has no later break to
								// trigger the length check, so it is checked here.
								if (i == _gemDataList.Count - 1 && recordList.Count >= 3){
									tempDateta = CheckHaveDeleteData(recordList, tempRecordType);
									recordList.Clear();
									return tempDateta;
								}
								continue;
							}
						}

						if(Main.scene.fight.gem.IsAdjacent(_gemDataList[i], tempGemData, _isCol)){
							if(Main.scene.fight.gem.IsTypeGem(_gemDataList[i].type)){
								tempRecordType = _gemDataList[i].type;
								tempGemData = _gemDataList[i];
								recordList.Add(_gemDataList[i]);
								if (i == _gemDataList.Count - 1 && recordList.Count >= 3){
									tempDateta = CheckHaveDeleteData(recordList, tempRecordType);
									recordList.Clear();
									return tempDateta;
								}
								continue;
							}
						}
						
						// The run ends here. It counts only with three or more gems, and the first
						// run that counts is the result.
						if (recordList.Count >= 3){
							tempDateta = CheckHaveDeleteData(recordList, tempRecordType);
							return tempDateta;
						}
						
						recordList.Clear();
						
						// A run that was too short is dropped, and the current gem starts a new
						// run.
						tempGemData = _gemDataList[i];
						tempRecordType = _gemDataList[i].type;
						recordList.Add(_gemDataList[i]);
						
						if (tempStartIndex != -1){
							i = tempStartIndex;
						}
						tempStartIndex = -1;
					}else if(Main.scene.fight.gem.IsTypeKnife(tempRecordType)){
						if(Main.scene.fight.gem.IsAdjacent(_gemDataList[i], tempGemData, _isCol)){
							if(Main.scene.fight.gem.IsTypeKnife(_gemDataList[i].type)){
								tempGemData = _gemDataList[i];
								recordList.Add(_gemDataList[i]);
								if (i == _gemDataList.Count - 1 && recordList.Count >= 3){
									tempDateta = CheckHaveDeleteData(recordList, tempRecordType);
									recordList.Clear();
									return tempDateta;
								}
								continue;
							}
						}
						
						if (recordList.Count >= 3){
							tempDateta = CheckHaveDeleteData(recordList, tempRecordType);
							return tempDateta;
						}
						
						recordList.Clear();
						
						tempGemData = _gemDataList[i];
						tempRecordType = _gemDataList[i].type;
						recordList.Add(_gemDataList[i]);
						
						if (tempStartIndex != -1){
							i = tempStartIndex;
						}
						tempStartIndex = -1;
					}else{
						if(Main.scene.fight.gem.IsAdjacent(_gemDataList[i], tempGemData, _isCol)){
							// An adjacent type-8 gem joins a run whose type passes IsTypeGem
							// without changing the run type.
							if(_gemDataList[i].type == 8 && Main.scene.fight.gem.IsTypeGem(tempRecordType)){
								tempGemData = _gemDataList[i];
								recordList.Add(_gemDataList[i]);
								tempStartIndex = i;
								if (i == _gemDataList.Count - 1 && recordList.Count >= 3){
									tempDateta = CheckHaveDeleteData(recordList, tempRecordType);
									recordList.Clear();
									return tempDateta;
								}
								continue;
							}
						}
						
						if(Main.scene.fight.gem.IsAdjacent(_gemDataList[i], tempGemData, _isCol)){
							// Any other gem joins only when its type equals the run type exactly.
							if(_gemDataList[i].type == tempRecordType){
								tempGemData = _gemDataList[i];
								recordList.Add(_gemDataList[i]);
								if (i == _gemDataList.Count - 1 && recordList.Count >= 3){
									tempDateta = CheckHaveDeleteData(recordList, tempRecordType);
									recordList.Clear();
									return tempDateta;
								}
								continue;
							}
						}
						
						if (recordList.Count >= 3){
							tempDateta = CheckHaveDeleteData(recordList, tempRecordType);
							return tempDateta;
						}
						
						recordList.Clear();
						
						tempGemData = _gemDataList[i];
						tempRecordType = tempGemData.type;
						recordList.Add(_gemDataList[i]);
						
						// Restarts at the type-8 gem. After the loop's i++ the scan resumes just
						// after it, with that gem as a run of one. For A 8 B B, where A and B pass
						// IsTypeGem, the run A 8 breaks at the first B with only two gems. The
						// scan restarts at the 8, both B gems join, and 8 B B is returned as type
						// B.
						if (tempStartIndex != -1){
							i = tempStartIndex;
							tempGemData = _gemDataList[i];
							tempRecordType = tempGemData.type;
							recordList.Clear();
							recordList.Add(_gemDataList[i]);
						}
						tempStartIndex = -1;
					}
				}
			}

		}
		return tempDateta;
	}

	/// <summary>
	/// Builds the positive result. Callers in this class always pass a non-null list.
	/// </summary>
	private DefFight.HaveDeleteData CheckHaveDeleteData(List<DefGem.SimpleGemData> _list, int _deleteType){
		DefFight.HaveDeleteData tempData = new DefFight.HaveDeleteData ();
		if (_list != null){
			tempData.isHaveDelete = true;
			tempData.deleteGemType = _deleteType;
		}
		return(tempData);
	}


	/// <summary>
	/// Clears the previous gems and counts, then scans columns 0 to 7 and rows 0 to 7. A gem with
	/// any other row or col is never examined. Nothing is reported when Main.scene.fight is null.
	/// </summary>
	public void CheckIsCanDelete(){
		delDataList.Clear ();
		countDataList.Clear ();
		if (Main.scene.fight != null){
			List<DefGem.SimpleGemData> tempDataList = Main.scene.fight.gem.GetGemDateList();
			if (tempDataList != null){
				// One buffer is reused for every column and row. CheckRowAndCol sorts it in place
				// and does not keep it.
				List<DefGem.SimpleGemData> tempColList = new List<DefGem.SimpleGemData>();
				//check col
				for (int i=0; i<8; i++){
					tempColList.Clear();
					for (int j=0; j<tempDataList.Count; j++){
						// Each list holds one column, and passing false makes CheckRowAndCol sort
						// it by row.
						if (tempDataList[j].col == i){
							tempColList.Add(tempDataList[j]);
						}
					}

					CheckRowAndCol(tempColList, false);
				}
				//check row
				for (int i=0; i<8; i++){
					tempColList.Clear();
					for (int j=0; j<tempDataList.Count; j++){
						// Each list holds one row, and passing true makes CheckRowAndCol sort it
						// by col.
						if (tempDataList[j].row == i){
							tempColList.Add(tempDataList[j]);
						}
					}
					
					CheckRowAndCol(tempColList, true);
				}
			}

			bool tempIsDelete = false;
			if (delDataList.Count > 0){
				tempIsDelete = true;
			}
			// Runs whenever the fight exists. It receives false when the board list is null,
			// because nothing was added.
			Main.scene.fight.controller.CheckDeleteFinish(tempIsDelete);

		}
	}

	/// <summary>
	/// Uses the same run scan as IsHaveDelete but does not stop at the first match. Every run of
	/// three or more is recorded: its gems go to delDataList, and its length goes to delMaxCount,
	/// to a count entry under the run type and to CheckBuff.
	/// </summary>
	private void CheckRowAndCol(List<DefGem.SimpleGemData> _gemDataList, bool _isCol){

		if (_gemDataList != null && _gemDataList.Count > 0){
			if(_isCol){
				_gemDataList.Sort(delegate(DefGem.SimpleGemData _gem0, DefGem.SimpleGemData _gem1){
					return _gem0.col.CompareTo(_gem1.col);}
				);
			}else{
				_gemDataList.Sort(delegate(DefGem.SimpleGemData _gem0, DefGem.SimpleGemData _gem1){
					return _gem0.row.CompareTo(_gem1.row);}
				);
			}

			DefGem.SimpleGemData tempGemData = new DefGem.SimpleGemData();
			tempGemData.type = -1;

			int tempRecordType = -1;
			int tempStartIndex = -1;
			List<DefGem.SimpleGemData> recordList = new List<DefGem.SimpleGemData>();

			for (int i=0; i<_gemDataList.Count; i++){
				if (i == 0){
					tempGemData = _gemDataList[i];
					tempRecordType = tempGemData.type;
					recordList.Add(_gemDataList[i]);
				}else{
					if(tempRecordType == 8){
						if(Main.scene.fight.gem.IsAdjacent(_gemDataList[i], tempGemData, _isCol)){
							if(_gemDataList[i].type == 8){
								tempRecordType = _gemDataList[i].type;
								tempGemData = _gemDataList[i];
								recordList.Add(_gemDataList[i]);
								if (i == _gemDataList.Count - 1 && recordList.Count >= 3){
									delDataList.AddRange(recordList);
									SaveDelMaxCount(recordList.Count);
									SaveDelCount(tempRecordType, recordList.Count);
									CheckBuff(recordList.Count);
									recordList.Clear();
								}
								continue;
							}
						}

						if(Main.scene.fight.gem.IsAdjacent(_gemDataList[i], tempGemData, _isCol)){
							if(Main.scene.fight.gem.IsTypeGem(_gemDataList[i].type)){
								tempRecordType = _gemDataList[i].type;
								tempGemData = _gemDataList[i];
								recordList.Add(_gemDataList[i]);
								if (i == _gemDataList.Count - 1 && recordList.Count >= 3){
									delDataList.AddRange(recordList);
									SaveDelMaxCount(recordList.Count);
									SaveDelCount(tempRecordType, recordList.Count);
									CheckBuff(recordList.Count);
									recordList.Clear();
								}
								continue;
							}
						}
						
						// A recorded run does not end the scan, and the next run starts at the
						// current gem.
						if (recordList.Count >= 3){
							delDataList.AddRange(recordList);
							SaveDelMaxCount(recordList.Count);
							SaveDelCount(tempRecordType, recordList.Count);
							CheckBuff(recordList.Count);
						}
						
						recordList.Clear();

						tempGemData = _gemDataList[i];
						tempRecordType = _gemDataList[i].type;
						recordList.Add(_gemDataList[i]);
						
						if (tempStartIndex != -1){
							i = tempStartIndex;
						}
						tempStartIndex = -1;
					}else if(Main.scene.fight.gem.IsTypeKnife(tempRecordType)){
						if(Main.scene.fight.gem.IsAdjacent(_gemDataList[i], tempGemData, _isCol)){
							if(Main.scene.fight.gem.IsTypeKnife(_gemDataList[i].type)){
								tempGemData = _gemDataList[i];
								recordList.Add(_gemDataList[i]);
								if (i == _gemDataList.Count - 1 && recordList.Count >= 3){
									delDataList.AddRange(recordList);
									SaveDelMaxCount(recordList.Count);
									SaveDelCount(tempRecordType, recordList.Count);
									CheckBuff(recordList.Count);
									recordList.Clear();
								}
								continue;
							}
						}
						
						if (recordList.Count >= 3){
							delDataList.AddRange(recordList);
							SaveDelMaxCount(recordList.Count);
							SaveDelCount(tempRecordType, recordList.Count);
							CheckBuff(recordList.Count);
						}
						
						recordList.Clear();
						
						tempGemData = _gemDataList[i];
						tempRecordType = _gemDataList[i].type;
						recordList.Add(_gemDataList[i]);
						
						if (tempStartIndex != -1){
							i = tempStartIndex;
						}
						tempStartIndex = -1;
					}else{
						if(Main.scene.fight.gem.IsAdjacent(_gemDataList[i], tempGemData, _isCol)){
							if(_gemDataList[i].type == 8 && Main.scene.fight.gem.IsTypeGem(tempRecordType)){
								tempGemData = _gemDataList[i];
								recordList.Add(_gemDataList[i]);
								tempStartIndex = i;
								if (i == _gemDataList.Count - 1 && recordList.Count >= 3){
									delDataList.AddRange(recordList);
									SaveDelMaxCount(recordList.Count);
									SaveDelCount(tempRecordType, recordList.Count);
									CheckBuff(recordList.Count);
									recordList.Clear();
								}
								continue;
							}
						}

						if(Main.scene.fight.gem.IsAdjacent(_gemDataList[i], tempGemData, _isCol)){
							if(_gemDataList[i].type == tempRecordType){
								tempGemData = _gemDataList[i];
								recordList.Add(_gemDataList[i]);
								if (i == _gemDataList.Count - 1 && recordList.Count >= 3){
									delDataList.AddRange(recordList);
									SaveDelMaxCount(recordList.Count);
									SaveDelCount(tempRecordType, recordList.Count);
									CheckBuff(recordList.Count);
									recordList.Clear();
								}
								continue;
							}
						}
						
						if (recordList.Count >= 3){
							delDataList.AddRange(recordList);
							SaveDelMaxCount(recordList.Count);
							SaveDelCount(tempRecordType, recordList.Count);
							CheckBuff(recordList.Count);
						}
						
						recordList.Clear();
						
						tempGemData = _gemDataList[i];
						tempRecordType = tempGemData.type;
						recordList.Add(_gemDataList[i]);
						
						// Unlike IsHaveDelete, this rewinds only when the type-8 gem was the last
						// gem added to the broken run. For A A 8 B B, A A 8 is recorded at the
						// first B. The scan then restarts at the 8, and 8 B B is recorded as type
						// B, so the type-8 gem is added to delDataList twice. In A A 8 A B B the 8
						// is not the last gem added, so there is no rewind.
						if (tempStartIndex == i - 1){
							i = tempStartIndex;
							tempGemData = _gemDataList[i];
							tempRecordType = tempGemData.type;
							recordList.Clear();
							recordList.Add(_gemDataList[i]);
						}
						tempStartIndex = -1;
					}
				}
			}

		}
	}

	/// <summary>
	/// Keeps the largest run length passed in so far.
	/// </summary>
	private void SaveDelMaxCount(int _count){
		if (_count > delMaxCount){
			delMaxCount = _count;
		}
	}

	/// <summary>
	/// Adds one entry per run, so two runs of the same type give two entries rather than one summed
	/// entry.
	/// </summary>
	private void SaveDelCount(int _type, int _count){
		if (countDataList != null){
			DefFight.DeleteCountData tempData = new DefFight.DeleteCountData();
			tempData.count = _count;
			tempData.deleteGemType = _type;
			countDataList.Add(tempData);
		}
	}

	
	private void CheckBuff(int _count){
		if (_count >= 4){
			DefFight.Controller tempController = Main.scene.fight.controller.GetController();
		}
	}
}
