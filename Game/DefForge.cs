/*
 * Forge recipe shapes: a ForgeData holds the item's identity, type, quality, chance and silver
 * cost, plus ForgeMaterial entries that each give a material ID, a count and a gold value.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class DefForge
{
    public DefForge()
    {
    }

    public struct ForgeData
    {
        public int ID;
        public string name;
        public int type;
        public int quality;
        public List<ForgeMaterial> materialList;
        public int chance;
        public int silver;
    }

    public struct ForgeMaterial
    {
        public int materialID;
        public int num;
        public int gold;
    }
}
