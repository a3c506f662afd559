/*
 * Shows one of three tip objects, chosen by the again-reason, and then hides the panel and all
 * three tips once TIME (1 second) has passed since Open. Update does the timing.
 */
using UnityEngine;

public class PVEUiAgainTip : MonoBehaviour {

	float TIME = 1.0f;
	float startTime;

	public GameObject tex4;
	public GameObject tex5;
	public GameObject texBuff;

	public PVEUiAgainTip() {

	}

	void Awake () {

	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A startTime of zero means closed, so Update does nothing until Open stamps a time.
		if (startTime != 0 && UnityEngine.Time.time - startTime >= this.TIME) {
			Close();
		}
	}

	public void Open(PVEDef.AgainReason _againReason) {
		startTime = UnityEngine.Time.time;

		if (_againReason == PVEDef.AgainReason.FOUR_DELETE) {
			tex4.SetActive(true);
		} else if (_againReason == PVEDef.AgainReason.FIVE_DELETE) {
			tex5.SetActive(true);
		} else if (_againReason == PVEDef.AgainReason.BUFF) {
			texBuff.SetActive(true);
		}

		gameObject.SetActive(true);
	}

	void Close() {
		startTime = 0;
		gameObject.SetActive(false);

		tex4.SetActive(false);
		tex5.SetActive(false);
		texBuff.SetActive(false);
	}
}
