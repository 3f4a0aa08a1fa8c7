/// <summary>
/// A card kept in the player's save (PlayerSaveData.PowerUps).
/// </summary>
[System.Serializable]
public class CardSave
{
}
