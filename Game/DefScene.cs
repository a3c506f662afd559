using UnityEngine;
using VALBEZA;

/// <summary>
/// Scene states and rendering layers.
/// </summary>
public class DefScene
{
    /// <summary>
    /// The values are explicit, so reordering the members does not change stored numbers.
    /// </summary>
    public enum SceneState
    {
        MAIN = 0,       //回到大厅
        LOADING = 1,    //LOADING
        LOGIN = 2,  //回到登陆
        FIGHT = 3,  //进入战斗
        CHARACTER = 4,   //创建角色界面
        INDEX = 5, //游戏大厅
        HERO = 6,        //英雄界面
        CHAPTER = 7,     //监狱界面
        BAG = 8,         //背包界面
        SKILL = 9,       //技能界面
        FORGE = 10,//神兵锻造界面
        EQUIP = 11,       //装备界面
        TASK = 12,        //任务界面
        PVP = 13,//切磋界面
        UI = 14,
        PVE = 15
    }    

    /// <summary>
    /// These are Unity layer indices and must stay between 0 and 31. Unity reserves layer 5 as UI.
    /// </summary>
    public const int LAYER_GAME = 8;
    public const int LAYER_EFFECT = 9;
    public const int LAYER_UI = 5;
}
