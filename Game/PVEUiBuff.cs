/*
 * Draws the buff icons for both sides of a PVE fight and the pop-up text panels that list them.
 * InitUi or UpdateUi rebuild every icon from the fight's current buff lists. Only buffs whose
 * config has icoType 1 are drawn. Clicking a side's icon area or its tip panel toggles that side's
 * panel: it is rebuilt while hidden and hidden while shown. Player icons and tip rows start near
 * the origin and grow right and up. The NPC ones mirror this, growing left and down.
 */
using UnityEngine;
using System.Collections.Generic;
using static DefBuff;

public class PVEUiBuff : MonoBehaviour {
	
	/// <summary>
	/// Local start position of the first player icon inside myBuffBg. The NPC constants mirror it
	/// with negative values.
	/// </summary>
	private const float PLAYER_BUFF_X = 13;
	private const float PLAYER_BUFF_Y = 16;
	
	private const float NPC_BUFF_X = -13;
	private const float NPC_BUFF_Y = -17;
	
	private const float SPACE = 5;// 图标间距
	/// <summary>
	/// After this many icons in a row, x goes back to the start and the next row begins.
	/// </summary>
	private const int NUM = 3;// 每行显示的个数
	
	private const int PLAYER_BUFF_TIP_X = 14;
	private const int PLAYER_BUFF_TIP_Y = 33;
	
	/// <summary>
	/// Local start of the first NPC tip row inside npcBuffTipBg. Later rows move down 24 each.
	/// </summary>
	private const int NPC_BUFF_TIP_X = -375;
	private const int NPC_BUFF_TIP_Y = -33;
	
	/// <summary>
	/// Base height of a tip panel before any rows. Each row then adds 24.
	/// </summary>
	private const float BUFF_TIP_HEIGHT = 40f;
	
	public Transform myBuffBg;
	public Transform npcBuffBg;
	
	public UIEventListener playerListener;
	public UIEventListener npcListener;
	
	public UISprite myBuffTipBg;
	public UISprite npcBuffTipBg;
	
	public UIEventListener myBuffTipListener;
	public UIEventListener npcBuffTipListener;
	
	/// <summary>
	/// Holds the icons of both sides, so one ClearBuffIco removes them all.
	/// </summary>
	private List<GameObject> buffIcoList = new List<GameObject>();
	private List<GameObject> playerTipList = new List<GameObject>();
	private List<GameObject> npcTipList = new List<GameObject>();
	
	void Awake()
	{
		// The icon areas and the tip panels themselves use the same handlers, so a click on an
		// open panel closes it.
		playerListener.onClick = PlayerClick;
		npcListener.onClick = NpcClick;
		
		myBuffTipListener.onClick = PlayerTipClick;
		npcBuffTipListener.onClick = NpcTipClick;
	}
	
	void Start()
	{
	}
	
	private void PlayerClick(GameObject _obj)
	{
		CreateBuffTip (PVEDef.Controller.PLAYER);
	}
	private void NpcClick(GameObject _obj)
	{
		CreateBuffTip (PVEDef.Controller.NPC);
	}
	
	private void PlayerTipClick(GameObject _obj)
	{
		CreateBuffTip (PVEDef.Controller.PLAYER);
	}
	private void NpcTipClick(GameObject _obj)
	{
		CreateBuffTip (PVEDef.Controller.NPC);
	}
	
	public void InitUi()
	{
		InitBuffIco ();
	}
	
	/// <summary>
	/// Clears before drawing again so icons from the last state don't pile up under the
	/// backgrounds.
	/// </summary>
	public void UpdateUi()
	{
		ClearBuffIco();
		InitBuffIco();
	}
	
	private void ClearBuffIco()
	{
		for (int i = 0; i < buffIcoList.Count; i++)
		{
			Destroy(buffIcoList[i]);
		}
		buffIcoList.Clear ();
	}
	
	
	/// <summary>
	/// Lays icons out in rows of NUM, each step using the just-drawn icon's texture size plus
	/// SPACE. With 40x40 icons on the player side, the first three go at x 13, 58, 103 and the
	/// fourth at (13, 61). If the prefab isn't loaded, nothing is drawn.
	/// </summary>
	private void InitBuffIco()
	{
		GameObject tempObj = Main.netResource.GetPrefab("BuffIco");
		if (tempObj != null)// 确保图标预制件已被载入
		{
			List<PVEBuffItem> tempList = null;
			int num = 0;
			
			tempList = Main.scene.fightPVE.buff.GetBuffList(PVEDef.Controller.PLAYER);
			
			float tempX = PLAYER_BUFF_X;
			float tempY = PLAYER_BUFF_Y;
			
			for (int i = 0; i < tempList.Count; i++)
			{
				BuffData tempData = Main.config.buff.GetBuffData(tempList[i].GetID());
				if(tempData.icoType == 1)
				{
					GameObject tempBuff = Main.monoTool.InstantiateObj(tempObj);
					tempBuff.transform.parent = myBuffBg;
					tempBuff.transform.localScale = new Vector3(1, 1, 1);
					tempBuff.transform.localPosition = new Vector3(tempX, tempY, 0f);
					
					// Buffs with a limited life show their remaining rounds on the child "Label".
					// Permanent ones keep the prefab's text.
					if (!tempList[i].IsForever())
					{
						UILabel tempLabel = tempBuff.transform.FindChild("Label").GetComponent<UILabel>();
						tempLabel.text = tempList[i].GetLeftRound().ToString();
					}
					
					UITexture tempTexture = tempBuff.GetComponent<UITexture>();
					Texture tempIco = Main.netResource.GetImageFromAB(tempData.icoID);
					tempTexture.mainTexture = tempIco;
					
					num++;
					if (num == NUM)
					{
						tempX = PLAYER_BUFF_X;
						// Player rows stack upward, so y grows.
						tempY += tempTexture.height + SPACE;
						num = 0;
					}
					else
					{
						tempX += tempTexture.width + SPACE;
					}
					buffIcoList.Add(tempBuff);
				}
			}
			
			
			tempList = Main.scene.fightPVE.buff.GetBuffList(PVEDef.Controller.NPC);
			
			tempX = NPC_BUFF_X;
			tempY = NPC_BUFF_Y;
			num = 0;
			
			for (int i = 0; i < tempList.Count; i++)
			{
				BuffData tempData = Main.config.buff.GetBuffData(tempList[i].GetID());
				if(tempData.icoType == 1)
				{
					GameObject tempBuff = Main.monoTool.InstantiateObj(tempObj);
					tempBuff.transform.parent = npcBuffBg;
					tempBuff.transform.localScale = new Vector3(1, 1, 1);
					tempBuff.transform.localPosition = new Vector3(tempX, tempY, 0f);
					
					if (!tempList[i].IsForever())
					{
						UILabel tempLabel = tempBuff.transform.FindChild("Label").GetComponent<UILabel>();
						tempLabel.text = tempList[i].GetLeftRound().ToString();
					}
					
					UITexture tempTexture = tempBuff.GetComponent<UITexture>();
					Texture tempIco = Main.netResource.GetImageFromAB(tempData.icoID);
					tempTexture.mainTexture = tempIco;
					
					num++;
					if (num == NUM)
					{
						tempX = NPC_BUFF_X;
						// NPC rows stack downward and x moves left, mirroring the player layout.
						tempY -= (tempTexture.height + SPACE);
						num = 0;
					}
					else
					{
						tempX -= (tempTexture.width + SPACE);
					}
					
					buffIcoList.Add(tempBuff);
				}
			}
		}
	}
	
	/// <summary>
	/// Acts as a toggle. A hidden panel is rebuilt from the current buffs, and a shown one is only
	/// hidden.
	/// </summary>
	private void CreateBuffTip(PVEDef.Controller _player)
	{
		if (_player == PVEDef.Controller.NPC) 
		{
			if (!npcBuffTipBg.gameObject.activeSelf)
			{
				CreateNpcBuffTip();
			}
			else
			{
				npcBuffTipBg.gameObject.SetActive(false);
			}
		}else if (_player == PVEDef.Controller.PLAYER)
		{
			if (!myBuffTipBg.gameObject.activeSelf)
			{
				CreatePlayerBuffTip();
			}
			else
			{
				myBuffTipBg.gameObject.SetActive(false);
			}
		}
	}
	
	
	
	/// <summary>
	/// Rebuilds the player tip list below the panel's background. If the prefab is missing or the
	/// buff list is null or empty, nothing changes and the panel stays hidden.
	/// </summary>
	private void CreatePlayerBuffTip()
	{
		GameObject tempTip = Main.netResource.GetPrefab("BuffTipText");
		List<PVEBuffItem> tempList = Main.scene.fightPVE.buff.GetBuffList(PVEDef.Controller.PLAYER);
		
		if (tempTip != null && tempList != null && tempList.Count>0)
		{
			// Old rows are destroyed first, so reopening the panel shows only the current buffs.
			for (int i = 0; i < playerTipList.Count; i++)
			{
				if (playerTipList[i] != null)
				{
					Destroy(playerTipList[i]);
				}
			}
			playerTipList.Clear();
			
			myBuffTipBg.gameObject.SetActive(true);
			// The height is reset to the base before rows are counted, so it doesn't keep growing
			// across openings. With 3 shown buffs the panel becomes 40 + 72 = 112.
			myBuffTipBg.height = (int)BUFF_TIP_HEIGHT;
			
			int tempX = PLAYER_BUFF_TIP_X;
			int tempY = PLAYER_BUFF_TIP_Y;
			int tempBgHeight = 0;
			bool hasIco = false;
			
			for (int i = 0; i < tempList.Count; i++)
			{
				BuffData tempData = Main.config.buff.GetBuffData(tempList[i].GetID());
				if(tempData.icoType == 1)
				{
					hasIco = true;
					GameObject tempBuff = Main.monoTool.InstantiateObj(tempTip);
					tempBuff.transform.parent = myBuffTipBg.transform;
					tempBuff.transform.localScale = new Vector3(1, 1, 1);
					tempBuff.transform.localPosition = new Vector3(tempX, tempY, 0f);
					UILabel tempLabel = tempBuff.GetComponent<UILabel>();
					tempLabel.text = tempData.name +":  " + tempData.miniDes;
					playerTipList.Add(tempBuff);
					
					tempY += (24);
					tempBgHeight += 24;
				}
			}
			myBuffTipBg.height += tempBgHeight;
			// Buffs exist but none has icoType 1, so the panel that was just activated is hidden
			// again.
			if (!hasIco)
			{
				myBuffTipBg.gameObject.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// Same build as the player panel, but its rows start at (-375, -33) and each next one is 24
	/// lower.
	/// </summary>
	private void CreateNpcBuffTip()
	{
		GameObject tempTip = Main.netResource.GetPrefab("BuffTipText");
		List<PVEBuffItem> tempList = Main.scene.fightPVE.buff.GetBuffList(PVEDef.Controller.NPC);
		if (tempTip != null && tempList != null && tempList.Count>0)
		{
			for (int i = 0; i < npcTipList.Count; i++)
			{
				if (npcTipList[i] != null)
				{
					Destroy(npcTipList[i]);
				}
			}
			npcTipList.Clear();
			
			npcBuffTipBg.gameObject.SetActive(true);
			npcBuffTipBg.height = (int)BUFF_TIP_HEIGHT;
			
			int tempX = NPC_BUFF_TIP_X;
			int tempY = NPC_BUFF_TIP_Y;
			int tempBgHeight = 0;
			bool hasIco = false;
			
			for (int i = 0; i < tempList.Count; i++)
			{
				BuffData tempData = Main.config.buff.GetBuffData(tempList[i].GetID());
				if(tempData.icoType == 1)
				{
					hasIco = true;
					GameObject tempBuff = Main.monoTool.InstantiateObj(tempTip);
					tempBuff.transform.parent = npcBuffTipBg.transform;
					tempBuff.transform.localScale = new Vector3(1, 1, 1);
					tempBuff.transform.localPosition = new Vector3(tempX, tempY, 0f);
					UILabel tempLabel = tempBuff.GetComponent<UILabel>();
					tempLabel.text = tempData.name +":  " + tempData.miniDes;
					npcTipList.Add(tempBuff);
					
					tempY -= (24);
					tempBgHeight += 24;
				}
			}
			npcBuffTipBg.height += tempBgHeight;
			if (!hasIco)
			{
				npcBuffTipBg.gameObject.SetActive(false);
			}
		}
		
	}
	
}
