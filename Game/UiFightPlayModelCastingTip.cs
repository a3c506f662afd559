/*
 * Shows a casting tip that displays a name, built from the FightZFCastingTip prefab at a fixed
 * position, with later names queued. Add queues the name and creates a tip if none is on screen;
 * otherwise it writes the name into the live tip's two labels and re-enables the tip. MoveFinish
 * destroys the tip and creates one for the next queued name, if any. Clear removes the tip and
 * empties the queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiFightPlayModelCastingTip : MonoBehaviour
{
    const float TIP_X = -190;
    const float TIP_Y = 333;

    const float TIME = 1;
    const float DISTANCE = 40;

    public Transform tipParent;

    private List<string> nameList = new List<string>();
    private GameObject currentTip;

    void Awake()
    {

    }

	// Use this for initialization
	void Start () {
	
	}

    public void Add(string _name)
    {
        nameList.Add(_name);

        if (currentTip == null)
        {
            Create();
        }
        else
        {
            currentTip.GetComponent<UiFightPlayModelCastingTipItem>().txt1.text = _name;
            currentTip.GetComponent<UiFightPlayModelCastingTipItem>().txt2.text = _name;
            // Toggling the tip restarts whatever the prefab plays on enable; the name also stays
            // queued, so it is shown again after the current tip finishes.
            currentTip.SetActive(false);
            currentTip.SetActive(true);
        }
    }

    public void Clear()
    {
        if (currentTip != null)
        {
            Destroy(currentTip);
            currentTip = null;
        }

        nameList.Clear();
    }

    private void Create()
    {
        if (nameList != null && nameList.Count > 0)
        {
            // Null or empty names are skipped recursively.
            if (nameList[0] == null || nameList[0] == string.Empty)
            {
                nameList.RemoveAt(0);

                Create();
            }
            else
            {
                //背景
                GameObject tipPrefab = Main.netResource.GetPrefab("FightZFCastingTip");

                // Without the prefab, the head name is still removed and nothing is shown.
                if (tipPrefab != null)
                {
                    currentTip = Main.monoTool.InstantiateObj(tipPrefab);
                    currentTip.transform.parent = tipParent;
                    currentTip.transform.localScale = Vector3.one;
                    currentTip.transform.localPosition = new Vector3(TIP_X, TIP_Y, 1);

                    currentTip.GetComponent<UiFightPlayModelCastingTipItem>().txt1.text = nameList[0];
                    currentTip.GetComponent<UiFightPlayModelCastingTipItem>().txt2.text = nameList[0];
                }

                nameList.RemoveAt(0);
            }
        }
    }

    private void MoveFinish()
    {
        if (currentTip != null)
        {
            Destroy(currentTip);
            currentTip = null;
        }

        Create();
    }
}
