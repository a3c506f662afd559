/*
 * Runs a skill's casting step by reflection: Ready finds a public method on this class named by
 * the skill's casting string and calls it with the skill data and gem.
 */
using UnityEngine;
using System.Reflection;
public class FIghtSkillReady {
	
	public FIghtSkillReady() {	
		Init();
	}
	private void Init(){
		
	}
	public void Destroy()
	{
		
	}
	
	
	public void Run(float _time)
	{
	}
	
	
	
	
	public void Ready(DefSkill.SkillData _skillData,FightGemObj _gem){
		
		// A name with no matching public method returns null, and the skill is ignored.
		MethodInfo info = this.GetType().GetMethod(_skillData.casting);
		if(info != null) {
			
			object [] objs;
			if(_gem == null) {
				
				objs = new object[]{_skillData,null};
			} else {
				
				objs = new object[]{_skillData,_gem};
			}
			
			info.Invoke(this,objs);
		}
		
		
	}
	 
	
	
	
	
	
	
	
	
	
	
	
}
