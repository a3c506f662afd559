using UnityEngine;

/// <summary>
/// Config color 格式化文件 用于表示不同品质琅嬛碟中的Label在展示时的颜色配置
/// </summary>
public class ConfigColor
{
	//5种颜色按照品质依次填上
    private string[] ColorString = { "[ffffff]{0}[-]",   "[ffffff]{0}[-]",   "[30bdff]{0}[-]",   "[9630ff]{0}[-]",   "[ff7e30]{0}[-]" };
	//5张背景边框图按照品质依次填上
	private string[] SpriteString = { "kapai wenzi di", "kapai wenzi di", "kapaiwenzilandi", "kapai wenzi zidi", "kapai wenzi zidi" };

	/// 构造函数	
	public ConfigColor ()
	{
		// 初始化
		Init ();
	}
	
	/// 初始化
	private void Init ()
	{
		
	}
	
	/// 销毁
	public void Destroy ()
	{
		
	}

	/// Gets the color by quality.
	/// <returns>The color by quality.</returns>
	/// <param name="quality">Quality.</param>
	public string GetColorByQuality(string str, int quality)
	{
		// Quality runs from 1 to 5 and maps to slot quality-1; 0, negatives or values above 5 fall
		// back to the first colour.
		if(quality > 0 && quality <= ColorString.Length) {
			return string.Format(ColorString[quality-1],str);
		}
		return string.Format(ColorString[0],str);
	}

	/// Gets the sprite by quality.
	/// <returns>The sprite by quality.</returns>
	/// <param name="quality">Quality.</param>
	public string GetSpriteByQuality(int quality){
		// Same 1-based mapping and fallback as the colour table, so both arrays must keep the same
		// length and order.
		if(quality > 0 && quality <= SpriteString.Length) {
			return SpriteString[quality-1];
		}
		return SpriteString[0];
	}

}
