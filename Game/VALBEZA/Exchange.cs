/*
 * Pairs two Cell values, exchangeFrom and exchangeTo, with no logic.
 */
namespace VALBEZA
{
    public class Exchange
    {
        public Cell exchangeFrom;//Exchange.exchangeFrom   
        public Cell exchangeTo;//Exchange.exchangeTo   
    }
}
