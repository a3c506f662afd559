/*
 * Holds small value shapes for character state: power with a total and remaining time, experience,
 * a skill slot wrapping a DefSkill.SkillData, and charge reward lists.
 */
using System;
using ProtocolClient;
using VALBEZA;

public class DefCharacter
{
    public DefCharacter()
    {
    }

    public struct Power
    {
        public short power;
        public short total;
        public long remainTime;
    }

    public struct Exp
    {
        public long exp;
        public long total;
    }

    public struct SkillSlot
    {
        public sbyte current;
        public int unlockLevel;
        public sbyte slotIndex;
        public bool isLocked;
        public DefSkill.SkillData skill;
    }

    public struct ChargeRewardInfo
    {
        public int totalCharge;
        public int[] getRewardList;
    }

    public struct ChargeRewardLimitInfo
    {
        public int totalCharge;
        /// <summary>
        /// The limited variant adds a begin and end time and a reward list typed from the VALBEZA
        /// protocol types.
        /// </summary>
        public DateTime beginTime;
        public DateTime endTime;
        public VALBEZA.ChargeReward[] rewardList;
        public int[] getRewardList;
    }
}
