/*
 * Marks one HP threshold on the opponent's bar; hp is the fraction of total HP at or below which
 * FightUiHead opens it. Open and Close act only when the state changes, swapping the sprite and
 * replaying the matching effect by switching it off and on.
 */
using UnityEngine;

public class FightUiHpStar : MonoBehaviour
{
    public UISprite spr;
    public GameObject openEffect;
    public GameObject closeEffect;
    public float hp;

    /// <summary>
    /// Starts closed, so a Close before any Open does nothing.
    /// </summary>
    private bool isOpen = false;

    void Awake()
    {
    }

    void Start()
    {
    }

    public void Open()
    {
        if (!isOpen)
        {
            isOpen = true;

            spr.spriteName = "xuetiaoxingxingliang";
            openEffect.gameObject.SetActive(false);
            openEffect.gameObject.SetActive(true);
            closeEffect.gameObject.SetActive(false);
        }
    }

    public void Close()
    {
        if (isOpen)
        {
            isOpen = false;

            spr.spriteName = "xuetiaoxingxingan";
            openEffect.gameObject.SetActive(false);
            closeEffect.gameObject.SetActive(false);
            closeEffect.gameObject.SetActive(true);
        }
    }
}
