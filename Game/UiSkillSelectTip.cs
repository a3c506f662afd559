using UnityEngine;

/// <summary>
/// Turns the skill selection hint on and off.
/// </summary>
public class UiSkillSelectTip : MonoBehaviour {

	public GameObject tip;

	float startTime;

	// Use this for initialization
	void Awake () {
	
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Open(){
		tip.gameObject.SetActive(true);
	}

	public void Close(){
		tip.gameObject.SetActive(false);
	}
}
