using UnityEngine;

public enum LoadingStyle
{
    ScreenLoading
}

/// <summary>
/// Loads the scenes. Its single instance is reached through the static field.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading instance;

    void Awake()
    {
        instance = this;
    }

    public void LoadLevel(string scene, LoadingStyle style)
    {
        Application.LoadLevel(scene);
    }
}
