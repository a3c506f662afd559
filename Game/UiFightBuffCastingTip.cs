/*
 * Shows queued buff-casting tips in two independent lanes, one for the player and one for the NPC.
 * AddPlayer and AddNpc push "name_castingID" entries onto a queue. If no tip is on screen, the
 * Create method spawns one from the FightBuffCastingTip prefab and removes the head entry;
 * otherwise the live tip is refilled in place with the new data and its animation replayed.
 * PlayerMoveFinish and NpcMoveFinish destroy the current tip and show the next queued entry. Clear
 * drops both tips and both queues.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UiFightBuffCastingTip : MonoBehaviour
{
	
	//隐藏的常量
	const float PLAYER_X = 0;
	const float PLAYER_Y = 0;
	
	const float NPC_X = 0;
	const float NPC_Y = 0;

    const float TIME = 1;
    const float DISTANCE = 40;
	
	//公开的属性
	public Transform tipParent;
	
	//私有的字段
	private List<string> playerList = new List<string>();	
	private List<string> npcList = new List<string>();
	private GameObject currentPlayerTip;
	private GameObject currentNpcTip;


	// Use this for initialization
	void Awake ()
    {
	
	}
	
	// Use this for initialization
	void Start ()
    {
	
	}
	

	
	public void AddPlayer(string _name,List<int> _castingID)
	{
        // Only the first ID in _castingID is kept; an empty list makes the indexer throw. When a
        // tip is already live, the entry is shown at once and also stays queued, so it appears
        // again after the current tip finishes.
        playerList.Add(_name + "_" + _castingID[0].ToString());

        if (currentPlayerTip == null)
        {
            CreatePlayer();
        }
        else
        {
            DefBuff.BuffCasting castingData = Main.config.buff.GetBuffCastingData(_castingID[0]);

            // typeShow and desID are comma lists read in pairs: item 0 fills row 1, item 1 fills
            // row 2, and any further items are ignored. With "a,b" the row-2 sprite is shown; with
            // "a" it is hidden. desID needs at least as many numeric entries as typeShow.
            string[] typeShowArr = castingData.typeShow.Split(',');
            string[] desIDArr = castingData.desID.Split(',');

            UiFightBuffCastingTipItem script = currentPlayerTip.GetComponent<UiFightBuffCastingTipItem>();
            script.playerEffectImg.mainTexture = Main.netResource.GetImageFromAB(_name);
            script.playerBuffType1.spriteName = typeShowArr[0];
            script.playerBuffInfo1.text = Main.config.language.GetInfoByIndex(int.Parse(desIDArr[0]));

            if (typeShowArr.Length > 1)
            {
                script.playerBuffType2.spriteName = typeShowArr[1];
                script.playerBuffInfo2.text = Main.config.language.GetInfoByIndex(int.Parse(desIDArr[1]));
                script.playerBuffType2.gameObject.SetActive(true);
            }
            else
            {
                script.playerBuffType2.gameObject.SetActive(false);
            }


            // Turning the effect off and on again makes components that start on enable begin
            // over.
            script.playerEffect.SetActive(false);
            script.playerEffect.SetActive(true);

            script.PlayAnimation();
        }

	}
	
	public void AddNpc(string _name, List<int> _castingID)
	{



        npcList.Add(_name + "_" + _castingID[0].ToString());

        if (currentNpcTip == null)
        {
            CreateNpc();
        }
        else
        {
           
            DefBuff.BuffCasting castingData = Main.config.buff.GetBuffCastingData(_castingID[0]);

            string[] typeShowArr = castingData.typeShow.Split(',');
            string[] desIDArr = castingData.desID.Split(',');

            UiFightBuffCastingTipItem script = currentNpcTip.GetComponent<UiFightBuffCastingTipItem>();
            script.npcEffectImg.mainTexture = Main.netResource.GetImageFromAB(_name);
            script.npcBuffType1.spriteName = typeShowArr[0];
            script.npcBuffInfo1.text = Main.config.language.GetInfoByIndex(int.Parse(desIDArr[0]));
            script.npcEffect.SetActive(false);
            script.npcEffect.SetActive(true);

            if (typeShowArr.Length > 1)
            {
                script.npcBuffType2.spriteName = typeShowArr[1];
                script.npcBuffInfo2.text = Main.config.language.GetInfoByIndex(int.Parse(desIDArr[1]));
                script.npcBuffType2.gameObject.SetActive(true);
            }
            else
            {
                script.npcBuffType2.gameObject.SetActive(false);
            }

            script.PlayAnimation();
        }


	}
	
	public void Clear()
	{
		if(currentPlayerTip!=null)
		{
			Destroy(currentPlayerTip);
			currentPlayerTip=null;
		}
		
		if(currentNpcTip!=null)
		{
			Destroy(currentNpcTip);
			currentNpcTip=null;
		}
		
		playerList.Clear();
		npcList.Clear();
	}
	
	private void CreatePlayer()
	{
		if(playerList!=null && playerList.Count>0)
		{
			// Blank entries are dropped and the next one is tried recursively.
			if(playerList[0]==null || playerList[0]==string.Empty)
			{
				playerList.RemoveAt(0);
				
				CreatePlayer();
			}
			else
			{
				//背景
				GameObject tipPrefab=Main.netResource.GetPrefab("FightBuffCastingTip");
				
				// If the prefab is missing, the head entry is still removed below, so it is
				// discarded and no tip is shown.
				if(tipPrefab!=null)
				{
					currentPlayerTip=Main.monoTool.InstantiateObj(tipPrefab);
					currentPlayerTip.transform.parent=tipParent;
					currentPlayerTip.transform.localScale=Vector3.one;
					currentPlayerTip.transform.localPosition=new Vector3(PLAYER_X,PLAYER_Y,1);

                    // The queued string is split back into the image name and the casting ID.
                    string[] nameArr = playerList[0].Split('_');

                    string _name = nameArr[0];
                    int castingID = int.Parse(nameArr[1]);

                    DefBuff.BuffCasting castingData = Main.config.buff.GetBuffCastingData(castingID);

                    string[] typeShowArr = castingData.typeShow.Split(',');
                    string[] desIDArr = castingData.desID.Split(',');

                    UiFightBuffCastingTipItem script = currentPlayerTip.GetComponent<UiFightBuffCastingTipItem>();
                    script.playerEffectImg.mainTexture = Main.netResource.GetImageFromAB(_name);
                    script.playerBuffType1.spriteName = typeShowArr[0];
                    script.playerBuffInfo1.text = Main.config.language.GetInfoByIndex(int.Parse(desIDArr[0]));

                    if (typeShowArr.Length > 1)
                    {
                        script.playerBuffType2.spriteName = typeShowArr[1];
                        script.playerBuffInfo2.text = Main.config.language.GetInfoByIndex(int.Parse(desIDArr[1]));
                        script.playerBuffType2.gameObject.SetActive(true);
                    }
                    else
                    {
                        script.playerBuffType2.gameObject.SetActive(false);
                    }
                    script.playerEffect.SetActive(true);

                    script.PlayAnimation();
				}
				
				playerList.RemoveAt(0);
			}
		}
	}
	
	/// <summary>
	/// Destroys the finished tip and shows the next queued player entry, if any; with an empty
	/// queue the lane stays empty until AddPlayer.
	/// </summary>
	private void PlayerMoveFinish()
	{
        if (currentPlayerTip != null)
        {
            Destroy(currentPlayerTip);
            currentPlayerTip = null;
        }

        CreatePlayer();
	}
	
	private void CreateNpc()
    {

		if(npcList!=null && npcList.Count>0)
		{
            // Same queue handling as CreatePlayer, applied to the NPC lane.
            if (string.IsNullOrEmpty(npcList[0]))
			{
				npcList.RemoveAt(0);
				
				CreateNpc();
			}
			else
			{
                GameObject tipPrefab = Main.netResource.GetPrefab("FightBuffCastingTip");
				
				//背景
				if(tipPrefab!=null)
				{
					currentNpcTip=Main.monoTool.InstantiateObj(tipPrefab);
					currentNpcTip.transform.parent=tipParent;
					currentNpcTip.transform.localScale=Vector3.one;
					currentNpcTip.transform.localPosition=new Vector3(NPC_X,NPC_Y,1);

                    string[] nameArr = npcList[0].Split('_');

                    string _name = nameArr[0];
                    int castingID = int.Parse(nameArr[1]);
					
                    DefBuff.BuffCasting castingData = Main.config.buff.GetBuffCastingData(castingID);

                    string [] typeShowArr=castingData.typeShow.Split(',');
                    string[] desIDArr = castingData.desID.Split(',');

                    UiFightBuffCastingTipItem script = currentNpcTip.GetComponent<UiFightBuffCastingTipItem>();
                    script.npcEffectImg.mainTexture = Main.netResource.GetImageFromAB(_name);
                    script.npcBuffType1.spriteName = typeShowArr[0];
                    script.npcBuffInfo1.text = Main.config.language.GetInfoByIndex(int.Parse(desIDArr[0]));
                    script.npcEffect.SetActive(false);
                    script.npcEffect.SetActive(true);

                    if (typeShowArr.Length > 1)
                    {
                        script.npcBuffType2.spriteName = typeShowArr[1];
                        script.npcBuffInfo2.text = Main.config.language.GetInfoByIndex(int.Parse(desIDArr[1]));
                        script.npcBuffType2.gameObject.SetActive(true);
                    }
                    else
                    {
                        script.npcBuffType2.gameObject.SetActive(false);
                    }
                    script.npcEffect.SetActive(true);

                    script.PlayAnimation();
				}

				npcList.RemoveAt(0);
			}
		}
    }
	
	/// <summary>
	/// Destroys the finished NPC tip and shows the next queued NPC entry, if any.
	/// </summary>
	private void NpcMoveFinish()
	{
        if (currentNpcTip != null)
        {
            Destroy(currentNpcTip);
            currentNpcTip = null;
        }

        CreateNpc();
	}
}
