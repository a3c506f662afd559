/*
 * Tracks the gem pieces on the PVE board in one list and answers position, type and state queries
 * by scanning it. DeleteGem marks the gems named by the fight's delete data and starts casting,
 * model and effect updates for each. Delete then destroys their objects and the fight controller
 * is told the step is done. DeleteFindPath and the queued type changes follow the same pattern:
 * act on the list, then notify the controller or clear the queue.
 */
using UnityEngine;
using System.Collections.Generic;
using DWORD = System.UInt32;

public class PVEGem
{
	public PVEGemReset reset = null;
	// Property declarations //
	private List<PVEGemItem> gemList = new List<PVEGemItem>();
	private PVEGemCasting casting = null;
	/// <summary>
	/// Type changes queued by AddChangeData; ChangeType with no arguments applies them in insertion
	/// order and then empties the list, so a later entry for the same cell overrides an earlier
	/// one.
	/// </summary>
	private List<PVEDef.GemSimpleData> changeDataList = new List<PVEDef.GemSimpleData>();
	// Property declarations //

	public PVEGem()
	{
		Init();
	}

	private void Init()
	{
		casting = new PVEGemCasting();
		reset = new PVEGemReset();
	}

	public void Destroy()
	{
		// Both helpers are created in Init from the constructor and stay set until Destroy nulls
		// them.
		casting.Destroy();
		casting = null;

		reset.Destroy();
		reset = null;
	}

	public void Run(float _time)
	{
	}

	public void InitGem()
	{
	}

	public void DeleteGem()
	{
		int _delCount = 0;
		// The delete list is fetched again on each pass, and the loop ends once a pass sees the
		// same count as the pass before. For example, if the first pass sees 3 entries and
		// handling them grows the list to 5, the second pass handles the 2 new gems (isCasting
		// skips the first 3), and a third pass sees 5 again and stops.
		while (true) {
			List<PVEDef.DeleteGemData> list = Main.scene.fightPVE.delete.GetDeleteDataList();
			if (_delCount == list.Count) {
				break;
			}
			_delCount = list.Count;
			if (list != null) {
				for (int i = 0; i < list.Count; ++i) {
					PVEGemItem target = GetGem(list[i].col, list[i].row);
					target.isEnabled = false;
					target.isDel = true;
					// isCasting makes each gem's casting, model update and effects happen once,
					// even though earlier entries are revisited on every pass.
					if (!target.isCasting) {
						target.isCasting = true;
						// Gems of type 8 are still marked deleted and get their effects, but are
						// not passed to casting.
						if (target.type != 8) {
							casting.Casting(list[i]);
						}

						Main.scene.fightPVE.playModel.GemDelete(target);

						Main.scene.fightPVE.effect.AddGemDeleteEffect(target.type, target.transform.localPosition);

						PVEDef.Controller c = Main.scene.fightPVE.player.GetCurrentPlayer();
						// The energy fly effect is added only while the current controller is the
						// player and that side is not in the no-magic state.
						if (c == PVEDef.Controller.PLAYER && !Main.scene.fightPVE.buff.IsStateNoMagic(c)) {
							Main.scene.fightPVE.effect.AddGemEnergyFlyEffect(target.type, PVEDef.Controller.PLAYER, target.transform.position);
						}
					}
				}
			}
		}
		Delete();

		Main.scene.fightPVE.controller.DeleteGemFinish();
	}

	private void Delete()
	{
		// Walking backwards keeps RemoveAt from shifting entries not yet visited; null entries are
		// dropped as well.
		for (int i = gemList.Count - 1; i >= 0; --i) {
			if (gemList[i] != null) {
				if (gemList[i].isDel) {
					if (gemList[i].gameObject != null) {
						GameObject.Destroy(gemList[i].gameObject);
					}
					gemList.RemoveAt(i);
				}
			}
			else {
				gemList.RemoveAt(i);
			}
		}
	}

	public void DeleteFindPath()
	{
		// Gems are ordered by ascending row, so lower rows get their IsFindPathSkip call first in
		// each pass.
		gemList.Sort((PVEGemItem _item0, PVEGemItem _item1) => {
			int row0 = _item0.row;
			int row1 = _item1.row;
			return row0.CompareTo(row1);
		});

		// Passes repeat until every gem's IsFindPathSkip returns false in the same pass; each pass
		// still visits every gem.
		while (true) {
			bool isSkip = false;
			for (int i = 0; i < gemList.Count; ++i) {
				bool target = gemList[i].IsFindPathSkip();
				if (target)
					isSkip = true;
			}
			if (!isSkip)
				break;
		}

		Main.scene.fightPVE.controller.DeleteFindPathFinish();
	}

	public void AddGem(PVEGemItem _gem)
	{
		gemList.Add(_gem);
	}

	public void DeleteAllGem()
	{
		for (int i = gemList.Count - 1; i >= 0; --i) {
			if (gemList[i] != null) {
				if (gemList[i].gameObject != null) {
					GameObject.Destroy(gemList[i].gameObject);
				}
			}
		}
		// The list is cleared after the scan, so it ends empty even where entries were null.
		gemList.Clear();
	}

	public void ChangeType()
	{
		for (int i = 0; i < changeDataList.Count; ++i) {
			ChangeType(changeDataList[i].col, changeDataList[i].row, changeDataList[i].type);
		}
		changeDataList.Clear();
	}

	public void ChangeType(int _col, int _row, int _type)
	{
		// Positions with no gem are ignored rather than treated as errors.
		PVEGemItem target = GetGem(_col, _row);
		if (target != null) {
			target.ChangeType(_type);
		}
	}

	public void AddChangeData(int _col, int _row, int _type)
	{
		PVEDef.GemSimpleData data = new PVEDef.GemSimpleData();
		data.col = _col;
		data.row = _row;
		data.type = _type;

		changeDataList.Add(data);
	}

	public void DeleteAnimation()
	{
		List<PVEDef.DeleteGemData> list = Main.scene.fightPVE.delete.GetDeleteDataList();
		for (int i = 0; i < list.Count; ++i) {
			PVEGemItem target = GetGem(list[i].col, list[i].row);
			target.DeleteAnimation();
		}
	}

	/// <summary>
	/// These color types must match GetColorGemTypeList: 0, 1, 2, 3 and 9.
	/// </summary>
	public bool IsColorGem(int _type)
	{
		if (_type == 0 ||
			_type == 1 ||
			_type == 2 ||
			_type == 3 ||
			_type == 9) {
			return true;
		}
		return false;
	}

	public List<int> GetColorGemTypeList()
	{
		List<int> list = new List<int>();
		list.Add(0);
		list.Add(1);
		list.Add(2);
		list.Add(3);
		list.Add(9);
		return list;
	}

	public int GetRandomColorGemType()
	{
		int result = -1;
		List<int> list = GetColorGemTypeList();
		// The integer overload of Random.Range excludes its upper bound, so with 5 entries the
		// index is 0 to 4, each equally likely.
		result = list[Random.Range(0, list.Count)];
		return result;
	}

	/// <summary>
	/// Only gems whose isEnabled equals the flag are counted, and gems marked for deletion have
	/// isEnabled false, so they drop out of the default count; GetGemAllCountByType ignores the
	/// flag.
	/// </summary>
	public int GetGemCountByType(int _type, bool _isEnabled = true)
	{
		int result = 0;
		for (int i = 0; i < gemList.Count; ++i) {
			if (gemList[i].isEnabled == _isEnabled && gemList[i].type == _type) {
				++result;
			}
		}
		return result;
	}

	public int GetGemAllCountByType(int _type)
	{
		int result = 0;
		for (int i = 0; i < gemList.Count; ++i) {
			if (gemList[i].type == _type) {
				++result;
			}
		}
		return result;
	}

	public int GetGemCountByState(int _state)
	{
		int result = 0;
		for (int i = 0; i < gemList.Count; ++i) {
			if (gemList[i].state == _state) {
				++result;
			}
		}
		return result;
	}

	public List<PVEGemItem> GetGemList()
	{
		// Returns the internal list itself, so changes made by callers alter the board's gem set.
		return gemList;
	}

	public PVEGemItem GetGem(int _col, int _row)
	{
		// Linear scan returning the first gem at that cell, or null if there is none.
		for (int i = 0; i < gemList.Count; ++i) {
			if (gemList[i].col == _col && gemList[i].row == _row) {
				return gemList[i];
			}
		}
		return null;
	}

	public PVEGemItem GetRandomGemByType(int _type)
	{
		List<PVEGemItem> list = new List<PVEGemItem>();
		for (int i = 0; i < gemList.Count; ++i) {
			if (gemList[i].type == _type) {
				list.Add(gemList[i]);
			}
		}
		if (list.Count > 0) {
			// Picks uniformly among matching gems and returns null when no gem has that type.
			return list[Random.Range(0, list.Count)];
		}
		return null;
	}

	public List<PVEDef.GemSimpleData> GetGemSimpleDataList()
	{
		List<PVEDef.GemSimpleData> list = new List<PVEDef.GemSimpleData>();
		for (int i = 0; i < gemList.Count; ++i) {
			list.Add(gemList[i].GetSimpleData());
		}
		return list;
	}

	public List<PVEDef.GemSimpleData> GetGemSimpleDataListByType(int _type)
	{
		List<PVEDef.GemSimpleData> list = new List<PVEDef.GemSimpleData>();
		for (int i = 0; i < gemList.Count; ++i) {
			if (gemList[i].type == _type) {
				list.Add(gemList[i].GetSimpleData());
			}
		}
		return list;
	}

	public List<PVEDef.GemSimpleData> GetGemSimpleDataListByTypeList(List<int> _typeList)
	{
		List<PVEDef.GemSimpleData> list = new List<PVEDef.GemSimpleData>();
		if (_typeList != null) {
			for (int i = 0; i < gemList.Count; ++i) {
				for (int j = 0; j < _typeList.Count; ++j) {
					// break stops at the first matching type, so a repeated type in the list does
					// not add the same gem twice.
					if (gemList[i].type == _typeList[j]) {
						list.Add(gemList[i].GetSimpleData());
						break;
					}
				}
			}
		}
		return list;
	}

	public List<PVEDef.GemSimpleData> GetGemSimpleDataListByCol(int _col)
	{
		List<PVEDef.GemSimpleData> list = new List<PVEDef.GemSimpleData>();
		for (int i = 0; i < gemList.Count; ++i) {
			if (gemList[i].col == _col) {
				list.Add(gemList[i].GetSimpleData());
			}
		}

		list.Sort((PVEDef.GemSimpleData _gem0, PVEDef.GemSimpleData _gem1) => {
			int row0 = _gem0.row;
			int row1 = _gem1.row;
			return row0.CompareTo(row1);
		});

		return list;
	}

	public List<PVEDef.GemSimpleData> GetGemSimpleDataListByRow(int _row)
	{
		List<PVEDef.GemSimpleData> list = new List<PVEDef.GemSimpleData>();
		for (int i = 0; i < gemList.Count; ++i) {
			if (gemList[i].row == _row) {
				list.Add(gemList[i].GetSimpleData());
			}
		}

		list.Sort((PVEDef.GemSimpleData _gem0, PVEDef.GemSimpleData _gem1) => {
			int col0 = _gem0.col;
			int col1 = _gem1.col;
			return col0.CompareTo(col1);
		});

		return list;
	}

	public List<PVEDef.GemSimpleData> GetGemSimpleDataListNear(int _col, int _row)
	{
		List<PVEDef.GemSimpleData> list = new List<PVEDef.GemSimpleData>();
		for (int i = 0; i < gemList.Count; ++i) {
			// Matches the 3x3 block around the cell, the centre included; for (2,5), columns 1 to
			// 3 and rows 4 to 6 match.
			if (Mathf.Abs(gemList[i].row - _row) <= 1 && Mathf.Abs(gemList[i].col - _col) <= 1) {
				list.Add(gemList[i].GetSimpleData());
			}
		}
		return list;
	}
}
