using UnityEngine;
using TMPro;

/// <summary>
/// Unity's part: builds the objects that the game's scenes hold, with the fields the scene files
/// would set, and runs frames through the engine's stand-in. The start and the tests share it.
/// </summary>
public static class Scenes
{
    public const float Frame = 1 / 60f;

    /// <summary>Empties the scene and opens the named one, with the object that stays across
    /// scenes (Main, Loading). Saves go to the given folder.</summary>
    public static Main Open(string scene, string saveFolder, Publisher publisher = Publisher.IOS)
    {
        EngineHost.ClearScene();
        Utils.ModalDialogs.Clear();
        Application.persistentDataPath = saveFolder;
        Application.LoadLevel(scene);
        GameObject go = new GameObject("Main");
        go.AddComponent<Loading>();
        Main main = go.AddComponent<Main>();
        main.MainConfig.Publisher = publisher;
        return main;
    }

    /// <summary>Runs frames for the given seconds.</summary>
    public static void Play(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds / Frame); i++) EngineHost.RunFrame(Frame);
    }

    static T Make<T>(string name, Transform parent, float x = 0, float y = 0, bool active = true) where T : Component
    {
        GameObject go = new GameObject(name, typeof(T));
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go.GetComponent<T>();
    }

    /// <summary>The level scene: the board with the level's targets, the objectives board with its
    /// row prefab, the help and mistake dialogs, the hints, the combo meter and the bonus text.
    /// Set the targets on the returned board before the first frame.</summary>
    public static CardBoard BuildLevel(int level, string subLevel = "a")
    {
        Level scene = Make<Level>("Level", null);
        scene.dialogHelp = Make<formMapHelp>("HelpDialog", null, active: false);
        Make<tk2dUIItem>("Black", scene.dialogHelp.transform).gameObject
            .AddComponent<BoxCollider>().center = new Vector3(0, 0, -0.19f);
        scene.dialogHelp.label = Make<TextMeshPro>("Text", scene.dialogHelp.transform);
        scene.dialogMistake = Make<formMistake>("MistakeDialog", null, active: false);

        CardBoard board = Make<CardBoard>("CardBoard", null);
        board.Level = level;
        board.SubLevel = subLevel;
        board.DeckGameObject = Make<Transform>("Deck", null, 0, -300).gameObject;

        BoardTasks tasks = Make<BoardTasks>("BoardTasks", null, 123, -57);
        tasks.transform.Translate(0, 0, 100);
        tasks.MinSize = 120;
        tasks.MaxSize = 330;
        tasks.Board = Make<tk2dSlicedSprite>("Board", tasks.transform);
        tasks.Collider = tasks.gameObject.AddComponent<BoxCollider>();
        tasks.Panel = Make<RectTransform>("Panel", tasks.transform);
        tasks.Panel.offsetMin = new Vector2(10, 175);
        tasks.labelTop = Make<TextMeshProUGUI>("Headline", tasks.transform, 0, 40);
        tasks.Glow = Make<Transform>("Glow", tasks.transform, active: false).gameObject;

        BoardTask row = Make<BoardTask>("Task", null);
        row.label = Make<TextMeshProUGUI>("Label", row.transform);
        EngineHost.AddResource("Prefabs/Task", row.gameObject);

        Make<ScoreCombo>("ScoreCombo", null, 300, 400);
        ScoreBonusText bonus = Make<ScoreBonusText>("ScoreBonus", null);
        bonus.label = Make<TextMeshPro>("Text", bonus.transform, active: false);

        LevelHelp help = Make<LevelHelp>("LevelHelp", null);
        help.ArrowHelp = Make<tk2dSprite>("Arrow", null, active: false);
        help.ArrowHelp2 = Make<tk2dSprite>("Arrow2", null, active: false);
        return board;
    }

    /// <summary>A card of the level at the given place.</summary>
    public static Card AddCard(string name, float x, float y)
    {
        Card card = Make<Card>(name, null, x, y);
        card.frontSprite = card.gameObject.AddComponent<tk2dSprite>();
        card.frontSprite.SetSprite(name);
        return card;
    }

    /// <summary>The map's found-item sprite, hidden until it is spawned.</summary>
    public static MapSprite BuildMap()
    {
        MapSprite item = Make<MapSprite>("FoundItem", null, active: false);
        item.Sprite = item.gameObject.AddComponent<tk2dSprite>();
        return item;
    }

    /// <summary>The paywall scene: the ribbons and screens of its slideshow, the bottom bar with
    /// its buttons, and the "please wait" panel.</summary>
    public static PayWall BuildPayWall()
    {
        PayWall wall = Make<PayWall>("PayWall", null);
        wall.Ribbon1 = Make<Transform>("Ribbon1", null).gameObject;
        wall.Ribbon2 = Make<Transform>("Ribbon2", null).gameObject;
        wall.Ribbon3 = Make<Transform>("Ribbon3", null).gameObject;
        wall.Ribbon4 = Make<Transform>("Ribbon4", null).gameObject;
        wall.Ribbon5 = Make<Transform>("Ribbon5", null).gameObject;
        wall.Screen1 = Make<SpriteRenderer>("Screen1", null);
        wall.Screen2 = Make<SpriteRenderer>("Screen2", null);
        wall.Screen3 = Make<SpriteRenderer>("Screen3", null);
        wall.Screen4 = Make<SpriteRenderer>("Screen4", null);
        wall.Screen5 = Make<SpriteRenderer>("Screen5", null);
        wall.Screen6 = Make<SpriteRenderer>("Screen6", null);
        wall.Screen7 = Make<SpriteRenderer>("Screen7", null);
        wall.Screen8 = Make<SpriteRenderer>("Screen8", null);
        wall.Screen9 = Make<SpriteRenderer>("Screen9", null);
        wall.BottomBar = Make<Transform>("BottomBar", null, 0, -300).gameObject;
        wall.btAlready = Make<Transform>("btAlready", wall.BottomBar.transform).gameObject;
        Transform wait = Make<Transform>("PleaseWait", null, active: false);
        wall.PleaseWaitBlack = Make<SpriteRenderer>("PleaseWaitBlack", wait);
        wall.PleaseWaitBlackLabel = Make<TextMeshPro>("PleaseWaitLabel", wait);
        wall.Black = Make<SpriteRenderer>("Black", null);
        return wall;
    }
}
