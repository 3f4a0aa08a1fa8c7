/// <summary>
/// The objective kinds a level can set; each one has its row text in the terms task1 to task19,
/// in this order.
/// </summary>
public enum TaskType
{
    ClearAllCards,
    CardsInaRow,
    CardsInaRowAscending,
    CardsInaRowDescending,
    ClubsInaRow,
    HeartsInaRow,
    SpadesInaRow,
    DiamondsInaRow,
    BlackCardsInaRow,
    RedCardsInaRow,
    NoMistakes,
    NoClubs,
    NoHearts,
    NoSpades,
    NoDiamonds,
    NoFacedCards,
    FacedCards,
    MinPoints,
    AlternatingColors
}
