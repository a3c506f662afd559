/*
 * Checks whether a scripted story sequence should start for the coming round. The first entry
 * whose round equals the current round plus one and whose side matches the acting side starts its
 * plot list and returns true. A null list or no match returns false.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvePlot {

    public PvePlot() {
        Init();
    }
    private void Init() {
    }
    public void Destroy() {
    }
    public void Run(float _time) {
    }
    public bool IsTirggerRoundPlot() {
        int round = Main.scene.fightPVE.controller.GetRound();
        PVEDef.Controller controller = Main.scene.fightPVE.player.GetCurrentPlayer();
        List<PVEDef.RoundPlot> list = Main.scene.fightPVE.data.GetRoundPlotDataList();

        //暂无剧情
        if (list != null) {
            for (int i = 0; i < list.Count; i++) {
                //触发轮对战方对战回合相同
                if (list[i].round == round + 1) {
                    if (controller == list[i].controller) {
                        //当前回合剧情触发
                        Main.scene.fightPVE.res.fightPlot.StartRoundPlot(list[i].plotList);
                        return true;
                    }
                }
            }
        }
        return false;
    }

}
