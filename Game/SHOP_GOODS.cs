/// <summary>
/// Charge ids of the packs the charge page lists (config types 2 and 6, the first-charge ids):
/// gold 7-12 (their plain ids are 6 lower), the VIP card 13, souls 21-23 (plain ids 3 lower).
/// </summary>
public enum SHOP_GOODS
{
    ITEM_100_GOLDS = 7, ITEM_200_GOLDS = 8, ITEM_330_GOLDS = 9, ITEM_990_GOLDS = 10, ITEM_1650_GOLDS = 11, ITEM_8080_GOLDS = 12,
    ITEM_ZHOUKA = 13, ITEM_6_SOULS = 21, ITEM_30_SOULS = 22, ITEM_50_SOULS = 23
}
