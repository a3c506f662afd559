using System.Collections.Generic;

/// <summary>
/// The NPC AI's gem casting: the same effects as PVEGemCasting, recorded into
/// Main.scene.fightPVE.dataController for a simulated swap, which the AI reads back and then
/// clears. It never changes the real board.
/// </summary>
public class PVEAiGemCasting : PVEGemCasting
{
	/// <summary>
	/// The simulated gems carry no cell, and the real delete lists must stay untouched, so the
	/// gems around are not queued here.
	/// </summary>
	public override void DelAround(PVEDef.DeleteGemData _gem, List<int> _praList, int _par)
	{
		return;
	}
}
