using UnityEngine;

/// <summary>
/// The level scene, holding its dialogs. Its single instance is reached through the static field.
/// </summary>
public class Level : MonoBehaviour
{
    public static Level instance;
    public formMapHelp dialogHelp;
    public formMistake dialogMistake;

    void Awake()
    {
        instance = this;
    }
}
