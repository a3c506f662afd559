using UnityEngine;

/// <summary>
/// One drop point of the board: new gems enter the cell (x, y) of its birth data, moving in its
/// direction. Gems dropped through it in one refill wait in a line outside that cell, one cell
/// further out each (Offset), so they fall in one after another.
/// </summary>
public class PVEBirthItem
{
	private DefChapter.BattleBirthData data;
	private int offset;

	public PVEBirthItem(DefChapter.BattleBirthData _data)
	{
		data = _data;
	}

	/// <summary>
	/// A new refill starts with the first gem right next to the cell.
	/// </summary>
	public void Reset()
	{
		offset = 0;
	}

	public DefChapter.BattleBirthData GetData()
	{
		return data;
	}

	/// <summary>
	/// Free when enabled and no gem holds the entry cell; a gem that could not fall on keeps it.
	/// </summary>
	public bool IsCanBirth()
	{
		return data.isEnabled && Main.scene.fightPVE.gem.GetGem(data.x, data.y) == null;
	}

	/// <summary>
	/// Where the entry cell sits in the grid layer.
	/// </summary>
	public Vector3 GetFirstPathPos()
	{
		PVEGridItem grid = Main.scene.fightPVE.grid.GetGrid(data.x, data.y);
		if (grid != null)
		{
			return grid.transform.localPosition;
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Outside the entry cell against the drop direction: with direction DOWN (16) the first gem
	/// waits one cell above it, the next two cells above, and so on. No direction counts as DOWN.
	/// </summary>
	public Vector3 GetBirthPos()
	{
		Vector3 pos = GetFirstPathPos();
		PVEGridItem grid = Main.scene.fightPVE.grid.GetGrid(data.x, data.y);
		float step = 0;
		if (grid != null)
		{
			step = grid.GetHeight() + Main.scene.fightPVE.grid.GetGridSpace();
		}
		Vector2 dir = GetDirection();
		pos.x -= dir.x * step * (offset + 1);
		pos.y -= dir.y * step * (offset + 1);
		return pos;
	}

	/// <summary>
	/// Called after each gem dropped through this point, so the next one waits further out.
	/// </summary>
	public void Offset()
	{
		offset++;
	}

	private Vector2 GetDirection()
	{
		int d = data.direction;
		if ((d & PVEDef.DIR_UP) > 0) return new Vector2(0, 1);
		if ((d & PVEDef.DIR_UP_RIGHT) > 0) return new Vector2(1, 1);
		if ((d & PVEDef.DIR_RIGHT) > 0) return new Vector2(1, 0);
		if ((d & PVEDef.DIR_DOWN_RIGHT) > 0) return new Vector2(1, -1);
		if ((d & PVEDef.DIR_DOWN_LEFT) > 0) return new Vector2(-1, -1);
		if ((d & PVEDef.DIR_LEFT) > 0) return new Vector2(-1, 0);
		if ((d & PVEDef.DIR_UP_LEFT) > 0) return new Vector2(-1, 1);
		return new Vector2(0, -1);
	}
}
