/// <summary>
/// Holds a compose recipe row: counts, chance, silver and gold costs, and exchange and compose
/// targets with ratios.
/// </summary>
public class DefCompose
{
	public DefCompose()
	{
	}

	public struct ComposeData
	{
		public int ID;
		public string name;
		public int composeID;
		public int num;
		public int chance;
		public int silver;
		public int gold;
		public int exchangeTarget;
		public int exchangRatio;
		public int composeTargetId;
		public int composeRatio;
	}
}
