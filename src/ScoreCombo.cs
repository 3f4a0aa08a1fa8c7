using UnityEngine;

/// <summary>
/// The combo meter of the level. Its single instance is reached through the static field.
/// </summary>
public class ScoreCombo : MonoBehaviour
{
    public static ScoreCombo instance;

    void Awake()
    {
        instance = this;
    }
}
