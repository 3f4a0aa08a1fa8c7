// The start: plays Unity's part through Scenes (builds the scenes, runs frames, makes the clicks)
// and prints what the game shows in each of its parts. Lines in [brackets] come from the
// stand-ins: sounds, billing, scene loads.
using System;
using System.IO;
using UnityEngine;

string saves = Path.Combine(Path.GetTempPath(), "game-example");
if (Directory.Exists(saves)) Directory.Delete(saves, true);

void Title(string title) { Console.WriteLine(); Console.WriteLine("== " + title + " =="); }
void Say(string line) { Console.WriteLine("  " + line); }
// Scenes.Play runs Math.Round(seconds / (1/60)) frames of 1/60 s each: Play(0.1f) runs 6 frames,
// Play(2.2f) runs 132 and Play(2.5f) runs 150.
void Play(float seconds) { Scenes.Play(seconds); }

// 1. Objectives board
Title("1. Objectives board");
// Each part opens its scene with its own save subfolder; Open also empties Utils.ModalDialogs and
// makes a fresh Main, so nothing an earlier part opened or saved is counted here.
Scenes.Open("level", Path.Combine(saves, "board"));
CardBoard board = Scenes.BuildLevel(7);
// The targets go in before the first Play, as BuildLevel requires, because CardBoard.Start is what
// calls BoardTasks.instance.CreateTasks; four targets are set here: a run of 3 cards, a run of 2
// hearts, 1500 points and clearing all cards.
board.Config.Tasks.CardsInARow = 3;
board.Config.Tasks.HeartsInaRow = 2;
board.Config.Tasks.MinScore = 1500;
board.Config.Tasks.ClearAllCards = true;
Play(0.1f);
BoardTasks tasks = BoardTasks.instance;
void Rows() { foreach (BoardTask t in tasks.BoardTasksList) Say($"row at y {t.transform.localPosition.y}: {t.label.text}"); }
void Headline() { Say($"headline: {tasks.labelTop.text} | score {board.Stats.Score}"); }
Rows();
Headline();
Say("play: 2 cards in a row");
// The play is acted out by writing LevelStats counts directly, and each Headline is read only
// after Play has run frames, so the tasks have had frames in which to see the new count.
board.Stats.CardsInARow = 2;
Play(0.1f);
Headline();
Say("play: 3 cards in a row");
// The run now equals the CardsInARow target of 3, where the run of 2 just before stayed short of
// it.
board.Stats.CardsInARow = 3;
Play(0.1f);
Headline();
Say($"glow shown: {tasks.Glow.activeSelf}");
Play(2.2f);
// ScoreBonusText.Spawn adds its points to Stats.Score and shows "+points" rising 100 units over 1
// s before it hides, so the scores printed from here on can hold bonuses beyond the points added
// by hand.
Say($"bonus text: {ScoreBonusText.instance.label.text}, shown {ScoreBonusText.instance.label.gameObject.activeSelf}");
Play(0.2f);
Headline();
Say("play: 2 hearts in a row, then 300 points");
board.Stats.HeartsInaRow = 2;
// Setting the run back to 0 breaks it, while the hearts run matches its target of 2.
board.Stats.CardsInARow = 0;
Play(2.5f);
// The 300 is added to whatever Score already holds, bonuses included, and MinScore is 1500, so
// whether that target is met depends on the earlier bonuses.
board.Stats.Score += 300;
Play(0.1f);
Headline();
Play(2.5f);
Rows();
Say($"all completed: {tasks.AllCompleted()}");
Say("play: the last card is cleared");
board.Stats.LevelCompleted = true;
Play(0.1f);
Headline();
Say($"all completed: {tasks.AllCompleted()}, need wait: {tasks.NeedWait()}");
Play(3f);
Say($"3 s later, need wait: {tasks.NeedWait()} | score {board.Stats.Score}");

// 2. Board toggle
Title("2. Board toggle");
void Box(string state)
{
    Say($"{state}: board {tasks.Board.dimensions}, collider {tasks.Collider.size} at {tasks.Collider.center}, " +
        $"panel inset {tasks.Panel.offsetMin}, board at {tasks.transform.localPosition}");
}
Box("closed");
// OpenClose is called twice with 0.6 s (36 frames) after each call, so Box prints closed, opened
// and closed again for comparison.
tasks.OpenClose();
Play(0.6f);
Box("opened");
tasks.OpenClose();
Play(0.6f);
Box("closed");

// 3. Tutorial hints
Title("3. Tutorial hints");
// Main is kept from this Open because Main.Save, called at the end of this part, writes
// player.json into this part's save subfolder.
Main main = Scenes.Open("level", Path.Combine(saves, "hints"));
board = Scenes.BuildLevel(1);
board.Config.Tasks.NoErrors = true;
Card faceUp = Scenes.AddCard("7 of hearts", 0, -300);
board.DeckVirado.Add(faceUp);
Card covered = Scenes.AddCard("5 of clubs", -100, 100);
// ComCartaEmCima marks a card lying under another one, so covered differs from free only in this
// flag.
covered.ComCartaEmCima = true;
Card free = Scenes.AddCard("8 of spades", 100, 100);
board.Mesa.AddRange(new[] { covered, free });
Card key = Scenes.AddCard("key", -200, 0);
// The key's type goes on its CardInfo, but the lock goes in Card.Obstacle rather than
// Info.Obstacle; both cards then go into TemCardKeyLock, the list of special cards that the hints
// point at.
key.Info.CardType = CardType.Key;
Card locked = Scenes.AddCard("locked 9 of clubs", 200, 0);
locked.Obstacle = "lock";
board.Stats.TemCardKeyLock.AddRange(new[] { key, locked });
Say("play: a mistake on a level that allows none");
// NoErrors was set on this level, so a single mistake is enough for the level to react; 2.5 s runs
// 150 frames.
board.Stats.Mistakes = 1;
Play(2.5f);
formMapHelp help = Level.instance.dialogHelp;
// formMistake.Show goes through Utils.ShowDialog, so while the mistake dialog is open it is
// counted in ModalDialogs.
Say($"mistake dialog open: {Level.instance.dialogMistake.gameObject.activeSelf}, dialogs open: {Utils.ModalDialogs.Count}");
Say($"help shown while it is open: {help.gameObject.activeSelf}");
Say("click: close the mistake dialog");
// formMistake.Close goes through Utils.CloseDialog, which drops the dialog from ModalDialogs and
// hides it; 72 frames then run before it is checked again.
Level.instance.dialogMistake.Close();
Play(1.2f);
Say($"mistake dialog open again: {Level.instance.dialogMistake.gameObject.activeSelf}");
void Cards() { Say($"z: face-up {faceUp.transform.position.z}, free {free.transform.position.z}, covered {covered.transform.position.z}, key {key.transform.position.z}, lock {locked.transform.position.z}"); }
Say($"help shown: {help.label.text} (text at y {help.label.transform.localPosition.y})");
Say($"arrow shown: {LevelHelp.instance.ArrowHelp.gameObject.activeSelf} at {LevelHelp.instance.ArrowHelp.transform.position}, scale {LevelHelp.instance.ArrowHelp.transform.localScale}");
Cards();
Say("click: the dialog's background");
help.Close();
Play(0.1f);
Say($"help still shown: {help.gameObject.activeSelf}");
Say("the hint closes itself: Close(true)");
help.Close(true);
Say($"help shown: {help.gameObject.activeSelf}");
Cards();
Play(0.1f);
Say($"next hint: {help.label.text} (text at y {help.label.transform.localPosition.y})");
Say($"arrows at {LevelHelp.instance.ArrowHelp.transform.position} and {LevelHelp.instance.ArrowHelp2.transform.position}");
Cards();
Say("click: the dialog's background");
help.Close();
Play(0.5f);
Say($"help shown: {help.gameObject.activeSelf}, arrows shown: {LevelHelp.instance.ArrowHelp.gameObject.activeSelf}, {LevelHelp.instance.ArrowHelp2.gameObject.activeSelf}");
Cards();
main.Save();
// Main.Save wrote player.SaveData as JSON to player.json under Application.persistentDataPath, the
// hints subfolder here, so reading it back shows which help flags were stored.
PlayerHelp saved = JsonUtility.FromJson<PlayerSaveData>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "player.json"))).PlayerHelp;
Say($"saved flags: HelpLowerHigherCard {saved.HelpLowerHigherCard}, KeyLock {saved.KeyLock}, Rocket {saved.Rocket}");

// 4. Help dialog
Title("4. Help dialog");
int closings = 0;
help.Show("A help without the close collider");
// Both handlers, this one and the one set after the second Show, add to the same counter, so the
// second print gives the total over both cases.
help.OnHelpClosed = () => closings++;
help.Close();
Say($"without the collider, after Close(): shown {help.gameObject.activeSelf}, OnHelpClosed calls {closings}");
help.Show("A help with the close collider", true, 100);
help.OnHelpClosed = () => closings++;
Say($"text at y {help.label.transform.localPosition.y}");
help.Close();
// A second Close on the same help shows whether OnHelpClosed fires once or twice.
help.Close();
Say($"with the collider, after Close() twice: shown {help.gameObject.activeSelf}, OnHelpClosed calls {closings}");

// 5. Found item
Title("5. Found item");
// The same item is spawned once in the map scene and once in the level; only the level passes an
// origin object, a chest card at (-150, 50), while the map passes null.
foreach (string scene in new[] { "map", "level" })
{
    Scenes.Open(scene, Path.Combine(saves, "map"));
    MapSprite item = Scenes.BuildMap();
    GameObject origin = scene == "map" ? null : Scenes.AddCard("chest", -150, 50).gameObject;
    item.Spawn(new Vector3(250, 120, 0), "golden_key", () => Say("callback 1: the item goes into the book"),
        () => Say("callback 2: the map is told"), origin);
    Say($"in {scene}: sprite {item.Sprite.spriteName} at {item.transform.position}, scale {item.transform.localScale}");
    // The plays of 1.1, 2.15 and 0.4 s run 66, 129 and 24 frames, catching the item grown, moving
    // and ended.
    Play(1.1f);
    Say($"grown: scale {item.transform.localScale}");
    Play(2.15f);
    Say($"moving: at {item.transform.position}, scale {item.transform.localScale}");
    Play(0.4f);
    Say($"ended: at {item.transform.position}, shown {item.gameObject.activeSelf}");
}

// 6. Paywall
Title("6. Paywall");
PayWall wall = null;
// Both publishers are opened in turn, and wall keeps the last one, the IOS paywall, for the rest
// of this part.
foreach (Publisher publisher in new[] { Publisher.GooglePlay, Publisher.IOS })
{
    Scenes.Open("paywall", Path.Combine(saves, "paywall"), publisher);
    wall = Scenes.BuildPayWall();
    Play(0.1f);
    Say($"{publisher}: \"already purchased\" button shown: {wall.btAlready.activeSelf}");
}
Play(3f);
Say($"bottom bar at y {wall.BottomBar.transform.position.y}, screen 1 alpha {wall.Screen1.color.a}");
Say("click: Buy");
wall.Buy();
// BlockedUITickCount is read right after Buy, before any frame; Main.Update then lowers it by each
// frame's deltaTime and stops it at 0.
Say($"{wall.PleaseWaitBlackLabel.text} (UI blocked for {Main.main.BlockedUITickCount} s)");
Play(1f);
Say($"{wall.PleaseWaitBlackLabel.text} | game unlocked: {Main.main.SaveData.UnlockedGame}");
Play(6.5f);
Say($"panel scale {wall.PleaseWaitBlack.transform.parent.localScale}");
Say("click: Already purchased");
wall.AlreadyPurchased();
Say(wall.PleaseWaitBlackLabel.text);
Play(1f);
Say($"{wall.PleaseWaitBlackLabel.text} | game unlocked: {Main.main.SaveData.UnlockedGame}");
Play(6.5f);
Say("click: Not now");
wall.NotNow();
Say($"scene: {Application.loadedLevelName}");

// 7. Save data
Title("7. Save data");
main = Scenes.Open("mainmenu", Path.Combine(saves, "save"));
// Scenes.Frame as the length runs exactly one frame.
Play(Scenes.Frame);
PlayerSaveData data = main.player.SaveData;
LevelProgress third = data.Level(3);
third.Played = true;
third.Stars = 2;
Say($"Level(3) again gives the same progress: {ReferenceEquals(third, data.Level(3))}; levels kept: {data.Progress.Count}");
data.Level(4);
Say($"Level(4) adds one: levels kept {data.Progress.Count}, level 4 locked {data.Level(4).Locked}");
data.Boosters.JokerUnlocked = true;
data.Boosters.UndoUnlocked = true;
data.Boosters.CannonUnlocked = true;
Say($"boosters unlocked: {data.Boosters.TotalUnlocked()}");
// Save writes game.json and player.json into this part's subfolder, and the loop prints every file
// found there with its full text.
main.Save();
foreach (string file in Directory.GetFiles(Application.persistentDataPath))
    Say($"{Path.GetFileName(file)}: {File.ReadAllText(file)}");
