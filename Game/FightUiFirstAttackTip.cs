/*
 * Open fades in the sprite and fades it out 0.5 s later, but only for the instance with isMy set.
 * Every instance restarts effectAction by turning it off and then on, which reruns its OnEnable.
 */
using UnityEngine;

public class FightUiFirstAttackTip : MonoBehaviour
{
    private const float STAY_TIME = 0.3f;

    public TweenAlpha sprite;
    public bool isMy;
    public GameObject effectAction;
    private float startTime;

    private void Start ()
    {
	
	}
	
	public void Open()
    {
        if (isMy)
        {
            sprite.PlayForward();
            Invoke("Close", 0.5f);
        }
        effectAction.SetActive(false);
        effectAction.SetActive(true);
    }

    public void Close()
    {
        sprite.PlayReverse();
    }
}
