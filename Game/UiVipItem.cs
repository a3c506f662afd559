/*
 * Fills one VIP row, setting the icon sprite to its native pixel size and the description as bold
 * text.
 */
using UnityEngine;

public class UiVipItem : MonoBehaviour
{
	public UISprite sprItemIcon;
	public UILabel labContent;

	public void SetInfo (DefShop.VipItemData itemData)
	{
		sprItemIcon.spriteName = itemData.itemIcon;
		sprItemIcon.MakePixelPerfect ();
		labContent.text = string.Format("[b]{0}[-]",itemData.itemDes);
	}
	
}
