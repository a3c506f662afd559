/*
 * Holds a buff ID on an icon object and has no behaviour of its own.
 */
using UnityEngine;

public class FightUiBuffIco : MonoBehaviour
{

    public int buffID;

    private void Start ()
    {
	
	}
}
