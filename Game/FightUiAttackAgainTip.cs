/*
 * Shows one of three tip textures according to the turn type passed to Open, fades it in, and
 * closes it after 1 s. Awake calls Close, so all three textures start hidden.
 */
using UnityEngine;
using VALBEZA;

public class FightUiAttackAgainTip : MonoBehaviour
{
    private const float STAY_TIME = 0.5f;

    public TweenAlpha sprite;

    private float startTime;

    public GameObject tex4;
    public GameObject tex5;
    public GameObject texBuff;

    private void Awake()
    {
        Close();
    }

    private void Start ()
    {

    }
	
	/// <summary>
	/// Mapping: 1 shows tex4, 2 and 4 show texBuff, 3 shows tex5. Any other value leaves sprite as
	/// the one set last. Close reverses whichever sprite was assigned last.
	/// </summary>
	public void Open(sbyte _turnType)
    {
        if(_turnType == 1)
        {
            tex4.SetActive(true);
            sprite = tex4.GetComponent<TweenAlpha>();
        }
        else if(_turnType == 2)
        {
            texBuff.SetActive(true);
            sprite = texBuff.GetComponent<TweenAlpha>();
        }
        else if(_turnType == 3)
        {
            tex5.SetActive(true);
            sprite = tex5.GetComponent<TweenAlpha>();
        }
        else if(_turnType == 4)
        {
            texBuff.SetActive(true);
            sprite = texBuff.GetComponent<TweenAlpha>();
        }

        sprite.PlayForward();
        Invoke("Close", 1.0f);
    }

    public void Close()
    {
        sprite.PlayReverse();
        tex4.SetActive(false);
        tex5.SetActive(false);
        texBuff.SetActive(false);
    }
}
