namespace ProtocolClient
{
    /// <summary>
    /// Marker of incoming messages; each one reads its fields from an OutStream in its constructor.
    /// </summary>
    public interface IReadMessage
    {
    }
}
