/*
 * Revives the player's character after defeat in a PVE fight. Open offers a free revive when both
 * the VIP and free counts are positive. Otherwise it offers a paid one if the bag's gold covers
 * the current price, and if neither holds it opens nothing. The revive button closes the tip and
 * sends the PveAlive command. ReviveComplate counts the revive by the type Open recorded, resets
 * hp to the configured value and resumes the fight. The end button and ReviveFail report failure.
 * IsCanRevive repeats Open's checks without any UI.
 */
using UnityEngine;

public class PVEPlayerRevive {

    //复活
    //======================================================
    private int reviveCount; //复活次数
    private int vipReviveCount; //复活次数
    private bool isGoldRevive;
    //======================================================


    //对外接口******************************************************

    //构造&析构
    public PVEPlayerRevive() {
        Init();
    }
    private void Init() {

    }
    public void Destroy() {
        
    }
    public void Run(float _time) {
        
    }

    //打开
    public void Open() {
        // This is reset on every Open so that a free revive is not later counted as a gold one.
        isGoldRevive = false; //记录复活类型

        //复活查询
        int vipfreecount = Main.data.character.vipReamainday; //vip免费次数
        int playPveCount = Main.data.character.playerPveCount; //免费次数
        // Each gold revive moves one step further along reviveGoldList, so the price follows the
        // list order; past its end the last price repeats.
        int goldCost = Main.config.global.reviveGoldList[Mathf.Min(reviveCount, Main.config.global.reviveGoldList.Count - 1)];

        ConfigChineseWords words = Main.config.chineseWords;
        PVEUiReviveTip reviveTip = Main.scene.fightPVE.res.reviveTip;
        //免费次数优先
        string str = "";
        // Both counts must be positive; one of them alone does not give a free revive.
        if (vipfreecount > 0 && playPveCount > 0) {
            str = words.GetInfoByIndex(3).info;
            str = string.Format(str, playPveCount);
            reviveTip.Open(str, 0);
        }
        //收费复活
        else if (Main.data.bag.GetGoldCount() >= goldCost) {
            isGoldRevive = true;
            str = words.GetInfoByIndex(2).info;
            reviveTip.Open(str, goldCost);
        }
    }
    //关闭
    public void Close() {
        Main.scene.fightPVE.res.reviveTip.Close();
    }
    //复活完毕
    public void ReviveComplate() {
        //复活消耗增加
        if (reviveCount < Main.config.global.reviveGoldList.Count && isGoldRevive) {
            reviveCount++;
        } else if (isGoldRevive == false) {
            vipReviveCount++;
        }
        isGoldRevive = false;

        // The player data is read, its hp replaced, then written back through SetPlayerData.
        PVEDef.PlayerData playData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
        //复活血量
        playData.hp = Main.config.global.reviveHp;
        Main.scene.fightPVE.data.SetPlayerData(playData);

        //战斗继续
        Main.scene.fightPVE.controller.ReviveFinish(true);
    }
    //复活失败
    public void ReviveFail() {
        Main.scene.fightPVE.controller.ReviveFinish(false);
    }
    //复活按钮
    public void ReviveBtnClick() {
        Main.scene.fightPVE.player.revive.Close();

        Main.cmd.character.PveAlive();
    }
    //结束按钮
    public void EndBtnClick() {
        Main.scene.fightPVE.player.revive.Close();
        Main.scene.fightPVE.controller.ReviveFinish(false);
    }

    //复活条件检查  钱? Vip?
    public bool IsCanRevive() {
        //复活查询
        int vipfreecount = Main.data.character.vipReamainday; //vip免费次数
        int playPveCount = Main.data.character.playerPveCount; //免费次数
        int goldCost = Main.config.global.reviveGoldList[Mathf.Min(reviveCount, Main.config.global.reviveGoldList.Count - 1)];

        //免费次数优先
        if (vipfreecount > 0 && playPveCount > 0) { return true; }
        //收费复活
        if (Main.data.bag.GetGoldCount() >= goldCost) { return true; }
        return false;
    }
    //重置
    public void Reset() {
        // Only the gold counter resets; vipReviveCount carries over.
        reviveCount = 0;
    }
    //获取复活总次数
    public int GetReviveCount() {
        return reviveCount + vipReviveCount;
    }
    //对外接口******************************************************

}
