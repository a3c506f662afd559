/*
 * Plays the opening sequence of a fight. StartInfo hides the icons, shows the backgrounds and
 * opens the VS panel, and 1.5 s later tweens the background to its 795 by 1060 layout. EndVsPanel
 * hides the panel, tweens both info blocks to their final positions, and 0.25 s later calls
 * EndInfo. EndInfo reports completion to the PVE controller, or to the PVP controller when isPvp
 * is set. ReStartInfo snaps everything to the end layout at once and reports completion
 * immediately.
 */
using UnityEngine;

public class UiFightInfo : MonoBehaviour
{
    public GameObject playerIco;
    public GameObject npcIco;

    public GameObject demoInfo;

    public GameObject npcInfo;
    public GameObject playerInfo;

    public GameObject vsPanel;
    public GameObject vsPanelObj;

    public GameObject playerBg;
    public GameObject npcBg;

    public UITexture bg;

    public bool isPvp = false;

    enum InfoState
    {
        NULL,
        SCALE_CAMERA,
        VSPANEL,
    }

    private InfoState state;

	// Use this for initialization
	void Awake ()
    {
        state = InfoState.NULL;
	}
	
	// Use this for initialization
	void Start ()
    {
	
	}

    public void StartInfo()
    {
        playerIco.SetActive(false);
        npcIco.SetActive(false);

        playerBg.SetActive(true);
        npcBg.SetActive(true);

        if (demoInfo != null)
        {
            demoInfo.SetActive(false);
        }

        StartScaleCamera();
    }

    public void ReStartInfo()
    {
        bg.transform.localPosition = new Vector3(-2f, 0f, 0f);
        bg.width = 795;
        bg.height = 1060;

        vsPanel.SetActive(false);

        npcInfo.transform.localPosition = new Vector3(49f, 460f, 0f);
        playerInfo.transform.localPosition = Vector3.zero;

        EndInfo();
    }

    private void EndInfo()
    {
        playerIco.SetActive(true);
        npcIco.SetActive(true);

        if (!isPvp)
        {
            Main.scene.fightPVE.controller.StartInfoFinish();
        }
        else
        {
            Main.scene.fight.pvpController.EndStartVS();
        }
    }

    private void StartScaleCamera()
    {
        state = InfoState.SCALE_CAMERA;

        StartVsPanel();
    }

    private void StartVsPanel()
    {

        state = InfoState.VSPANEL;
        vsPanelObj.SetActive(true);
        vsPanel.GetComponent<UiFightVsPanel>().Init();

        // Invoke finds methods by their name strings, so BGScale and EndInfo must keep those
        // names.
        this.Invoke("BGScale", 1.5f);

    }

    private void BGScale()
    {
        TweenPosition.Begin(bg.gameObject, 0.5f, new Vector3(-2f, 0f, 0f));
        TweenWidth.Begin(bg, 0.5f, 795);
        TweenHeight.Begin(bg, 0.5f, 1060);
    }

    public void EndVsPanel()
    {
        vsPanel.SetActive(false);

        playerIco.SetActive(true);
        npcIco.SetActive(true);

        TweenPosition.Begin(npcInfo, 0.25f, new Vector3(49f, 460f, 0f));
        TweenPosition.Begin(playerInfo, 0.25f, new Vector3(0f, 0f, 0f));

        // The delay matches the 0.25 s tweens, so completion is reported once the info blocks
        // arrive.
        this.Invoke("EndInfo", 0.25f);
    }

}
