/// <summary>
/// Shop box types; box type 9 is the soul pile, which UiLottery also tests as 9.
/// </summary>
public enum SHOP_TYPE { ITEM_9_YIDUIHUN = 9 }
