/*
 * Finds runs of matching gems on a board whose columns and rows are numbered 0 to 7, and records
 * them as deletions. Every check first empties the two shared result lists, gathers one line of
 * gems and passes it to CheckRowAndCol, which sorts it, tries windows of five, four and three and
 * stores accepted runs through SaveDelGemData. CheckDelete scans the live board and reports to the
 * fight controller, while the CheckIsCanDelete...Change methods test a swap on copied gem data and
 * return the longest run. Callers read results through GetDeleteData and GetGroupDalData before
 * the next check clears them.
 */
using System.Collections.Generic;

public class FightDeleteNew
{
	/// <summary>
	/// Per-gem results of the latest check: one entry for each gem of each accepted run, all
	/// entries of a run sharing its count and par. Cleared at the start of every check, so results
	/// must be read before another check runs.
	/// </summary>
	private List<DefFight.GemDeleteData> gemDelDataList = new List<DefFight.GemDeleteData>();

	/// <summary>
	/// One entry per accepted run with its length and gem types; the public check methods derive
	/// their return value from the largest count held here.
	/// </summary>
	private List<DefFight.GemGroupDeleteData> groupDalDataList = new List<DefFight.GemGroupDeleteData>();

	/// <summary>
	/// Written only by SetDelMax and ClearDelMax and read by GetDelMax; none of the checks in this
	/// class touch it.
	/// </summary>
	private int delMaxCount;

	public FightDeleteNew()
	{
	}

	public void Destroy()
	{
	}

	/// <summary>
	/// Adds _gemData to the gems of its column and returns the longest accepted run there, or 0 if
	/// there is none. Runs of 3 are returned too, unlike in the swap checks, and no counters are
	/// incremented because _isAddDelCount is false. When _dataList is given it replaces the live
	/// board list.
	/// </summary>
	public int CheckIsCanDeleteByCol(DefGem.SimpleGemData _gemData, List<DefGem.SimpleGemData> _dataList = null)
	{
		gemDelDataList.Clear();
		groupDalDataList.Clear();
		List<DefGem.SimpleGemData> list;
		if (_dataList != null)
		{
			list = _dataList;
		}
		else
		{
			// Without a supplied list the check runs on the board's current gem data.
			list = Main.scene.fight.gem.GetGemDateList();
		}
		List<DefGem.SimpleGemData> checkList = new List<DefGem.SimpleGemData>();
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].col == _gemData.col)
				{
					checkList.Add(list[i]);
				}
			}
			// The tested gem is appended after filtering, so it takes part in the scan whether or
			// not the list already holds it.
			checkList.Add(_gemData);
			CheckRowAndCol(checkList, false, false);
		}
		// When list was null nothing was scanned, and the just-cleared group list makes the result
		// 0.
		if (groupDalDataList.Count > 0)
		{
			int maxGroupCount = 0;
			for (int j = 0; j < groupDalDataList.Count; j++)
			{
				if (maxGroupCount < groupDalDataList[j].count)
				{
					maxGroupCount = groupDalDataList[j].count;
				}
			}
			return maxGroupCount;
		}
		return 0;
	}

	/// <summary>
	/// Row counterpart of CheckIsCanDeleteByCol: it gathers _gemData's row, sorts it by column and
	/// returns the longest run, 3 included, or 0.
	/// </summary>
	public int CheckIsCanDeleteByRow(DefGem.SimpleGemData _gemData, List<DefGem.SimpleGemData> _dataList = null)
	{
		gemDelDataList.Clear();
		groupDalDataList.Clear();
		List<DefGem.SimpleGemData> list;
		if (_dataList != null)
		{
			list = _dataList;
		}
		else
		{
			list = Main.scene.fight.gem.GetGemDateList();
		}
		List<DefGem.SimpleGemData> checkList = new List<DefGem.SimpleGemData>();
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].row == _gemData.row)
				{
					checkList.Add(list[i]);
				}
			}
			checkList.Add(_gemData);
			CheckRowAndCol(checkList, true, false);
		}
		if (groupDalDataList.Count > 0)
		{
			int maxGroupCount = 0;
			for (int j = 0; j < groupDalDataList.Count; j++)
			{
				if (maxGroupCount < groupDalDataList[j].count)
				{
					maxGroupCount = groupDalDataList[j].count;
				}
			}
			return maxGroupCount;
		}
		return 0;
	}

	/// <summary>
	/// Tests swapping _gemData with the gem at col - 1 in three passes: the shared row, the
	/// neighbour's column and _gemData's own column. Each pass works on new gem objects whose types
	/// reflect the swap, and the first pass whose best run is longer than 3 returns that length. If
	/// no pass reaches 4, the result is 0.
	/// </summary>
	public int CheckIsCanDeleteLeftChange(DefGem.SimpleGemData _gemData, List<DefGem.SimpleGemData> _dataList = null)
	{
		// Column 0 has no left neighbour, so no swap is possible.
		if (_gemData.col == 0)
		{
			return 0;
		}
		gemDelDataList.Clear();
		groupDalDataList.Clear();
		List<DefGem.SimpleGemData> list;
		if (_dataList != null)
		{
			list = _dataList;
		}
		else
		{
			list = Main.scene.fight.gem.GetGemDateList();
		}
		List<DefGem.SimpleGemData> checkList = new List<DefGem.SimpleGemData>();
		// Stays -1 when no gem in the row sits at col - 1; that -1 then becomes the type placed at
		// _gemData's position in passes one and three.
		int neighbourType = -1;
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].row == _gemData.row)
				{
					// Fields are copied into a new object so the substituted type stays out of the
					// entries of list.
					DefGem.SimpleGemData simpleGemData = new DefGem.SimpleGemData();
					simpleGemData.col = list[i].col;
					simpleGemData.row = list[i].row;
					simpleGemData.type = list[i].type;
					if (simpleGemData.col == _gemData.col - 1)
					{
						neighbourType = simpleGemData.type;
						simpleGemData.type = _gemData.type;
					}
					checkList.Add(simpleGemData);
				}
			}
			// Completes the swap in the shared row: _gemData's position now carries the
			// neighbour's type.
			DefGem.SimpleGemData sharedLineSwappedGem = new DefGem.SimpleGemData();
			sharedLineSwappedGem.col = _gemData.col;
			sharedLineSwappedGem.row = _gemData.row;
			sharedLineSwappedGem.type = neighbourType;
			checkList.Add(sharedLineSwappedGem);
			CheckRowAndCol(checkList, true, false);
			// Only runs of 4 or 5 return early. A best run of 3 falls through to the next pass,
			// and if no later pass finds more the method returns 0.
			if (groupDalDataList.Count > 0)
			{
				int maxGroupCount = 0;
				for (int j = 0; j < groupDalDataList.Count; j++)
				{
					if (maxGroupCount < groupDalDataList[j].count)
					{
						maxGroupCount = groupDalDataList[j].count;
					}
				}
				if (maxGroupCount > 3)
				{
					return maxGroupCount;
				}
			}
			// Second pass: the neighbour's column, where the cell in the shared row takes
			// _gemData's type, scanned vertically.
			gemDelDataList.Clear();
			groupDalDataList.Clear();
			checkList.Clear();
			for (int k = 0; k < list.Count; k++)
			{
				if (list[k].col == _gemData.col - 1)
				{
					DefGem.SimpleGemData neighbourLineCell = new DefGem.SimpleGemData();
					neighbourLineCell.col = list[k].col;
					neighbourLineCell.row = list[k].row;
					neighbourLineCell.type = list[k].type;
					if (neighbourLineCell.row == _gemData.row)
					{
						neighbourLineCell.type = _gemData.type;
					}
					checkList.Add(neighbourLineCell);
				}
			}
			CheckRowAndCol(checkList, false, false);
			if (groupDalDataList.Count > 0)
			{
				int maxGroupCount = 0;
				for (int l = 0; l < groupDalDataList.Count; l++)
				{
					if (maxGroupCount < groupDalDataList[l].count)
					{
						maxGroupCount = groupDalDataList[l].count;
					}
				}
				if (maxGroupCount > 3)
				{
					return maxGroupCount;
				}
			}
			// Third pass: _gemData's own column without its own row, followed by its position
			// holding the neighbour's type.
			gemDelDataList.Clear();
			groupDalDataList.Clear();
			checkList.Clear();
			for (int m = 0; m < list.Count; m++)
			{
				if (list[m].col == _gemData.col && list[m].row != _gemData.row)
				{
					DefGem.SimpleGemData ownLineCell = new DefGem.SimpleGemData();
					ownLineCell.col = list[m].col;
					ownLineCell.row = list[m].row;
					ownLineCell.type = list[m].type;
					checkList.Add(ownLineCell);
				}
			}
			DefGem.SimpleGemData ownLineSwappedGem = new DefGem.SimpleGemData();
			ownLineSwappedGem.col = _gemData.col;
			ownLineSwappedGem.row = _gemData.row;
			ownLineSwappedGem.type = neighbourType;
			checkList.Add(ownLineSwappedGem);
			CheckRowAndCol(checkList, false, false);
			if (groupDalDataList.Count > 0)
			{
				int maxGroupCount = 0;
				for (int n = 0; n < groupDalDataList.Count; n++)
				{
					if (maxGroupCount < groupDalDataList[n].count)
					{
						maxGroupCount = groupDalDataList[n].count;
					}
				}
				if (maxGroupCount > 3)
				{
					return maxGroupCount;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Mirror of CheckIsCanDeleteLeftChange for the gem at col + 1, with the same three passes and
	/// the same rule that only runs of 4 or 5 are returned.
	/// </summary>
	public int CheckIsCanDeleteRightChange(DefGem.SimpleGemData _gemData, List<DefGem.SimpleGemData> _dataList = null)
	{
		// Column 7 has no right neighbour.
		if (_gemData.col == 7)
		{
			return 0;
		}
		gemDelDataList.Clear();
		groupDalDataList.Clear();
		List<DefGem.SimpleGemData> list;
		if (_dataList != null)
		{
			list = _dataList;
		}
		else
		{
			list = Main.scene.fight.gem.GetGemDateList();
		}
		List<DefGem.SimpleGemData> checkList = new List<DefGem.SimpleGemData>();
		int neighbourType = -1;
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].row == _gemData.row)
				{
					DefGem.SimpleGemData simpleGemData = new DefGem.SimpleGemData();
					simpleGemData.col = list[i].col;
					simpleGemData.row = list[i].row;
					simpleGemData.type = list[i].type;
					if (simpleGemData.col == _gemData.col + 1)
					{
						neighbourType = simpleGemData.type;
						simpleGemData.type = _gemData.type;
					}
					checkList.Add(simpleGemData);
				}
			}
			DefGem.SimpleGemData sharedLineSwappedGem = new DefGem.SimpleGemData();
			sharedLineSwappedGem.col = _gemData.col;
			sharedLineSwappedGem.row = _gemData.row;
			sharedLineSwappedGem.type = neighbourType;
			checkList.Add(sharedLineSwappedGem);
			CheckRowAndCol(checkList, true, false);
			if (groupDalDataList.Count > 0)
			{
				int maxGroupCount = 0;
				for (int j = 0; j < groupDalDataList.Count; j++)
				{
					if (maxGroupCount < groupDalDataList[j].count)
					{
						maxGroupCount = groupDalDataList[j].count;
					}
				}
				if (maxGroupCount > 3)
				{
					return maxGroupCount;
				}
			}
			gemDelDataList.Clear();
			groupDalDataList.Clear();
			checkList.Clear();
			// Second pass: column col + 1, where the cell in _gemData's row takes _gemData's type.
			for (int k = 0; k < list.Count; k++)
			{
				if (list[k].col == _gemData.col + 1)
				{
					DefGem.SimpleGemData neighbourLineCell = new DefGem.SimpleGemData();
					neighbourLineCell.col = list[k].col;
					neighbourLineCell.row = list[k].row;
					neighbourLineCell.type = list[k].type;
					if (neighbourLineCell.row == _gemData.row)
					{
						neighbourLineCell.type = _gemData.type;
					}
					checkList.Add(neighbourLineCell);
				}
			}
			CheckRowAndCol(checkList, false, false);
			if (groupDalDataList.Count > 0)
			{
				int maxGroupCount = 0;
				for (int l = 0; l < groupDalDataList.Count; l++)
				{
					if (maxGroupCount < groupDalDataList[l].count)
					{
						maxGroupCount = groupDalDataList[l].count;
					}
				}
				if (maxGroupCount > 3)
				{
					return maxGroupCount;
				}
			}
			gemDelDataList.Clear();
			groupDalDataList.Clear();
			checkList.Clear();
			// Third pass copies every gem of _gemData's column, its own row included, and then
			// appends its position with the neighbour's type.
			for (int m = 0; m < list.Count; m++)
			{
				if (list[m].col == _gemData.col)
				{
					DefGem.SimpleGemData ownLineCell = new DefGem.SimpleGemData();
					ownLineCell.col = list[m].col;
					ownLineCell.row = list[m].row;
					ownLineCell.type = list[m].type;
					checkList.Add(ownLineCell);
				}
			}
			DefGem.SimpleGemData ownLineSwappedGem = new DefGem.SimpleGemData();
			ownLineSwappedGem.col = _gemData.col;
			ownLineSwappedGem.row = _gemData.row;
			ownLineSwappedGem.type = neighbourType;
			checkList.Add(ownLineSwappedGem);
			CheckRowAndCol(checkList, false, false);
			if (groupDalDataList.Count > 0)
			{
				int maxGroupCount = 0;
				for (int n = 0; n < groupDalDataList.Count; n++)
				{
					if (maxGroupCount < groupDalDataList[n].count)
					{
						maxGroupCount = groupDalDataList[n].count;
					}
				}
				if (maxGroupCount > 3)
				{
					return maxGroupCount;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Tests swapping _gemData with the gem at row - 1. Because the two share a column, pass one
	/// scans that column vertically, pass two scans row row - 1 horizontally, and pass three scans
	/// _gemData's own row. Returns the first best run longer than 3, else 0.
	/// </summary>
	public int CheckIsCanDeleteDownChange(DefGem.SimpleGemData _gemData, List<DefGem.SimpleGemData> _dataList = null)
	{
		// Row 0 has no neighbour below it.
		if (_gemData.row == 0)
		{
			return 0;
		}
		gemDelDataList.Clear();
		groupDalDataList.Clear();
		List<DefGem.SimpleGemData> list;
		if (_dataList != null)
		{
			list = _dataList;
		}
		else
		{
			list = Main.scene.fight.gem.GetGemDateList();
		}
		List<DefGem.SimpleGemData> checkList = new List<DefGem.SimpleGemData>();
		int neighbourType = -1;
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].col == _gemData.col)
				{
					DefGem.SimpleGemData simpleGemData = new DefGem.SimpleGemData();
					simpleGemData.col = list[i].col;
					simpleGemData.row = list[i].row;
					simpleGemData.type = list[i].type;
					if (simpleGemData.row == _gemData.row - 1)
					{
						neighbourType = simpleGemData.type;
						simpleGemData.type = _gemData.type;
					}
					checkList.Add(simpleGemData);
				}
			}
			DefGem.SimpleGemData sharedLineSwappedGem = new DefGem.SimpleGemData();
			sharedLineSwappedGem.col = _gemData.col;
			sharedLineSwappedGem.row = _gemData.row;
			sharedLineSwappedGem.type = neighbourType;
			checkList.Add(sharedLineSwappedGem);
			CheckRowAndCol(checkList, false, false);
			if (groupDalDataList.Count > 0)
			{
				int maxGroupCount = 0;
				for (int j = 0; j < groupDalDataList.Count; j++)
				{
					if (maxGroupCount < groupDalDataList[j].count)
					{
						maxGroupCount = groupDalDataList[j].count;
					}
				}
				if (maxGroupCount > 3)
				{
					return maxGroupCount;
				}
			}
			gemDelDataList.Clear();
			groupDalDataList.Clear();
			checkList.Clear();
			// Second pass: row row - 1, where the cell in _gemData's column takes _gemData's type,
			// sorted by column.
			for (int k = 0; k < list.Count; k++)
			{
				if (list[k].row == _gemData.row - 1)
				{
					DefGem.SimpleGemData neighbourLineCell = new DefGem.SimpleGemData();
					neighbourLineCell.col = list[k].col;
					neighbourLineCell.row = list[k].row;
					neighbourLineCell.type = list[k].type;
					if (neighbourLineCell.col == _gemData.col)
					{
						neighbourLineCell.type = _gemData.type;
					}
					checkList.Add(neighbourLineCell);
				}
			}
			CheckRowAndCol(checkList, true, false);
			if (groupDalDataList.Count > 0)
			{
				int maxGroupCount = 0;
				for (int l = 0; l < groupDalDataList.Count; l++)
				{
					if (maxGroupCount < groupDalDataList[l].count)
					{
						maxGroupCount = groupDalDataList[l].count;
					}
				}
				if (maxGroupCount > 3)
				{
					return maxGroupCount;
				}
			}
			gemDelDataList.Clear();
			groupDalDataList.Clear();
			checkList.Clear();
			// Third pass copies the whole of _gemData's row and then appends its position with the
			// neighbour's type.
			for (int m = 0; m < list.Count; m++)
			{
				if (list[m].row == _gemData.row)
				{
					DefGem.SimpleGemData ownLineCell = new DefGem.SimpleGemData();
					ownLineCell.col = list[m].col;
					ownLineCell.row = list[m].row;
					ownLineCell.type = list[m].type;
					checkList.Add(ownLineCell);
				}
			}
			DefGem.SimpleGemData ownLineSwappedGem = new DefGem.SimpleGemData();
			ownLineSwappedGem.col = _gemData.col;
			ownLineSwappedGem.row = _gemData.row;
			ownLineSwappedGem.type = neighbourType;
			checkList.Add(ownLineSwappedGem);
			CheckRowAndCol(checkList, true, false);
			if (groupDalDataList.Count > 0)
			{
				int maxGroupCount = 0;
				for (int n = 0; n < groupDalDataList.Count; n++)
				{
					if (maxGroupCount < groupDalDataList[n].count)
					{
						maxGroupCount = groupDalDataList[n].count;
					}
				}
				if (maxGroupCount > 3)
				{
					return maxGroupCount;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Tests swapping with the gem at row + 1, using the same three passes as
	/// CheckIsCanDeleteDownChange: the shared column, row row + 1, then _gemData's own row.
	/// </summary>
	public int CheckIsCanDeleteUpChange(DefGem.SimpleGemData _gemData, List<DefGem.SimpleGemData> _dataList = null)
	{
		// Row 7 has no neighbour above it.
		if (_gemData.row == 7)
		{
			return 0;
		}
		gemDelDataList.Clear();
		groupDalDataList.Clear();
		List<DefGem.SimpleGemData> list;
		if (_dataList != null)
		{
			list = _dataList;
		}
		else
		{
			list = Main.scene.fight.gem.GetGemDateList();
		}
		List<DefGem.SimpleGemData> checkList = new List<DefGem.SimpleGemData>();
		int neighbourType = -1;
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].col == _gemData.col)
				{
					DefGem.SimpleGemData simpleGemData = new DefGem.SimpleGemData();
					simpleGemData.col = list[i].col;
					simpleGemData.row = list[i].row;
					simpleGemData.type = list[i].type;
					if (simpleGemData.row == _gemData.row + 1)
					{
						neighbourType = simpleGemData.type;
						simpleGemData.type = _gemData.type;
					}
					checkList.Add(simpleGemData);
				}
			}
			DefGem.SimpleGemData sharedLineSwappedGem = new DefGem.SimpleGemData();
			sharedLineSwappedGem.col = _gemData.col;
			sharedLineSwappedGem.row = _gemData.row;
			sharedLineSwappedGem.type = neighbourType;
			checkList.Add(sharedLineSwappedGem);
			CheckRowAndCol(checkList, false, false);
			if (groupDalDataList.Count > 0)
			{
				int maxGroupCount = 0;
				for (int j = 0; j < groupDalDataList.Count; j++)
				{
					if (maxGroupCount < groupDalDataList[j].count)
					{
						maxGroupCount = groupDalDataList[j].count;
					}
				}
				if (maxGroupCount > 3)
				{
					return maxGroupCount;
				}
			}
			gemDelDataList.Clear();
			groupDalDataList.Clear();
			checkList.Clear();
			for (int k = 0; k < list.Count; k++)
			{
				if (list[k].row == _gemData.row + 1)
				{
					DefGem.SimpleGemData neighbourLineCell = new DefGem.SimpleGemData();
					neighbourLineCell.col = list[k].col;
					neighbourLineCell.row = list[k].row;
					neighbourLineCell.type = list[k].type;
					if (neighbourLineCell.col == _gemData.col)
					{
						neighbourLineCell.type = _gemData.type;
					}
					checkList.Add(neighbourLineCell);
				}
			}
			CheckRowAndCol(checkList, true, false);
			if (groupDalDataList.Count > 0)
			{
				int maxGroupCount = 0;
				for (int l = 0; l < groupDalDataList.Count; l++)
				{
					if (maxGroupCount < groupDalDataList[l].count)
					{
						maxGroupCount = groupDalDataList[l].count;
					}
				}
				if (maxGroupCount > 3)
				{
					return maxGroupCount;
				}
			}
			gemDelDataList.Clear();
			groupDalDataList.Clear();
			checkList.Clear();
			for (int m = 0; m < list.Count; m++)
			{
				if (list[m].row == _gemData.row)
				{
					DefGem.SimpleGemData ownLineCell = new DefGem.SimpleGemData();
					ownLineCell.col = list[m].col;
					ownLineCell.row = list[m].row;
					ownLineCell.type = list[m].type;
					checkList.Add(ownLineCell);
				}
			}
			DefGem.SimpleGemData ownLineSwappedGem = new DefGem.SimpleGemData();
			ownLineSwappedGem.col = _gemData.col;
			ownLineSwappedGem.row = _gemData.row;
			ownLineSwappedGem.type = neighbourType;
			checkList.Add(ownLineSwappedGem);
			CheckRowAndCol(checkList, true, false);
			if (groupDalDataList.Count > 0)
			{
				int maxGroupCount = 0;
				for (int n = 0; n < groupDalDataList.Count; n++)
				{
					if (maxGroupCount < groupDalDataList[n].count)
					{
						maxGroupCount = groupDalDataList[n].count;
					}
				}
				if (maxGroupCount > 3)
				{
					return maxGroupCount;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Runs the full board check and passes its true/false result to the fight controller's
	/// CheckDeleteFinish.
	/// </summary>
	public void CheckIsCanDelete()
	{
		bool flag = CheckDelete();
		Main.scene.fight.controller.CheckDeleteFinish(flag);
	}

	/// <summary>
	/// Returns true if any run was accepted on the live board. Results from all lines accumulate in
	/// the shared lists because they are cleared only once, here at the top.
	/// </summary>
	private bool CheckDelete()
	{
		bool result = false;
		gemDelDataList.Clear();
		groupDalDataList.Clear();
		List<DefGem.SimpleGemData> gemDateList = Main.scene.fight.gem.GetGemDateList();
		List<DefGem.SimpleGemData> list = new List<DefGem.SimpleGemData>();
		if (gemDateList != null)
		{
			// Columns are scanned before rows. A gem in both a column run and a row run therefore
			// ends up with two entries in gemDelDataList.
			for (int i = 0; i < 8; i++)
			{
				list.Clear();
				for (int j = 0; j < gemDateList.Count; j++)
				{
					if (gemDateList[j].col == i)
					{
						list.Add(gemDateList[j]);
					}
				}
				// _isAddDelCount is true on this path, so accepted runs also increment the
				// five/four/three counters for the current controller.
				CheckRowAndCol(list, false, true);
			}
			for (int k = 0; k < 8; k++)
			{
				list.Clear();
				for (int l = 0; l < gemDateList.Count; l++)
				{
					if (gemDateList[l].row == k)
					{
						list.Add(gemDateList[l]);
					}
				}
				// In row mode the line is sorted by column, so runs are read left to right.
				CheckRowAndCol(list, true, true);
			}
			if (gemDelDataList.Count > 0)
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Scans one line for runs and records each accepted run through SaveDelGemData. A row is
	/// sorted by col and a column by row, and the sort is done in place, which reorders the
	/// caller's list. An empty or null list records nothing.
	/// </summary>
	private void CheckRowAndCol(List<DefGem.SimpleGemData> _gemDataList, bool _isRow, bool _isAddDelCount = true)
	{
		DefFight.Controller controller = Main.scene.fight.controller.GetController();
		if (_gemDataList != null && _gemDataList.Count > 0)
		{
			if (_isRow)
			{
				_gemDataList.Sort(delegate(DefGem.SimpleGemData _gem0, DefGem.SimpleGemData _gem1)
				{
					int col = _gem0.col;
					int col2 = _gem1.col;
					return col.CompareTo(col2);
				});
			}
			else
			{
				_gemDataList.Sort(delegate(DefGem.SimpleGemData _gem0, DefGem.SimpleGemData _gem1)
				{
					int row = _gem0.row;
					int row2 = _gem1.row;
					return row.CompareTo(row2);
				});
			}
			// The board's group destroy value is passed to the config check, which decides whether
			// a window's types form a deletable run.
			int destroy = Main.scene.fight.data.GetGemGroupData().destroy;
			// At each index the longest window wins: five, then four, then three. Windows are
			// consecutive entries of the sorted list; their coordinates are not compared.
			for (int i = 0; i < _gemDataList.Count; i++)
			{
				List<int> typeList = new List<int>();
				typeList = GetTypeList(_gemDataList, i, 5);
				if (typeList.Count == 5 && Main.config.gem.CheckDeleteData(destroy, typeList))
				{
					SaveDelGemData(_gemDataList, i, 5);
					// Adding len - 1 plus the loop's own increment resumes scanning just after the
					// run. With seven gems where a four-run is accepted at index 0, i becomes 3
					// and then 4, so the scan next tries entries 4 to 6.
					i += 4;
					if (_isAddDelCount)
					{
						Main.scene.fight.data.AddDelFiveCount(controller);
					}
				}
				else
				{
					typeList = GetTypeList(_gemDataList, i, 4);
					if (typeList.Count == 4 && Main.config.gem.CheckDeleteData(destroy, typeList))
					{
						SaveDelGemData(_gemDataList, i, 4);
						i += 3;
						if (_isAddDelCount)
						{
							Main.scene.fight.data.AddDelFourCount(controller);
						}
					}
					else
					{
						typeList = GetTypeList(_gemDataList, i, 3);
						if (typeList.Count == 3 && Main.config.gem.CheckDeleteData(destroy, typeList))
						{
							SaveDelGemData(_gemDataList, i, 3);
							i += 2;
							if (_isAddDelCount)
							{
								Main.scene.fight.data.AddDelThreeCount(controller);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the types of up to _len entries starting at _startIdx. The list comes back short
	/// when the window runs past the end, and empty when any entry has a non-zero delType. Callers
	/// reject both cases by requiring Count == _len.
	/// </summary>
	private List<int> GetTypeList(List<DefGem.SimpleGemData> _gemDataList, int _startIdx, int _len)
	{
		List<int> list = new List<int>();
		for (int i = 0; i < _len; i++)
		{
			if (_startIdx + i < _gemDataList.Count)
			{
				if (_gemDataList[_startIdx + i].delType == 0)
				{
					list.Add(_gemDataList[_startIdx + i].type);
				}
				else
				{
					list.Clear();
					return list;
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Builds one group record and one GemDeleteData per gem of the run. Every gem entry gets the
	/// run length and the same par.
	/// </summary>
	private void SaveDelGemData(List<DefGem.SimpleGemData> _gemDataList, int _startIdx, int _len)
	{
		DefFight.GemGroupDeleteData gemGroupDeleteData = new DefFight.GemGroupDeleteData();
		gemGroupDeleteData.count = _len;
		gemGroupDeleteData.gemTypeList = new List<int>();
		// Par starts at 100 and rises for each type-8 gem by its casting parameter for this run
		// length. For example, a four-run holding one type-8 gem whose fourPar is 20 gives every
		// entry par 120.
		int num = 100;
		for (int i = 0; i < _len; i++)
		{
			if (_startIdx + i < _gemDataList.Count)
			{
				DefGem.SimpleGemData simpleGemData = _gemDataList[_startIdx + i];
				if (simpleGemData.type == 8)
				{
					DefGem.GemCastingData gemCastingData = Main.scene.fight.data.GetGemCastingData(simpleGemData.type, simpleGemData.ID);
					if (_len == 5)
					{
						num += gemCastingData.fivePar;
					}
					else if (_len == 4)
					{
						num += gemCastingData.fourPar;
					}
					else if (_len == 3)
					{
						num += gemCastingData.threePar;
					}
					else if (_len == 1)
					{
						// Reached only if a caller passes _len 1; CheckRowAndCol only ever passes
						// 5, 4 or 3.
						num += gemCastingData.onePar;
					}
				}
			}
		}
		for (int j = 0; j < _len; j++)
		{
			if (_startIdx + j < _gemDataList.Count)
			{
				DefFight.GemDeleteData gemDeleteData = new DefFight.GemDeleteData();
				gemDeleteData.count = _len;
				gemDeleteData.par = num;
				// The entry refers to the scanned gem object itself; in the swap checks those are
				// the copies, not the board's entries.
				gemDeleteData.gemData = _gemDataList[_startIdx + j];
				gemDelDataList.Add(gemDeleteData);
				gemGroupDeleteData.gemTypeList.Add(_gemDataList[_startIdx + j].type);
			}
		}
		groupDalDataList.Add(gemGroupDeleteData);
	}

	/// <summary>
	/// Returns the live list rather than a snapshot, so its contents are replaced by the next
	/// check.
	/// </summary>
	public List<DefFight.GemDeleteData> GetDeleteData()
	{
		return gemDelDataList;
	}

	/// <summary>
	/// Returns the live group list; the ByCol, ByRow and swap checks compute their return values
	/// from this same list.
	/// </summary>
	public List<DefFight.GemGroupDeleteData> GetGroupDalData()
	{
		return groupDalDataList;
	}

	public int GetDelMax()
	{
		return delMaxCount;
	}

	public void ClearDelMax()
	{
		delMaxCount = 0;
	}

	/// <summary>
	/// Sets the stored maximum to 5, the longest run CheckRowAndCol tries.
	/// </summary>
	public void SetDelMax()
	{
		delMaxCount = 5;
	}
}
