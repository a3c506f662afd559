/*
 * Holds references to the player and NPC halves of one buff-casting tip so that
 * UiFightBuffCastingTip can fill them. PlayAnimation schedules showTypeInfo after 0.5 s. That
 * method toggles every active type sprite and info label off and on again, and leaves hidden
 * second-row elements hidden.
 */
using UnityEngine;

public class UiFightBuffCastingTipItem : MonoBehaviour {

    public GameObject playerEffect;
    public GameObject npcEffect;
    public UITexture playerEffectImg;
    public UITexture npcEffectImg;
    public UISprite playerBuffType1;
    public UISprite npcBuffType1;
    public UISprite playerBuffType2;
    public UISprite npcBuffType2;
    public UILabel playerBuffInfo1;
    public UILabel npcBuffInfo1;
    public UILabel playerBuffInfo2;
    public UILabel npcBuffInfo2;

    public void PlayAnimation()
    {
        // Invoke looks the method up by its name string, so renaming showTypeInfo stops this call
        // from reaching it.
        this.Invoke("showTypeInfo", 0.5f);
    }

    void showTypeInfo()
    {
        // Only objects that are already active are toggled, which restarts their enable-time
        // behaviour without reviving rows the caller hid.
        if (playerBuffType1.gameObject.activeSelf)
        {
            playerBuffType1.gameObject.SetActive(false);
            playerBuffType1.gameObject.SetActive(true);
        }
        if (playerBuffInfo1.gameObject.activeSelf)
        {
            playerBuffInfo1.gameObject.SetActive(false);
            playerBuffInfo1.gameObject.SetActive(true);
        }
        if (playerBuffType2.gameObject.activeSelf)
        {
            playerBuffType2.gameObject.SetActive(false);
            playerBuffType2.gameObject.SetActive(true);
        }
        if (playerBuffInfo2.gameObject.activeSelf)
        {
            playerBuffInfo2.gameObject.SetActive(false);
            playerBuffInfo2.gameObject.SetActive(true);
        }

        if (npcBuffType1.gameObject.activeSelf)
        {
            npcBuffType1.gameObject.SetActive(false);
            npcBuffType1.gameObject.SetActive(true);
        }
        if (npcBuffInfo1.gameObject.activeSelf)
        {
            npcBuffInfo1.gameObject.SetActive(false);
            npcBuffInfo1.gameObject.SetActive(true);
        }
        if (npcBuffType2.gameObject.activeSelf)
        {
            npcBuffType2.gameObject.SetActive(false);
            npcBuffType2.gameObject.SetActive(true);
        }
        if (npcBuffInfo2.gameObject.activeSelf)
        {
            npcBuffInfo2.gameObject.SetActive(false);
            npcBuffInfo2.gameObject.SetActive(true);
        }
    }
}
