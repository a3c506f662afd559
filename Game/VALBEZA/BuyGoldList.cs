namespace VALBEZA
{
    /// <summary>
    /// One purchase option; gold and voucher are both ints.
    /// </summary>
    public class BuyGoldList
    {
        /*0：金币，1：银币*/
        public sbyte idx;//BuyGoldList.idx  0：金币，1：银币   
        public int gold;//BuyGoldList.gold   
        public int voucher;//BuyGoldList.voucher   
    }
}
