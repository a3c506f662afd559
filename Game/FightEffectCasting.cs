/*
 * Construction runs Init, and every method returns at once without reading its arguments, so the
 * four Boolean checks always give false.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class FightEffectCasting
{
    public FightEffectCasting()
    {
        Init();
    }

    private void Init()
    {
        return;
    }

    public void Destroy()
    {
        return;
    }

    /// <summary>
    /// The passed list is neither read nor changed, so a null or empty list behaves the same.
    /// </summary>
    public void Casting(List<Int32> _fightEffectCasting)
    {
        return;
    }

    /// <summary>
    /// Gives false for any ID, count, limit or rate.
    /// </summary>
    public Boolean DestroyGemAmountByID(Int32 _ID,Int32 _num,Int32 _maxNum,Int32 _rate)
    {
        return false;
    }

    public Boolean AtRoundByNum(Int32 _num, Int32 _maxNum, Int32 _rate)
    {
        return false;
    }

    public Boolean MonsterBloodReduceByNumPrecent(Int32 _numPrecent, Int32 _maxNum, Int32 _rate)
    {
        return false;
    }

    public Boolean GemShowByID(Int32 _ID, Int32 _maxNum, Int32 _rate)
    {
        return false;
    }
}
