/*
 * Defines the serialized player save. LevelProgress holds one level's results, and PlayerSaveData
 * gathers counters, per-level progress, lists and the nested booster, help and dialog records.
 * Level finds or creates the progress entry for a level number.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Before a level entry is filled in, level, Time and Cards start at -1 and Locked starts true.
/// </summary>
[Serializable]
public class LevelProgress
{
    public bool Played;
    public int level = -1;
    public int Stars;
    public float Time = -1;
    public int Cards = -1;
    public bool Completed;
    public bool Locked = true;
    public bool NeedShowUnlockedAnimation;
    public bool ShowedCompletedAnimation;
}


[Serializable]
public class PlayerSaveData
{
    public string Name;

    public int UnlockedLevel = 1;

    public int ActiveLevel = 1;
    public int ActiveLevelFileName = 0;

    public int Gold = 0;

    public List<LevelProgress> Progress = new List<LevelProgress>();

    public List<CardSave> PowerUps = new List<CardSave>();

    public PlayerBoosters Boosters = new PlayerBoosters();

    public PlayerHelp PlayerHelp = new PlayerHelp();

    public PlayerDialog PlayerDialog = new PlayerDialog();

    public List<BookItem> BookItems = new List<BookItem>();
    
    public List<string> LevelItemsFound = new List<string>();

    public int BookActivePage = 1;

    public bool Ending = false;
    
    public bool NeedShowIntro = true;

    public int ActiveChapter = 1;

    public float MapOffSet = 1;

    /// <summary>
    /// Searches Progress in order and returns the first entry with that level number, so with
    /// duplicates the first wins. If none matches, it appends a new entry and returns it, so the
    /// result is never null. For example, Level(7) on an empty list adds one entry, and a second
    /// Level(7) returns that same object.
    /// </summary>
    public LevelProgress Level(int _LevelNumber)
    {
        foreach(LevelProgress _LevelProgress in Progress)
        {
            if(_LevelProgress.level == _LevelNumber) return _LevelProgress;
        }

        LevelProgress _Level = new LevelProgress();
        _Level.level = _LevelNumber;
        Progress.Add(_Level);
        return _Level;
    }
}
