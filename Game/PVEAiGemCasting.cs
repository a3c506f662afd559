/// <summary>
/// The NPC AI's gem casting: the same effects as PVEGemCasting, recorded into
/// Main.scene.fightPVE.dataController for a simulated swap, which the AI reads back and then
/// clears. It never changes the real board.
/// </summary>
public class PVEAiGemCasting : PVEGemCasting
{
}
