/*
 * Holds the fight UI's scene object references as public fields; SceneFightPVE fetches this
 * component with GetComponent and reads uiRoot, effectLayer and head from it.
 */
using UnityEngine;

public class SceneFightPVEUiRes : MonoBehaviour
{
    public Transform uiRoot;
    public Camera uiCamera;
    public Transform gridLayer;
    public Transform effectLayer;

    public PVEUiSkillBar skillBar;
    public PVEUiNPCSkillBar npcSkillBar;
    public PVEUiSkillTip skillTip;
    public PVEUiHead head;
    public PVEUiPlayerMagic playerMagic;
    public PVEUiNPCMagic npcMagic;
    public PVEUiAgainTip againTip;
    public PVEUiBuff buff;
    public UiPauseTip pauseTip;
    public UiFightInfo fightInfo;
    public UiFightDemoInfo fightDemoInfo;
    public UiFightPlot fightPlot;
    public PVEUiReviveTip reviveTip;
    public UiFightBuffCastingTip buffCastingTip;
    public UiFightPlayModelCastingTip playModelCastingTip;
    public PVEUiPlayModelTip playModelTip;
    /// <summary>
    /// A second reference of the same type as playModelTip, assigned on its own.
    /// </summary>
    public PVEUiPlayModelTip playModelTipInfo;
}
