/*
 * Serializable list of booster names as strings, starting empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlayerLevelBoosters
{   
    public List<string> Boosters = new List<string>();  
}
