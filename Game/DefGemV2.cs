/*
 * Version-two gem table shapes. GemData names a gem's resource and type, its destroy rule, and its
 * three-, four- and five-match effects as strings. GroupData pairs a list of gem IDs with a list
 * of float rates.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class DefGemV2
{
    public DefGemV2()
    {
    }

    public struct GemData
    {
        public int ID;
        public string name;
        public string res;
        public int gemType;
        public int destroyType;
        public int destroyID;
        public int destroyValue;
        public string threeFunction;
        public string foreFunction;
        public string fiveFunction;
    }


    //消除的类型：
    //0----普通：直接消除 触发消除效果
    //1----不可消除：不会有任何反应
    //2----每回合消除：到玩家的回合消除掉，直接消除，不会触发消除效果
    //3----靠近时消除：当其它的宝石消除到这个宝石的时候，这个宝石消除掉，不会触发消除效果
    //4-----自动检测：当其它的宝石消除到这个宝石的时候，这个宝石消除掉,直接消除，不会触发消除效果，
    //执行消除方法
    public struct DestroyData
    {
        /// <summary>
        /// destroyType takes the 0 to 4 values listed above; gemQueue sits beside it as a plain
        /// int.
        /// </summary>
        public int destroyType;
        public int gemQueue;
    }

    public struct GroupData
    {
        public int groupID;
        public int destroyType;
        public List<int> gemArray;
        public List<float> rateArray;
    }
}
