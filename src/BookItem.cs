/// <summary>
/// An item kept in the player's book (PlayerSaveData.BookItems).
/// </summary>
[System.Serializable]
public class BookItem
{
}
