using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The targets of a level; a task is created for each target above 0 and each flag that is set.
/// </summary>
[System.Serializable]
public class LevelTasks
{
    public int CardsInARow;
    public int CardsInARowAscending;
    public int CardsInARowDescending;
    public int ClubsInaRow;
    public int HeartsInaRow;
    public int SpadesInaRow;
    public int DiamondsInaRow;
    public int BlackCardsInaRow;
    public int RedCardsInaRow;
    public int NoClubsInaRow;
    public int NoHeartsInaRow;
    public int NoSpadesInaRow;
    public int NoDiamondsInaRow;
    public int NoFacedCardsInaRow;
    public int FacedCardsInaRow;
    public int MinScore;
    public int AlterningColorsInaRow;
    public bool NoErrors;
    public bool ClearAllCards;
}

[System.Serializable]
public class LevelConfig
{
    public LevelTasks Tasks = new LevelTasks();
}

/// <summary>
/// The counts of the play so far, and the special cards on the table that the hints point at.
/// </summary>
[System.Serializable]
public class LevelStats
{
    public int CardsInARow;
    public int CardsInARowAscending;
    public int CardsInARowDescending;
    public int ClubsInaRow;
    public int HeartsInaRow;
    public int SpadesInaRow;
    public int DiamondsInaRow;
    public int BlackCardsInaRow;
    public int RedCardsInaRow;
    public int NoClubsInaRow;
    public int NoHeartsInaRow;
    public int NoSpadesInaRow;
    public int NoDiamondsInaRow;
    public int NoFacedCardsInaRow;
    public int FacedCardsInaRow;
    public int AlterningColorsInaRow;
    public int Score;
    public int Mistakes;
    public int TotalStars;
    public bool LevelCompleted;
    public bool NoMistakes;
    public List<Card> TemCardKeyLock = new List<Card>();
    public List<Card> TemHammerRock = new List<Card>();
    public List<Card> TemWaterFire = new List<Card>();
    public List<Card> TemVine = new List<Card>();
    public Card TemCardBomb;
    public Card TemCardRocket;
}

/// <summary>
/// The board of the level in play. Its single instance is reached through the static field.
/// </summary>
public class CardBoard : MonoBehaviour
{
    public static CardBoard instance;

    public LevelConfig Config = new LevelConfig();
    public LevelStats Stats = new LevelStats();
    public int Level;
    public string SubLevel;
    public GameObject DeckGameObject;
    public List<Card> DeckVirado = new List<Card>();
    public List<Card> Mesa = new List<Card>();

    /// <summary>Seconds in play, counted in Update once Start has run.</summary>
    public float PlayTime;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        BoardTasks.instance.CreateTasks();
        PlayTime = 0;
    }

    void Update()
    {
        PlayTime += Time.deltaTime;
    }

    public bool PlayingAMaisDeUmSegundo()
    {
        return PlayTime > 1;
    }
}
