namespace VALBEZA
{
    /// <summary>
    /// One board update: removals, added cells, and at most one exchange.
    /// </summary>
    public class BoardChange
    {
        public BoardRemove[] remove;//for  loop   1  to BoardRemove
        public Cell[] add;//for  loop   1  to Cell
        public BoardExchange exchange;//BoardChange.exchange   
    }
}
