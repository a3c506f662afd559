/*
 * A plain class whose constructor, Init and Destroy all have empty bodies.
 */
using UnityEngine;

public class AnimationController{
	
	public AnimationController()
	{
	}
	
	
	private void Init()
	{
	}
	
	
	public void Destroy()
	{
	}
}
