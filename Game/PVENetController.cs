/// <summary>
/// 战斗类网络控制
/// </summary>
public class PVENetController
{
    /// <summary>
    /// 重连类型
    /// </summary>
    private enum ReConnectType
    {
        //无
        NULL,

        //结算战斗的重连
        FINISH_BATTLE,

        //玩家复活的重连
        REVIVE,
    }

    /// <summary>
    /// 重连类型
    /// </summary>
    private ReConnectType reConnectType;

    /// <summary>
    /// 战斗是否胜利(结算战斗重连)
    /// </summary>
    private bool isWin;
    
    /// <summary>
    /// 初始化
    /// </summary>
    public PVENetController()
    {
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        reConnectType = ReConnectType.NULL;
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Destroy()
    {

    }

    /// <summary>
    /// 网络是否连接
    /// </summary>
    public bool IsConnect()
    {
        // Returns the negation of HBState.
        return !Main.cmd.login.HBState;
    }

    /// <summary>
    /// 重连完成
    /// </summary>
    public void ReConnectComplete()
    {
        if (reConnectType == ReConnectType.FINISH_BATTLE)
        {
            Main.scene.fightPVE.controller.ReConnectFinishBattle(isWin);
        }
        else if (reConnectType == ReConnectType.REVIVE)
        {
            Main.scene.fightPVE.controller.ReConnectRevive();
        }
        // Reset after dispatch so a later reconnect does not repeat the same action. Only one
        // pending type is kept, and a new request overwrites it.
        reConnectType = ReConnectType.NULL;
    }

    /// <summary>
    /// 重连结算战斗
    /// </summary>
    public void ReConnectFinishBattle(bool _isWin)
    {
        reConnectType = ReConnectType.FINISH_BATTLE;
        // Kept for the deferred report that runs after the reconnect.
        isWin = _isWin;
        Main.monoTool.AutoReconnect();
    }

    /// <summary>
    /// 重连复活
    /// </summary>
    public void ReConnectRevive()
    {
        reConnectType = ReConnectType.REVIVE;
        Main.monoTool.AutoReconnect();
    }
}
