/*
 * One stage drop row: an ID and five separate int fields, pID0 to pID4.
 */
using UnityEngine;
using VALBEZA;

public class DefStageDrop
{
	public DefStageDrop()
    {
    }
	
	public struct StageDropData
	{
	    public int ID;          
	    public int pID0;
	    public int pID1;        
	    public int pID2;
	    public int pID3;
		public int pID4;
	}
	
}
