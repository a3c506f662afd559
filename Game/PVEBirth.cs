using System.Collections.Generic;

/// <summary>
/// The drop points of the board, read from the battle's path config (its BornBorderItem rows).
/// PVECreate calls Start, then Birth until it returns null, placing one gem per item it gets.
/// </summary>
public class PVEBirth
{
	private List<PVEBirthItem> itemList = new List<PVEBirthItem>();

	public void Destroy()
	{
		itemList.Clear();
	}

	/// <summary>
	/// Points whose entry cell is not on the grid are dropped. Items are kept in priority order
	/// (lowest value first, config order on ties), which is the order Birth offers them in.
	/// </summary>
	public void InitBirth()
	{
		Destroy();
		List<DefChapter.BattleBirthData> dataList = Main.config.chapter.GetBattleBirthData(Main.data.readyFight.GetBattleData().path);
		if (dataList != null)
		{
			for (int i = 0; i < dataList.Count; i++)
			{
				if (Main.scene.fightPVE.grid.GetGrid(dataList[i].x, dataList[i].y) != null)
				{
					itemList.Add(new PVEBirthItem(dataList[i]));
				}
			}
		}
		List<PVEBirthItem> sorted = new List<PVEBirthItem>();
		for (int i = 0; i < itemList.Count; i++)
		{
			int index = sorted.Count;
			while (index > 0 && sorted[index - 1].GetData().priority > itemList[i].GetData().priority)
			{
				index--;
			}
			sorted.Insert(index, itemList[i]);
		}
		itemList = sorted;
	}

	/// <summary>
	/// Starts one refill: every point's line of waiting gems starts over.
	/// </summary>
	public void Start()
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			itemList[i].Reset();
		}
	}

	/// <summary>
	/// The first point whose entry cell is free, or null when every entry cell is held.
	/// </summary>
	public PVEBirthItem Birth()
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].IsCanBirth())
			{
				return itemList[i];
			}
		}
		return null;
	}
}
