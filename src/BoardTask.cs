/*
 * Represents one level goal on the task board. It builds the goal's localized short and full text,
 * tests the goal against live counters on CardBoard.instance, and marks itself completed. NewTask
 * spawns the row under BoardTasks.instance.Panel, stacks it below the rows already there and
 * registers it in BoardTasksList. From then on, each FixedUpdate runs Configure and then
 * CheckTask, so the text is rebuilt every physics step from the Config.Tasks targets and the Stats
 * counters. The first real completion fires the Completed setter's jingle and glow, and Update
 * then measures how long the task has been completed.
 */
using DarkTonic.MasterAudio;
using I2.Loc;
using TMPro;
using UnityEngine;

/// <summary>
/// Every method here reads CardBoard.instance and BoardTasks.instance without a null check, so both
/// must exist before a task is created, configured or completed.
/// </summary>
public class BoardTask : MonoBehaviour
{
    /// <summary>
    /// Set by NewTask. It selects the branch in both Configure and CheckTask. A value with no
    /// branch leaves Text, TextFull and the completion state as they were.
    /// </summary>
    public TaskType TaskType;
    /// <summary>
    /// Must be assigned on the prefab, because Configure writes to it on every call, including the
    /// one made inside NewTask.
    /// </summary>
    public TextMeshProUGUI label;
    /// <summary>
    /// Backing field for Completed. Writing it directly, as NewTask does, skips the jingle and glow
    /// that the property setter triggers.
    /// </summary>
    public bool _completed;
    /// <summary>
    /// Short text for the board's top label, which BoardTasks.FixedUpdate copies; Configure
    /// rebuilds it.
    /// </summary>
    public string Text;
    /// <summary>
    /// Full text shown on this row's own label; Configure rebuilds it.
    /// </summary>
    public string TextFull;
    /// <summary>
    /// Seconds, not frames, summed from Time.deltaTime in Update while the task is completed.
    /// BoardTasks compares it with 2 to pick the headline and with 3 in NeedWait.
    /// </summary>
    public float CompletedTickCount;

    public bool Completed
    {
        get => _completed;

        set
        {
            // Effects fire only on a false-to-true change, so CheckTask can assign true on every
            // physics step without replaying the jingle or restarting the glow. Assigning false
            // just clears the flag without any effect.
            if (value && !_completed)
            {
                // The sound is requested by its MasterAudio sound group name, so the group must
                // exist under exactly this name in the audio setup.
                MasterAudio.PlaySound("Objective Completed Jingle");

                // Reached through the static instance, so BoardTasks must have run Awake before
                // any task completes.
                BoardTasks.instance.GlowNow();
            }

            // Assigned after the test so the comparison above sees the previous value; assigning
            // first would make the change undetectable.
            _completed = value;
        }
    }

    /// <summary>
    /// Fades in music in playlist after task was completed
    /// </summary>
    public void FadeInMusic()
    {
        // Brings every MasterAudio playlist to volume 1 over 0.5 seconds.
        MasterAudio.FadeAllPlaylistsToVolume(1, 0.5f);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The counter only advances while completed. A task that is not completed keeps whatever
        // count it already has, which is what BoardTasks.NeedWait reads.
        if (Completed)
        {
            CompletedTickCount += Time.deltaTime;
        }
    }

    /// <summary>
    /// Creates new task
    /// </summary>
    /// <param name="_task">Task type</param>
    static public void NewTask(TaskType _task)
    {
        // Loads the task prefab from Resources by path and takes its BoardTask component; the cast
        // requires the loaded asset to be a GameObject.
        BoardTask task = ((GameObject) Instantiate(Resources.Load("Prefabs/Task"))).GetComponent<BoardTask>();
        task.transform.SetParent(BoardTasks.instance.Panel.transform);
        // The new row is already a child here, so childCount - 1 is its zero-based index. Rows sit
        // 40 units apart starting at -25: the first at -25, the second at -65, the third at -105.
        task.transform.localPosition = new Vector3(0, -25 - 40 * (BoardTasks.instance.Panel.transform.childCount - 1), 0);
        task.TaskType = _task;
        // Builds Text, TextFull and the label straight away so the row shows text before its first
        // FixedUpdate.
        task.Configure();
        // Cleared through the field rather than the property, so creating a task never plays the
        // jingle or triggers the glow.
        task._completed = false;
        // List order equals creation order, which is the order BoardTasks scans for the headline,
        // for AllCompleted and for NeedWait.
        BoardTasks.instance.BoardTasksList.Add(task);
    }

    /// <summary>
    /// Configures task
    /// </summary>
    void Configure()
    {
        // Most counter goals pass three strings to their localized term: target, progress, target.
        // Progress is the live stat until the task completes and the target afterwards. For
        // example, with a target of 4, the progress slot stays "4" once done, even if the live
        // stat later changes.
        switch (TaskType)
        {
            // Goals without a counter use their plain terms; nothing is formatted into them.
            case TaskType.ClearAllCards:
                Text = LocalizationManager.GetTermTranslation("task1");
                TextFull = LocalizationManager.GetTermTranslation("task1_full");
                break;

            case TaskType.CardsInaRow:
                // Here the short term takes progress first. With a target of 5, a live stat of 3
                // and the task open, Text gets ("3", "5", "5") while TextFull gets ("5", "3",
                // "5"). The task2 and task2_full terms must place their placeholders to match
                // these orders.
                Text = string.Format(LocalizationManager.GetTermTranslation("task2"),
                    _completed
                        ? CardBoard.instance.Config.Tasks.CardsInARow.ToString()
                        : CardBoard.instance.Stats.CardsInARow.ToString(),
                    CardBoard.instance.Config.Tasks.CardsInARow.ToString(),
                    CardBoard.instance.Config.Tasks.CardsInARow.ToString());
                // TextFull keeps the target, progress, target layout used by the other counter
                // goals; only the short Text above swaps the first two.
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task2_full"),
                    CardBoard.instance.Config.Tasks.CardsInARow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.CardsInARow.ToString()
                        : CardBoard.instance.Stats.CardsInARow.ToString(),
                    CardBoard.instance.Config.Tasks.CardsInARow.ToString());
                break;

            case TaskType.CardsInaRowAscending:
                // From this branch on, both strings use the target-first order.
                Text = string.Format(LocalizationManager.GetTermTranslation("task3"),
                    CardBoard.instance.Config.Tasks.CardsInARowAscending.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.CardsInARowAscending.ToString()
                        : CardBoard.instance.Stats.CardsInARowAscending.ToString(),
                    CardBoard.instance.Config.Tasks.CardsInARowAscending.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task3_full"),
                    CardBoard.instance.Config.Tasks.CardsInARowAscending.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.CardsInARowAscending.ToString()
                        : CardBoard.instance.Stats.CardsInARowAscending.ToString(),
                    CardBoard.instance.Config.Tasks.CardsInARowAscending.ToString());
                break;

            case TaskType.CardsInaRowDescending:
                Text = string.Format(LocalizationManager.GetTermTranslation("task4"),
                    CardBoard.instance.Config.Tasks.CardsInARowDescending.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.CardsInARowDescending.ToString()
                        : CardBoard.instance.Stats.CardsInARowDescending.ToString(),
                    CardBoard.instance.Config.Tasks.CardsInARowDescending.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task4_full"),
                    CardBoard.instance.Config.Tasks.CardsInARowDescending.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.CardsInARowDescending.ToString()
                        : CardBoard.instance.Stats.CardsInARowDescending.ToString(),
                    CardBoard.instance.Config.Tasks.CardsInARowDescending.ToString());
                break;

            // The four suit streak branches differ only in their term keys and in the pair of
            // counters they read.
            case TaskType.ClubsInaRow:
                Text = string.Format(LocalizationManager.GetTermTranslation("task5"),
                    CardBoard.instance.Config.Tasks.ClubsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.ClubsInaRow.ToString()
                        : CardBoard.instance.Stats.ClubsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.ClubsInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task5_full"),
                    CardBoard.instance.Config.Tasks.ClubsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.ClubsInaRow.ToString()
                        : CardBoard.instance.Stats.ClubsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.ClubsInaRow.ToString());
                break;

            case TaskType.HeartsInaRow:
                Text = string.Format(LocalizationManager.GetTermTranslation("task6"),
                    CardBoard.instance.Config.Tasks.HeartsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.HeartsInaRow.ToString()
                        : CardBoard.instance.Stats.HeartsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.HeartsInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task6_full"),
                    CardBoard.instance.Config.Tasks.HeartsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.HeartsInaRow.ToString()
                        : CardBoard.instance.Stats.HeartsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.HeartsInaRow.ToString());
                break;

            case TaskType.SpadesInaRow:
                Text = string.Format(LocalizationManager.GetTermTranslation("task7"),
                    CardBoard.instance.Config.Tasks.SpadesInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.SpadesInaRow.ToString()
                        : CardBoard.instance.Stats.SpadesInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.SpadesInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task7_full"),
                    CardBoard.instance.Config.Tasks.SpadesInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.SpadesInaRow.ToString()
                        : CardBoard.instance.Stats.SpadesInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.SpadesInaRow.ToString());
                break;

            case TaskType.DiamondsInaRow:
                Text = string.Format(LocalizationManager.GetTermTranslation("task8"),
                    CardBoard.instance.Config.Tasks.DiamondsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.DiamondsInaRow.ToString()
                        : CardBoard.instance.Stats.DiamondsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.DiamondsInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task8_full"),
                    CardBoard.instance.Config.Tasks.DiamondsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.DiamondsInaRow.ToString()
                        : CardBoard.instance.Stats.DiamondsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.DiamondsInaRow.ToString());
                break;

            // The black and red streak goals mirror each other, each reading its own counter pair.
            case TaskType.BlackCardsInaRow:
                Text = string.Format(LocalizationManager.GetTermTranslation("task9"),
                    CardBoard.instance.Config.Tasks.BlackCardsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.BlackCardsInaRow.ToString()
                        : CardBoard.instance.Stats.BlackCardsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.BlackCardsInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task9_full"),
                    CardBoard.instance.Config.Tasks.BlackCardsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.BlackCardsInaRow.ToString()
                        : CardBoard.instance.Stats.BlackCardsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.BlackCardsInaRow.ToString());
                break;

            case TaskType.RedCardsInaRow:
                Text = string.Format(LocalizationManager.GetTermTranslation("task10"),
                    CardBoard.instance.Config.Tasks.RedCardsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.RedCardsInaRow.ToString()
                        : CardBoard.instance.Stats.RedCardsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.RedCardsInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task10_full"),
                    CardBoard.instance.Config.Tasks.RedCardsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.RedCardsInaRow.ToString()
                        : CardBoard.instance.Stats.RedCardsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.RedCardsInaRow.ToString());
                break;

            // Uses plain terms. Progress for this goal lives in Stats.Mistakes and
            // Stats.NoMistakes, which CheckTask handles.
            case TaskType.NoMistakes:
                Text = LocalizationManager.GetTermTranslation("task11");
                TextFull = LocalizationManager.GetTermTranslation("task11_full");
                break;

            // The "No" goals follow the same pattern on their own NoXInaRow counters, so their
            // progress slot also switches to the target once completed.
            case TaskType.NoClubs:
                Text = string.Format(LocalizationManager.GetTermTranslation("task12"),
                    CardBoard.instance.Config.Tasks.NoClubsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.NoClubsInaRow.ToString()
                        : CardBoard.instance.Stats.NoClubsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.NoClubsInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task12_full"),
                    CardBoard.instance.Config.Tasks.NoClubsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.NoClubsInaRow.ToString()
                        : CardBoard.instance.Stats.NoClubsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.NoClubsInaRow.ToString());
                break;

            case TaskType.NoHearts:
                Text = string.Format(LocalizationManager.GetTermTranslation("task13"),
                    CardBoard.instance.Config.Tasks.NoHeartsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.NoHeartsInaRow.ToString()
                        : CardBoard.instance.Stats.NoHeartsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.NoHeartsInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task13_full"),
                    CardBoard.instance.Config.Tasks.NoHeartsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.NoHeartsInaRow.ToString()
                        : CardBoard.instance.Stats.NoHeartsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.NoHeartsInaRow.ToString());
                break;

            case TaskType.NoSpades:
                Text = string.Format(LocalizationManager.GetTermTranslation("task14"),
                    CardBoard.instance.Config.Tasks.NoSpadesInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.NoSpadesInaRow.ToString()
                        : CardBoard.instance.Stats.NoSpadesInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.NoSpadesInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task14_full"),
                    CardBoard.instance.Config.Tasks.NoSpadesInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.NoSpadesInaRow.ToString()
                        : CardBoard.instance.Stats.NoSpadesInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.NoSpadesInaRow.ToString());
                break;

            case TaskType.NoDiamonds:
                Text = string.Format(LocalizationManager.GetTermTranslation("task15"),
                    CardBoard.instance.Config.Tasks.NoDiamondsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.NoDiamondsInaRow.ToString()
                        : CardBoard.instance.Stats.NoDiamondsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.NoDiamondsInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task15_full"),
                    CardBoard.instance.Config.Tasks.NoDiamondsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.NoDiamondsInaRow.ToString()
                        : CardBoard.instance.Stats.NoDiamondsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.NoDiamondsInaRow.ToString());
                break;

            case TaskType.NoFacedCards:
                Text = string.Format(LocalizationManager.GetTermTranslation("task16"),
                    CardBoard.instance.Config.Tasks.NoFacedCardsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.NoFacedCardsInaRow.ToString()
                        : CardBoard.instance.Stats.NoFacedCardsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.NoFacedCardsInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task16_full"),
                    CardBoard.instance.Config.Tasks.NoFacedCardsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.NoFacedCardsInaRow.ToString()
                        : CardBoard.instance.Stats.NoFacedCardsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.NoFacedCardsInaRow.ToString());
                break;

            // FacedCards and NoFacedCards read separate counters, so CreateTasks can put both
            // goals on one board.
            case TaskType.FacedCards:
                Text = string.Format(LocalizationManager.GetTermTranslation("task17"),
                    CardBoard.instance.Config.Tasks.FacedCardsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.FacedCardsInaRow.ToString()
                        : CardBoard.instance.Stats.FacedCardsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.FacedCardsInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task17_full"),
                    CardBoard.instance.Config.Tasks.FacedCardsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.FacedCardsInaRow.ToString()
                        : CardBoard.instance.Stats.FacedCardsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.FacedCardsInaRow.ToString());
                break;

            case TaskType.MinPoints:
                // Score has only two arguments, target then current score, and no completion
                // substitution, so the text keeps following the live score after the goal is met.
                // For example, MinScore 1000 with Score 1250 passes ("1000", "1250").
                Text = string.Format(LocalizationManager.GetTermTranslation("task18"),
                    CardBoard.instance.Config.Tasks.MinScore.ToString(),
                    CardBoard.instance.Stats.Score.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task18_full"),
                    CardBoard.instance.Config.Tasks.MinScore.ToString(),
                    CardBoard.instance.Stats.Score.ToString());
                break;

            case TaskType.AlternatingColors:
                Text = string.Format(LocalizationManager.GetTermTranslation("task19"),
                    CardBoard.instance.Config.Tasks.AlterningColorsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.AlterningColorsInaRow.ToString()
                        : CardBoard.instance.Stats.AlterningColorsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.AlterningColorsInaRow.ToString());
                TextFull = string.Format(LocalizationManager.GetTermTranslation("task19_full"),
                    CardBoard.instance.Config.Tasks.AlterningColorsInaRow.ToString(),
                    _completed
                        ? CardBoard.instance.Config.Tasks.AlterningColorsInaRow.ToString()
                        : CardBoard.instance.Stats.AlterningColorsInaRow.ToString(),
                    CardBoard.instance.Config.Tasks.AlterningColorsInaRow.ToString());
                break;
        }

        // TextMeshPro's rich-text <u> tags underline the completed text; the tags wrap only the
        // label, while the stored TextFull stays plain.
        label.text = _completed ? "<u>" + TextFull + "</u>" : TextFull;
    }

    /// <summary>
    /// On each tick configures and checks task
    /// </summary>
    public void FixedUpdate()
    {
        // Configure runs before CheckTask. On the step where a goal is first met, the label is
        // still built from the old state, and the underline and target-valued progress appear on
        // the next physics step.
        Configure();
        CheckTask();
    }

    /// <summary>
    /// Checks if task was completed
    /// </summary>
    public void CheckTask()
    {
        // Completion is one-way: every branch only ever assigns true, so a goal stays completed
        // even if the stat it tested later drops. Each test uses >=, so reaching the target
        // exactly is enough.
        switch (TaskType)
        {
            case TaskType.ClearAllCards:
                // Depends on the LevelCompleted flag in Stats rather than on a counter.
                if (CardBoard.instance.Stats.LevelCompleted)
                    Completed = true;
                break;

            case TaskType.CardsInaRow:
                // For example, with Config.Tasks.CardsInARow at 5, a stat of 4 leaves the task
                // open, while 5 or 6 completes it.
                if (CardBoard.instance.Stats.CardsInARow >= CardBoard.instance.Config.Tasks.CardsInARow)
                    Completed = true;
                break;

            case TaskType.CardsInaRowAscending:
                if (CardBoard.instance.Stats.CardsInARowAscending >=
                    CardBoard.instance.Config.Tasks.CardsInARowAscending)
                    Completed = true;
                break;

            case TaskType.CardsInaRowDescending:
                if (CardBoard.instance.Stats.CardsInARowDescending >=
                    CardBoard.instance.Config.Tasks.CardsInARowDescending)
                    Completed = true;
                break;

            case TaskType.ClubsInaRow:
                if (CardBoard.instance.Stats.ClubsInaRow >= CardBoard.instance.Config.Tasks.ClubsInaRow)
                    Completed = true;
                break;

            case TaskType.HeartsInaRow:
                if (CardBoard.instance.Stats.HeartsInaRow >= CardBoard.instance.Config.Tasks.HeartsInaRow)
                    Completed = true;
                break;

            case TaskType.SpadesInaRow:
                if (CardBoard.instance.Stats.SpadesInaRow >= CardBoard.instance.Config.Tasks.SpadesInaRow)
                    Completed = true;
                break;

            case TaskType.DiamondsInaRow:
                if (CardBoard.instance.Stats.DiamondsInaRow >= CardBoard.instance.Config.Tasks.DiamondsInaRow)
                    Completed = true;
                break;

            case TaskType.BlackCardsInaRow:
                if (CardBoard.instance.Stats.BlackCardsInaRow >= CardBoard.instance.Config.Tasks.BlackCardsInaRow)
                    Completed = true;
                break;

            case TaskType.RedCardsInaRow:
                if (CardBoard.instance.Stats.RedCardsInaRow >= CardBoard.instance.Config.Tasks.RedCardsInaRow)
                    Completed = true;
                break;

            // The "No" goals use the same >= test against their own streak targets.
            case TaskType.NoClubs:
                if (CardBoard.instance.Stats.NoClubsInaRow >= CardBoard.instance.Config.Tasks.NoClubsInaRow)
                    Completed = true;
                break;

            case TaskType.NoHearts:
                if (CardBoard.instance.Stats.NoHeartsInaRow >= CardBoard.instance.Config.Tasks.NoHeartsInaRow)
                    Completed = true;
                break;

            case TaskType.NoSpades:
                if (CardBoard.instance.Stats.NoSpadesInaRow >= CardBoard.instance.Config.Tasks.NoSpadesInaRow)
                    Completed = true;
                break;

            case TaskType.NoDiamonds:
                if (CardBoard.instance.Stats.NoDiamondsInaRow >= CardBoard.instance.Config.Tasks.NoDiamondsInaRow)
                    Completed = true;
                break;

            case TaskType.NoFacedCards:
                if (CardBoard.instance.Stats.NoFacedCardsInaRow >= CardBoard.instance.Config.Tasks.NoFacedCardsInaRow)
                    Completed = true;
                break;

            case TaskType.FacedCards:
                if (CardBoard.instance.Stats.FacedCardsInaRow >= CardBoard.instance.Config.Tasks.FacedCardsInaRow)
                    Completed = true;
                break;

            case TaskType.MinPoints:
                // A score equal to MinScore is enough to complete the task.
                if (CardBoard.instance.Stats.Score >= CardBoard.instance.Config.Tasks.MinScore)
                    Completed = true;
                break;

            case TaskType.AlternatingColors:
                if (CardBoard.instance.Stats.AlterningColorsInaRow >=
                    CardBoard.instance.Config.Tasks.AlterningColorsInaRow)
                    Completed = true;
                break;

            case TaskType.NoMistakes:
                // Setting Mistakes to 0 marks the mistake as handled, so the dialog appears once
                // instead of on every tick. Any later mistake that raises the count above 0 again
                // shows it again.
                if (CardBoard.instance.Stats.Mistakes > 0)
                {
                    CardBoard.instance.Stats.Mistakes = 0;
                    Level.instance.dialogMistake.Show();
                }

                // Completion comes from the separate NoMistakes flag in Stats, not from the
                // Mistakes count that the block above resets.
                if (CardBoard.instance.Stats.NoMistakes)
                    Completed = true;
                break;
        }
    }
}
