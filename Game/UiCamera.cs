/*
 * Shakes a UI camera transform in a short burst. Shock sets an intensity and a start time. Update
 * runs Shocking, which, at least 0.04 s apart, steps the camera through four diagonal offsets and
 * then returns it to zero. Each intensity level adds 2 units of offset.
 */
using UnityEngine;

public class UiCamera : MonoBehaviour {

    const float shockDis = 2f;
    public Transform uiCamera;

    private bool isShock = false;
    private float shockLevel = 0f;

    private int skip = 0;
    private float startShockTime = 0f;


	// Use this for initialization
	void Awake ()
    {

	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Shocking();
	}

    public void Shock()
    {
        // A repeat call mid-shake resets the level and timer but not the skip phase, so the cycle
        // carries on from where it was.
        isShock = false;
        if (uiCamera != null)
        {
            shockLevel = 1;
            isShock = true;
            startShockTime = Time.time;
        }
    }

    /// <summary>
    /// Level starts at 1 and adds the count of entries from the first threshold the absolute damage
    /// reaches to the end of the list. With thresholds [100, 50, 10] and hp -60, index 1 matches,
    /// so level = 1 + (3 - 1) = 3 and the offset is 6. If no threshold is reached, isShock stays
    /// false.
    /// </summary>
    public void Shock(int _hp)
    {
        int HPMinus = Mathf.Abs(_hp);

        isShock = false;

        if (uiCamera != null && HPMinus > 0)
        {
            shockLevel = 1;

            for (int i = 0; i < Main.config.global.minusHpList.Count; i++)
            {
                if (HPMinus >= Main.config.global.minusHpList[i])
                {
                    isShock = true;
                    startShockTime = Time.time;
                    shockLevel += (Main.config.global.minusHpList.Count - i) * 1f;
                    break;
                }
            }
        }
    }

    private void Shocking()
    {
        float now = Time.time;

        if (isShock && uiCamera != null && now - startShockTime >= 0.04f)
        {
            startShockTime = now;

            float offY = shockDis * shockLevel;

            // skip runs 0 to 4: four steps of offsets (up-left, down-right, down-left, up-right),
            // then a fifth step resets skip and the camera and ends the shake.
            if (skip == 0)
            {
                Vector3 pos = Vector3.zero;
                pos.x -= offY;
                pos.y += offY;
                uiCamera.localPosition = pos;
                ++skip;
            }
            else if (skip == 1)
            {
                Vector3 pos = Vector3.zero;
                pos.x += offY;
                pos.y -= offY;
                uiCamera.localPosition = pos;
               ++skip;
            }
            else if (skip == 2)
            {
                Vector3 pos = Vector3.zero;
                pos.x -= offY;
                pos.y -= offY;
                uiCamera.localPosition = pos;
               ++skip;
            }
            else if (skip == 3)
            {
                Vector3 pos = Vector3.zero;
                pos.x += offY;
                pos.y += offY;
                uiCamera.localPosition =pos;
                ++skip;
            }
            else
            {
                skip = 0;
                startShockTime = 0f;
                isShock = false;
                uiCamera.localPosition = Vector3.zero;
            }


        }
    }
}
