/*
 * Shows a revive prompt with a description and either a gold cost or a free marker, and sends
 * revive and quit clicks to the PVE player's revive handler.
 */
using UnityEngine;

public class PVEUiReviveTip : MonoBehaviour
{
	public UIEventListener reviveListener;
	public UIEventListener quitListener;
	public UILabel desLabel;
	public UILabel labMoney;
    public UILabel labFree;
    public GameObject objNeedGold;

    void Awake()
	{
        reviveListener.onClick = ReviveClick;
        quitListener.onClick = QuitClick;
    }

	void ReviveClick(GameObject _obj)
	{
        Main.scene.fightPVE.player.revive.ReviveBtnClick();
	}

	void QuitClick(GameObject _obj)
	{
        Main.scene.fightPVE.player.revive.EndBtnClick();
	}

	public void Open(string _des, int needGold)
	{
		gameObject.SetActive(true);
		desLabel.text = _des;

        // A cost of zero or less counts as free, so the gold group is hidden and the free label
        // shown: 0 shows free, while 5 shows "5".
        if (needGold > 0) {
            labMoney.text = needGold.ToString();
            objNeedGold.SetActive(true);
            labFree.gameObject.SetActive(false);
        }
        else {
            labFree.gameObject.SetActive(true);
            objNeedGold.SetActive(false);            
        }
	}
	
    public void Close()
	{
		gameObject.SetActive(false);
	}
}
