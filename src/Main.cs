using UnityEngine;
using System.IO;

public enum Publisher
{
    IOS,
    GooglePlay
}

[System.Serializable]
public class MainConfig
{
    public Publisher Publisher;
}

/// <summary>
/// The game's own save, beside the player's.
/// </summary>
[System.Serializable]
public class GameSaveData
{
    public bool UnlockedGame;
}

[System.Serializable]
public class Player
{
    public PlayerSaveData SaveData = new PlayerSaveData();
}

/// <summary>
/// The game object that stays across scenes. Its single instance is reached through the static
/// field.
/// </summary>
public class Main : MonoBehaviour
{
    public static Main main;
    public MainConfig MainConfig = new MainConfig();
    public GameSaveData SaveData = new GameSaveData();
    public Player player = new Player();

    /// <summary>Seconds left during which the UI takes no clicks and no hints show.</summary>
    public float BlockedUITickCount;

    static string GameFile { get { return Path.Combine(Application.persistentDataPath, "game.json"); } }
    static string PlayerFile { get { return Path.Combine(Application.persistentDataPath, "player.json"); } }

    void Awake()
    {
        main = this;

        if (File.Exists(GameFile))
            SaveData = JsonUtility.FromJson<GameSaveData>(File.ReadAllText(GameFile));
        if (File.Exists(PlayerFile))
            player.SaveData = JsonUtility.FromJson<PlayerSaveData>(File.ReadAllText(PlayerFile));
    }

    void Update()
    {
        BlockedUITickCount -= Time.deltaTime;
        if (BlockedUITickCount < 0) BlockedUITickCount = 0;
    }

    public void SetBlockedUITickCount(float seconds)
    {
        BlockedUITickCount = seconds;
    }

    public void Save()
    {
        File.WriteAllText(GameFile, JsonUtility.ToJson(SaveData));
        File.WriteAllText(PlayerFile, JsonUtility.ToJson(player.SaveData));
    }
}
