/*
 * Each Run call steps every gem in the current fight that is still moving, and while none are
 * moving it calls MoveFinish on the PvP or the normal fight controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightMove{
	
	
	
	
	private bool isFinish;
	
	
	
	
	
	
	
	public FightMove(){
		Init();
			
	}
	
	private void Init(){
		
	}
	public void Destroy(){
		
	}
	
	
	
	public void Run(float _time)
	{
		
		
		CheckIsMoveFinish();
	}
	
	
	
	
	private void CheckIsMoveFinish()
	{
		if(Main.scene.fight != null)
		{
			List<FightGemObj> gemList = Main.scene.fight.gem.GetGemList();
			if(gemList != null)
			{
				// Set to finished first and cleared by any gem still moving, so an empty list
				// counts as finished.
				isFinish = true;
				for(int i = 0;i < gemList.Count;i++)
				{
					if(gemList[i] != null && gemList[i].isMoveFinish == false)
					{
						gemList[i].Moving();
						isFinish = false;
					}
				}
				if(isFinish == true)
				{
					if(Main.scene.fight.IsPVP() == true)
					{
						Main.scene.fight.pvpController.MoveFinish();
					}
					else
					{
						Main.scene.fight.controller.MoveFinish();
					}
					
				}
			}
		}
	}
	/// <summary>
	/// Runs the same test without moving gems or calling a controller; a null list counts as
	/// finished.
	/// </summary>
	public bool IsMoveFinish(){
		
		List<FightGemObj> gemList = Main.scene.fight.gem.GetGemList();
		if(gemList != null)
		{
			for(int i = 0;i < gemList.Count;i++)
			{
				if(gemList[i] != null && gemList[i].isMoveFinish == false)
				{
					return false;
				}
			}
		}
		return true;
	}
		
	
	
	
}
