/// <summary>
/// Command handler each scene holds (SceneBase.cmd); dispatches by method name like the other Cmd classes.
/// </summary>
public class SceneBaseCmd : CmdBase
{
}
