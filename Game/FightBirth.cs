/*
 * Holds a list of FightBirthPoint entries; its constructor, Destroy and Run take no action.
 */
using UnityEngine;
using System.Collections.Generic;


public class FightBirth {
	
	private List<FightBirthPoint> pointList = new List<FightBirthPoint>();
	public FightBirth(){
		Init();
	}
	
	private void Init(){
	}
		
	public void Destroy(){
	}
	
	public void Run(float _time){
	}
}
