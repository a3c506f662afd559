/*
 * Tracks which side, player or NPC, holds the turn in a PVE fight, and owns the revive helper.
 * CheckFirst picks the opening side by morale and shows it in the head display. After an action,
 * IsChangePlayer decides whether the turn passes and sends the reason to the tip UI; Change then
 * swaps the side. The controller stays NULL until CheckFirst runs, and Change leaves NULL as it
 * is.
 */
using UnityEngine;

public class PVEPlayer {

    //回合操作剩余次数 BUFF_OFF状态无法再次行动  四消禁止操作 五消禁止操作
    private const int ACTION_AGAIN_REASON_FOUR_DELETE = 1; //回合操作原因: 四消
    private const int ACTION_AGAIN_REASON_FIVE_DELETE = 2; //回合操作原因: 五消
    private const int ACTION_AGAIN_REASON_BUFF        = 3; //回合操作原因: buff禁止
    /// <summary>
    /// These codes exist only inside IsChangePlayer, where they are mapped to PVEDef.AgainReason
    /// values.
    /// </summary>
    private const int ACTION_AGAIN_REASON_SKILL       = 4; //回合操作原因: 正在使用技能

    //战斗场景玩家模块
    //======================================================
    public PVEPlayerRevive revive; //复活
    //======================================================

    private PVEDef.Controller controller; //战斗轮换当前玩家  玩家 or 显示 控制着点击有效性


    //对外接口******************************************************
    
    //构造&析构
    public PVEPlayer() {
        Init();
    }
    private void Init() {
        revive = new PVEPlayerRevive();

        // The field stays NULL until CheckFirst sets a real side.
        controller = PVEDef.Controller.NULL; //默认牌玩家牌
    }
    public void Destroy() {
        revive.Destroy();
        revive = null;
    }
    public void Run(float _time) { }
    //检查首牌为何
    public void CheckFirst() {
        //战局判断首牌
        controller = PVEDef.Controller.PLAYER;

        PVEDef.PlayerData data1 = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
        PVEDef.PlayerData data2 = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
        // Only a strictly higher NPC morale gives the NPC the first turn, so equal morale leaves
        // it with the player.
        if (data2.morale > data1.morale) { controller = PVEDef.Controller.NPC; }

        //显示上
        Main.scene.fightPVE.res.head.ChangeActiveRound(controller);
    }
    //检查当前是否可以切换玩家
    public PVEDef.ChangePlayerData IsChangePlayer() {
        //玩家是否切换判断
        PVEDef.ChangePlayerData changeData = new PVEDef.ChangePlayerData();
        changeData.isChange = true; //默认切换
        changeData.reason = PVEDef.AgainReason.NULL; //回合操作原因
       
        
        bool isFreeze = true;  //冰冻状态判断
        // The checks below run in order skill, delete, buff, and each match overwrites this code.
        // A buff therefore beats a delete, and a delete beats a skill: casting a skill plus a
        // four-delete gives FOUR_DELETE with isFreeze still false.
        int againReason = 0; //回合操作原因标准化 用于buff效果解除二次操作逻辑

        //正在使用技能 
        if (Main.scene.fightPVE.skill.skillCasting.IsChangePlayer() == false && Main.scene.fightPVE.skill.IsCasting()) { changeData.isChange = false; isFreeze = false; againReason = ACTION_AGAIN_REASON_SKILL;  }
        //四消一次
        if (Main.scene.fightPVE.delete.IsAgainAction()) {  changeData.isChange = false; int deleteCount = Main.scene.fightPVE.delete.GetDeleteMax(); if (deleteCount == 4) { againReason = ACTION_AGAIN_REASON_FOUR_DELETE; } else if (deleteCount > 4) { againReason = ACTION_AGAIN_REASON_FIVE_DELETE; } }
        //BuffOff再次行动
        if (Main.scene.fightPVE.buff.IsAgainAction()) { changeData.isChange = false; isFreeze = true; againReason = ACTION_AGAIN_REASON_BUFF; }

        //操作原因标记
        if (againReason == ACTION_AGAIN_REASON_SKILL)        {  changeData.reason = PVEDef.AgainReason.SKILL; } //技能
        else if (againReason == ACTION_AGAIN_REASON_FOUR_DELETE)   {  changeData.reason = PVEDef.AgainReason.FOUR_DELETE; } //四消
        else if (againReason == ACTION_AGAIN_REASON_FIVE_DELETE)   {  changeData.reason = PVEDef.AgainReason.FIVE_DELETE; } //五消
        else if (againReason == ACTION_AGAIN_REASON_BUFF)          {  changeData.reason = PVEDef.AgainReason.BUFF; } //Buff行动
        //=======================================================================================================================

        //玩家再次行动提示
        Main.scene.fightPVE.ui.tip.SetIsOpenAgainTip(isFreeze, changeData.reason);

        // With no condition met, isChange stays true, the reason is NULL and isFreeze is true. The
        // tip call above runs in every case.
        return changeData;
    }
    //切换 玩家
    public void Change() {
        //修改成 NPC
        if (controller == PVEDef.Controller.PLAYER) { controller = PVEDef.Controller.NPC; }
        else if (controller == PVEDef.Controller.NPC) { controller = PVEDef.Controller.PLAYER; }

        // Only the PLAYER and NPC values swap; any other value is logged unchanged.
        Debug.Log("当前行动 : "+controller);
    }
    public PVEDef.Controller GetCurrentPlayer() {
        return controller;
    }
    //对外接口******************************************************

}
