/*
 * Base MonoBehaviour for scenes: Awake gives each instance a new SceneBaseCmd, SetInfo stores a
 * root transform for subclasses, and the other virtual hooks stay empty until overridden.
 */
using UnityEngine;

/// <summary>
/// 场景基类
/// </summary>
public class SceneBase : MonoBehaviour
{
	protected Transform root;
	public SceneBaseCmd cmd;

	protected virtual void Awake()
	{
		cmd = new SceneBaseCmd ();
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	public virtual void Destroy()
	{
	}
	
	public virtual void Run(float _time)
	{
	}
	/// <summary>
	/// 界面辅助信息
	/// </summary>
	public void SetInfo(Transform _root)
	{
		root = _root;
	}
	
	public virtual void UpdateUi()
	{
	}

}
