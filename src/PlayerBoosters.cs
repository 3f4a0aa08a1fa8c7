/*
 * Serializable record of eight boosters, each with an unlock flag and an int count that starts at
 * zero.
 */
using UnityEngine;

[System.Serializable]
public class PlayerBoosters {

    public bool ShuffleUnlocked;
    public bool ExtraCardsUnlocked;
    public bool ExtraSlotUnlocked;
    public bool JokerUnlocked;
    public bool UndoUnlocked;
    public bool CrystalBallUnlocked;
    public bool SwordUnlocked;
    public bool CannonUnlocked;

    public int Shuffle = 0;
    public int ExtraCards = 0;
    public int ExtraSlot = 0;
    public int Joker = 0;
    public int Undo = 0;
    public int CrystalBall = 0;
    public int Sword = 0;
    public int Cannon = 0;

    /// <summary>
    /// Counts the unlock flags that are true, from 0 to 8, ignoring the counts. For example,
    /// Shuffle and Joker unlocked and Sword locked with a count of 5 gives 2.
    /// </summary>
    public int TotalUnlocked()
    {
        int result = 0;

        if(ShuffleUnlocked) result ++;
        if(ExtraCardsUnlocked) result++;
        if(ExtraSlotUnlocked) result++;
        if(JokerUnlocked) result++;
        if(UndoUnlocked) result++;
        if(CrystalBallUnlocked) result++;
        if(SwordUnlocked) result++;
        if(CannonUnlocked) result++;

        return result;
    }
}
