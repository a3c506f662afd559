/*
 * Runs the fight-model entries whose time matches the trigger type: entries still under their
 * total-count cap run their castings on the controller if their conditions pass, and their count
 * is then incremented.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightModel{
	
	private FightModelCasting casting;
	private FightModelCondition condition;
	
	public FightModel(){
		Init();
	}
	
	private void Init(){
		casting = new FightModelCasting();
		condition = new FightModelCondition();
	}
	
	public void Destroy(){
	}
	
	public void Trigger(int _itmeType , DefFight.Controller _controller){
		List<DefFightModel.FightModeCasting> list = Main.scene.fight.data.GetFightModelCastingList ();
		for (int i = 0; i < list.Count; i++ ) {
			if(list[i].time == _itmeType){
				// A totalCount of zero or less means the entry has no cap.
				if(list[i].totalCount > 0){
					if(list[i].count >= list[i].totalCount){
						continue;
					}
				}
				condition.Condition(list[i].conditionList , _controller);
				// IsCondition reads the result of the Condition call just before it.
				if(condition.IsCondition() == true){
					casting.Casting(list[i].castingList , _controller);
					DefFightModel.FightModeCasting item = list[i];
					item.count++;
					list[i] = item;
				}
			}
		}
	}

}//FightModel
