namespace VALBEZA
{
    /// <summary>
    /// A turn's board changes, held as an array in order.
    /// </summary>
    public class TurnResult
    {
        public BoardChange[] change;//for  loop   1  to BoardChange
    }
}
