/*
 * Shows the pre-battle intro with a tip and the current battle's demo description, sizing the
 * scene background to 795 by 1060. Clicking the background hides the intro and ends the VS panel
 * in the PVE fight info.
 */
using UnityEngine;

public class UiFightDemoInfo : MonoBehaviour
{
    /// <summary>
    /// 开局展示
    /// </summary>
    public GameObject info;
    public GameObject infoDes;

    public UITexture SceneBg;
    public UIEventListener bg;

    public UILabel tips;

    public UILabel desLabel;

	void Start ()
    {
        tips.text = Main.config.chineseWords.GetInfoByIndex(14).info;

        DefChapter.BattleData battleData = Main.data.readyFight.GetBattleData();
        desLabel.text = battleData.demoDes;
    
        SceneBg.width = 795;
        SceneBg.height = 1060;

        SceneBg.transform.localPosition = new Vector3(-2f,0f,0f);

        // The click handler is attached only after 0.5 s, so taps in the first half second do
        // nothing.
        this.Invoke("SetEvent", 0.5f);
	}

    private void SetEvent()
    {
        bg.onClick = EndInfo;
    }

    public void StartInfo()
    {
        info.SetActive(true);
        infoDes.SetActive(true);
        bg.GetComponent<Collider>().enabled = true;
    }

    private void EndInfo(GameObject obj)
    {
        info.SetActive(false);
        Main.scene.fightPVE.res.fightInfo.EndVsPanel();
    }
}
