/// <summary>
/// The client version that the login scene shows and CS_Login sends (CS_CheckProtocol sends the
/// same number as a long).
/// </summary>
public class GameVersion
{
	public const long VERSION = 2017005111426L;

	public string GetVersion()
	{
		return VERSION.ToString();
	}
}
