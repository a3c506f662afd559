/*
 * IconInfo holds one icon's ID, resource name, display name, and two text fields about getting it.
 */
using UnityEngine;
using VALBEZA;

public class DefPlayerModel
{
    public DefPlayerModel()
    {
    }
    public struct IconInfo
    {
        public int IconId;
        public string IconResName;
        public string IconName;
        public string GetCondition;
        public string GetExplain;
    }
}
