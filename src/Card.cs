using UnityEngine;

public enum CardType
{
    Normal,
    Key
}

[System.Serializable]
public class CardInfo
{
    public CardType CardType;
    public string Obstacle;
}

/// <summary>
/// A card on the table or the deck.
/// </summary>
public class Card : MonoBehaviour
{
    /// <summary>True while another card lies on top of this one.</summary>
    public bool ComCartaEmCima;
    public CardInfo Info = new CardInfo();
    public string Obstacle;
    public GameObject FireAnimation;
    public tk2dSprite frontSprite;
}
