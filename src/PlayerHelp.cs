/*
 * Serializable set of independent help flags held by PlayerSaveData, each defaulting to false.
 */
using UnityEngine;

[System.Serializable]
public class PlayerHelp
{
    public bool HelpLowerHigherCard;
    public bool GoldenSkull;
    public bool Book;
    public bool Deck;
    public bool Bomb;
    public bool Rocket;
    public bool KeyLock;
    public bool HammerRock;
    public bool WaterFire;
    public bool Vine;
    public bool FirstMistake;
    public bool Task1;
    public bool Task2;
}
