/*
 * SearchCondition bundles union search fields: an sbyte type, position and point limits, next and
 * previous limits, a name and an ID.
 */
using UnityEngine;
using VALBEZA;

public class DefUnion
{
    public DefUnion()
    {
    }
    public struct SearchCondition
    {
        public sbyte type;
        public int limitposition;
        public int limitpoints;
        public int nextlimit;
        public int prelimit;
        public string unionname;
        public int unionId;
    }
}
