using System;
using System.IO;
using System.Linq;
using I2.Loc;
using UnityEngine;
using Xunit;

// The engine's stand-in keeps its scene in static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds a fresh scene through the start's Scenes, with a save folder of its own, and
/// reads what the stand-ins print (sounds, billing) from the console.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Xunit makes a new class instance for each test, so every test gets a fresh 32-hex-digit
    /// folder name.
    /// </summary>
    readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Saved before the constructor redirects output, so Dispose can restore it.
    /// </summary>
    readonly TextWriter console = Console.Out;

    public GameTests() { Console.SetOut(output); }

    public void Dispose()
    {
        // Clearing comes before restoring the console, so the OnDisable/OnDestroy output still
        // lands in the captured writer. Emptying the static scene, routines and tweens keeps them
        // from reaching the next test.
        EngineHost.ClearScene();
        Console.SetOut(console);
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
    }

    /// <summary>
    /// Split gives one more piece than there are non-overlapping matches. For example, "ab ab"
    /// split on "ab" yields three pieces, so the count is 2. The count covers everything printed
    /// since the test began.
    /// </summary>
    int Printed(string text) => output.ToString().Split(text).Length - 1;

    /// <summary>
    /// Looks terms up through the localization manager, so assertions don't hard-code translated
    /// text.
    /// </summary>
    static string Term(string term) => LocalizationManager.GetTermTranslation(term);

    [Fact]
    public void ObjectivesBoard_RowsInOrder_EachMetTargetCompletesOnce()
    {
        Scenes.Open("level", saves);
        CardBoard board = Scenes.BuildLevel(7);
        board.Config.Tasks.ClearAllCards = true;
        board.Config.Tasks.MinScore = 5000;
        board.Config.Tasks.CardsInARow = 3;
        Scenes.Play(0.1f);
        BoardTasks tasks = BoardTasks.instance;
        Assert.Equal(new[] { TaskType.CardsInaRow, TaskType.MinPoints, TaskType.ClearAllCards },
            tasks.BoardTasksList.Select(t => t.TaskType));
        // The rows sit 40 units apart, starting at -25.
        Assert.Equal(new[] { -25f, -65f, -105f }, tasks.BoardTasksList.Select(t => t.transform.localPosition.y));
        Assert.Equal("Play 3 cards in a row (0/3)", tasks.BoardTasksList[0].label.text);
        Assert.Equal("0/3 cards in a row", tasks.labelTop.text);

        board.Stats.CardsInARow = 3;
        Scenes.Play(0.1f);
        // The underline is how labelTop shows a met target.
        Assert.Equal("<u>3/3 cards in a row</u>", tasks.labelTop.text);
        Assert.True(tasks.Glow.activeSelf);
        Scenes.Play(3f);
        Assert.Equal(1, Printed("[sound] Objective Completed Jingle"));
        // The first completed objective took the score from 0 to 600.
        Assert.Equal(600, board.Stats.Score);
        Assert.Equal("Score 600/5000", tasks.labelTop.text);
        Assert.False(tasks.AllCompleted());
        Assert.True(tasks.NeedWait());

        board.Stats.Score = 5000;
        // Score 5000 meets MinScore, and LevelCompleted is set as well; after that AllCompleted is
        // true.
        board.Stats.LevelCompleted = true;
        Scenes.Play(0.1f);
        Assert.True(tasks.AllCompleted());
        Assert.True(tasks.NeedWait());
        Scenes.Play(3f);
        Assert.False(tasks.NeedWait());
        Assert.Equal(3, Printed("[sound] Objective Completed Jingle"));
        // The two remaining objectives added 600 each: 5000 + 2 × 600 = 6200. The jingle count of
        // 3 above includes the one from the first objective.
        Assert.Equal(6200, board.Stats.Score);
    }

    [Fact]
    public void BoardToggle_OpensAndClosesToTheCodesSizes()
    {
        Scenes.Open("level", saves);
        Scenes.BuildLevel(7);
        Scenes.Play(0.1f);
        BoardTasks tasks = BoardTasks.instance;

        tasks.OpenClose();
        Scenes.Play(0.6f);
        Assert.True(tasks.isOpen);
        // The 0.6 s frame runs before the sizes are read.
        Assert.Equal((244f, 330f), (tasks.Board.dimensions.x, tasks.Board.dimensions.y));
        Assert.Equal((309f, -95f), (tasks.Collider.size.y, tasks.Collider.center.y));
        Assert.Equal((10f, 25f), (tasks.Panel.offsetMin.x, tasks.Panel.offsetMin.y));
        Assert.Equal(0f, tasks.transform.localPosition.z);

        tasks.OpenClose();
        Scenes.Play(0.6f);
        Assert.False(tasks.isOpen);
        // Closed is the shorter state: board height 330 → 120, collider height 309 → 140, collider
        // centre -95 → -10, panel bottom offset 25 → 175, and z 0 → 100.
        Assert.Equal((244f, 120f), (tasks.Board.dimensions.x, tasks.Board.dimensions.y));
        Assert.Equal((140f, -10f), (tasks.Collider.size.y, tasks.Collider.center.y));
        Assert.Equal((10f, 175f), (tasks.Panel.offsetMin.x, tasks.Panel.offsetMin.y));
        Assert.Equal(100f, tasks.transform.localPosition.z);
    }

    [Fact]
    public void TutorialHint_WaitsForDialogsAndBlock_ShowsOnce_RaisesAndLowersCards()
    {
        Main main = Scenes.Open("level", saves);
        CardBoard board = Scenes.BuildLevel(1);
        Card faceUp = Scenes.AddCard("faceUp", 0, -300);
        board.DeckVirado.Add(faceUp);
        Card free = Scenes.AddCard("free", 100, 100);
        board.Mesa.Add(free);
        Scenes.Play(0.1f);
        formMapHelp help = Level.instance.dialogHelp;

        // While the mistake dialog is open, three seconds pass without the hint appearing.
        Utils.ShowDialog(Level.instance.dialogMistake.gameObject);
        Scenes.Play(3f);
        Assert.False(help.gameObject.activeSelf);
        Level.instance.dialogMistake.Close();
        // Even after the dialog closes, the UI block for two ticks plus 1.5 s still holds the hint
        // back; it shows only after 2 more seconds.
        main.SetBlockedUITickCount(2);
        Scenes.Play(1.5f);
        Assert.False(help.gameObject.activeSelf);

        Scenes.Play(2f);
        Assert.True(help.gameObject.activeSelf);
        Assert.Equal(Term("help1"), help.label.text);
        Assert.True(main.player.SaveData.PlayerHelp.HelpLowerHigherCard);
        // While the hint is up, both cards are raised to world z -550; closing puts them back to
        // 0.
        Assert.Equal((-550f, -550f), (faceUp.transform.position.z, free.transform.position.z));
        // Close() without the argument leaves this hint open; only Close(true) shuts it.
        help.Close();
        Assert.True(help.gameObject.activeSelf);
        help.Close(true);
        Assert.False(help.gameObject.activeSelf);
        Assert.Equal((0f, 0f), (faceUp.transform.position.z, free.transform.position.z));
        main.Save();

        // A new Main on the same save folder reads the flag back, so after 4 s the hint is not
        // shown again.
        main = Scenes.Open("level", saves);
        board = Scenes.BuildLevel(1);
        board.DeckVirado.Add(Scenes.AddCard("faceUp", 0, -300));
        board.Mesa.Add(Scenes.AddCard("free", 100, 100));
        Scenes.Play(4f);
        Assert.True(main.player.SaveData.PlayerHelp.HelpLowerHigherCard);
        Assert.False(Level.instance.dialogHelp.gameObject.activeSelf);
    }

    [Fact]
    public void HelpDialog_ClosesOnlyWithItsCollider_CallsOnHelpClosedOnce()
    {
        Scenes.Open("level", saves);
        Scenes.BuildLevel(7);
        Scenes.Play(0.1f);
        formMapHelp help = Level.instance.dialogHelp;
        int calls = 0;

        // Shown without the collider flag, the dialog ignores Close() and never calls
        // OnHelpClosed.
        help.Show("no collider");
        help.OnHelpClosed = () => calls++;
        help.Close();
        Assert.True(help.gameObject.activeSelf);
        Assert.Equal(0, calls);

        // The third argument becomes the label's local y.
        help.Show("collider", true, 100);
        Assert.Equal(100f, help.label.transform.localPosition.y);
        help.OnHelpClosed = () => calls++;
        help.Close();
        // The second Close leaves the callback count at 1 and the modal list empty.
        help.Close();
        Assert.False(help.gameObject.activeSelf);
        Assert.Empty(Utils.ModalDialogs);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void FoundItem_SoundBySceneThenMovesRunsBothCallbacksAndHides()
    {
        foreach ((string scene, string sound) in new[] { ("map", "found_item_map"), ("level", "found_item") })
        {
            Scenes.Open(scene, saves);
            MapSprite item = Scenes.BuildMap();
            int calls = 0;
            item.Spawn(new Vector3(250, 120, 0), "key", () => calls++, () => calls += 10);
            // The trailing "(" keeps "found_item (" from matching "found_item_map (", because
            // output builds up across both loop passes.
            Assert.Equal(1, Printed($"[sound] {sound} ("));
            Scenes.Play(3.6f);
            // 11 = 1 + 10 proves each callback ran exactly once.
            Assert.Equal(11, calls);
            Assert.False(item.gameObject.activeSelf);
            Assert.Equal((250f, 120f), (item.transform.position.x, item.transform.position.y));
        }
    }

    [Fact]
    public void Paywall_BuyFailsUnpaid_OnlyASuccessUnlocksSavesAndLoadsMainMenu()
    {
        Main main = Scenes.Open("paywall", saves);
        PayWall wall = Scenes.BuildPayWall();
        Scenes.Play(0.1f);

        // A purchase started with Buy fails in this setup: the label shows the failure text, the
        // game stays locked and no save file is written.
        wall.Buy();
        Scenes.Play(1f);
        Assert.Equal(Term("purchasefailed"), wall.PleaseWaitBlackLabel.text);
        Assert.False(main.SaveData.UnlockedGame);
        Assert.False(File.Exists(Path.Combine(saves, "game.json")));

        // Only the success event for this SKU unlocks the game. It writes game.json at once, while
        // the main-menu load waits for later frames.
        OpenIABEventManager.RaisePurchaseSucceeded(new OnePF.Purchase { Sku = "ftdotd_unlockalllevels" });
        Assert.True(main.SaveData.UnlockedGame);
        Assert.Contains("\"UnlockedGame\":true", File.ReadAllText(Path.Combine(saves, "game.json")));
        Assert.Equal("paywall", Application.loadedLevelName);
        Scenes.Play(2f);
        Assert.Equal("mainmenu", Application.loadedLevelName);
    }

    [Fact]
    public void SaveData_ANewMainReadsBackTheSave_LevelFindsTheSameProgress()
    {
        Main main = Scenes.Open("mainmenu", saves);
        Scenes.Play(Scenes.Frame);
        LevelProgress fifth = main.player.SaveData.Level(5);
        fifth.Stars = 3;
        // Level(5) returns the same object each time, so edits to it persist.
        Assert.Same(fifth, main.player.SaveData.Level(5));
        main.player.SaveData.PlayerHelp.Bomb = true;
        main.SaveData.UnlockedGame = true;
        main.Save();

        main = Scenes.Open("mainmenu", saves);
        Scenes.Play(Scenes.Frame);
        Assert.True(main.SaveData.UnlockedGame);
        Assert.True(main.player.SaveData.PlayerHelp.Bomb);
        Assert.Equal(3, main.player.SaveData.Level(5).Stars);
        // Progress holds a single entry, because level 5 was the only level requested.
        Assert.Single(main.player.SaveData.Progress);
    }

    [Fact]
    public void Hints_DueOnTheSameFrame_ShowOneAfterTheOther()
    {
        Main main = Scenes.Open("level", saves);
        CardBoard board = Scenes.BuildLevel(7);
        // One star plus hammer/rock, water, vine and bomb cards make every hint below due
        // together.
        board.Stats.TotalStars = 1;
        board.Stats.TemHammerRock.AddRange(new[] { Scenes.AddCard("hammer", -100, 0), Scenes.AddCard("rock", -200, 0) });
        Card water = Scenes.AddCard("water", 200, 0);
        water.Info.Obstacle = "water";
        board.Stats.TemWaterFire.Add(water);
        Card vine = Scenes.AddCard("vine", 0, 0);
        board.Stats.TemVine.Add(vine);
        board.Stats.TemCardBomb = Scenes.AddCard("bomb", 100, 0);
        Scenes.Play(2.5f);
        formMapHelp help = Level.instance.dialogHelp;

        Assert.Equal(Term("help2"), help.label.text);
        // The first hint raises the score combo, and closing it lowers it again.
        Assert.Equal(-550f, ScoreCombo.instance.transform.position.z);
        help.Close();
        Assert.Equal(0f, ScoreCombo.instance.transform.position.z);

        // A level with two hammer/rock cards, and water with no fire: each hint raises what it has.
        Scenes.Play(0.1f);
        Assert.Equal(Term("helphammerrock"), help.label.text);
        Assert.Equal(new[] { -550f, -550f }, board.Stats.TemHammerRock.Select(c => c.transform.position.z));
        help.Close();
        Assert.Equal(new[] { 0f, 0f }, board.Stats.TemHammerRock.Select(c => c.transform.position.z));
        Scenes.Play(0.1f);
        Assert.Equal(Term("helpwaterfire"), help.label.text);
        // Water is raised to -520, not the -550 the other cards use.
        Assert.Equal(-520f, water.transform.position.z);
        help.Close();
        Assert.Equal(0f, water.transform.position.z);

        Scenes.Play(0.1f);
        Assert.Equal(Term("helpvine"), help.label.text);
        Assert.Equal(-550f, vine.transform.position.z);
        // The Bomb flag is still false while the vine hint is up, before the bomb hint has shown.
        Assert.False(main.player.SaveData.PlayerHelp.Bomb);
        help.Close();
        Assert.Equal(0f, vine.transform.position.z);

        Scenes.Play(0.1f);
        Assert.Equal(Term("helpbomb"), help.label.text);
        // The bomb is brought forward by its sprite's SortingOrder rather than by z.
        Assert.Equal(100, board.Stats.TemCardBomb.frontSprite.SortingOrder);
        help.Close();
        Assert.Equal(0, board.Stats.TemCardBomb.frontSprite.SortingOrder);
    }

    [Fact]
    public void MistakeDialog_ShowsOnceForAMistake()
    {
        Scenes.Open("level", saves);
        CardBoard board = Scenes.BuildLevel(7);
        board.Config.Tasks.NoErrors = true;
        Scenes.Play(0.1f);

        // One mistake on a level with the NoErrors task opens the dialog.
        board.Stats.Mistakes = 1;
        Scenes.Play(0.1f);
        formMistake dialog = Level.instance.dialogMistake;
        Assert.True(dialog.gameObject.activeSelf);
        dialog.Close();
        // After Close, another second passes and the dialog stays shut, so it is not reopened for
        // the same mistake.
        Scenes.Play(1f);
        Assert.False(dialog.gameObject.activeSelf);
    }

    [Fact]
    public void TaskTexts_TakeTheirNumbersInTheOrderBoardTaskPasses()
    {
        Scenes.Open("level", saves);
        CardBoard board = Scenes.BuildLevel(7);
        board.Config.Tasks.CardsInARow = 5;
        board.Config.Tasks.HeartsInaRow = 4;
        board.Config.Tasks.MinScore = 900;
        board.Stats.CardsInARow = 2;
        board.Stats.HeartsInaRow = 1;
        board.Stats.Score = 300;
        Scenes.Play(0.1f);

        // Each task contributes its current value and target in the order it was set up, in both
        // the short and the full text.
        Assert.Equal(new[] { "2/5 cards in a row", "1/4 hearts in a row", "Score 300/900" },
            BoardTasks.instance.BoardTasksList.Select(t => t.Text));
        Assert.Equal(new[] { "Play 5 cards in a row (2/5)", "Play 4 hearts in a row (1/4)", "Reach a score of 900 (now 300)" },
            BoardTasks.instance.BoardTasksList.Select(t => t.TextFull));
    }

    [Fact]
    public void Boosters_TotalUnlockedCountsTheUnlockedOnes()
    {
        // A new PlayerBoosters has nothing unlocked; three flags set give 3.
        Assert.Equal(0, new PlayerBoosters().TotalUnlocked());
        Assert.Equal(3, new PlayerBoosters { ShuffleUnlocked = true, SwordUnlocked = true, CannonUnlocked = true }.TotalUnlocked());
    }
}
