/*
 * Runs the task board: a singleton panel that holds every BoardTask, shows one headline task at
 * the top, and slides between collapsed and expanded sizes. CreateTasks adds one task per enabled
 * goal through BoardTask.NewTask, which fills BoardTasksList. FixedUpdate picks the headline from
 * that list, while AllCompleted, CheckTasks and NeedWait let other code query or force the task
 * states.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using System.Collections.Generic;

public class BoardTasks : MonoBehaviour
{
    public tk2dSlicedSprite Board;
    public int MinSize;
    public int MaxSize;
    public bool isOpen;

    public BoxCollider Collider;
    public RectTransform Panel;
    public List<BoardTask> BoardTasksList = new List<BoardTask>();
    public static BoardTasks instance;

    public TextMeshProUGUI labelTop;
    public GameObject Glow;

    void Awake()
    {
        // Set first so BoardTask.NewTask and the Completed setter can reach the board; the
        // collapsed sizes below match the closed branch of OpenClose.
        instance = this;

        isOpen = false;
        Board.dimensions = new Vector2(244, MinSize);
        Collider.size = new Vector3(242, 140, 0);
        Collider.center = new Vector3(0, -10, 0);
        Panel.offsetMin = new Vector2(Panel.offsetMin.x, 175);
    }

    // Use this for initialization
    void Start()
    {
    }

    private void FixedUpdate()
    {
        for (int i = 0; i < BoardTasksList.Count; i++)
        {
            BoardTask task = BoardTasksList[i];
            // The headline is the first task in list order that is still open or was completed
            // under 2 seconds ago, underlined in the latter case. For example, with A done 2.5 s
            // ago and B open, B is shown. Once every task is past that window, the label keeps its
            // last text.
            if (!task.Completed || (task.CompletedTickCount < 2))
            {
                labelTop.text = task.Completed ? "<u>" + task.Text + "</u>" : task.Text;
                break;
            }
        }



    }

    /// <summary>
    /// Creates tasks
    /// </summary>
    public void CreateTasks()
    {
        // This fixed order sets each task's row and headline priority. A zero target or false flag
        // skips that goal, and ClearAllCards always comes last.
        if (CardBoard.instance.Config.Tasks.CardsInARow > 0)
            BoardTask.NewTask(TaskType.CardsInaRow);

        if (CardBoard.instance.Config.Tasks.CardsInARowAscending > 0)
            BoardTask.NewTask(TaskType.CardsInaRowAscending);

        if (CardBoard.instance.Config.Tasks.CardsInARowDescending > 0)
            BoardTask.NewTask(TaskType.CardsInaRowDescending);

        if (CardBoard.instance.Config.Tasks.ClubsInaRow > 0)
            BoardTask.NewTask(TaskType.ClubsInaRow);

        if (CardBoard.instance.Config.Tasks.HeartsInaRow > 0)
            BoardTask.NewTask(TaskType.HeartsInaRow);

        if (CardBoard.instance.Config.Tasks.SpadesInaRow > 0)
            BoardTask.NewTask(TaskType.SpadesInaRow);

        if (CardBoard.instance.Config.Tasks.DiamondsInaRow > 0)
            BoardTask.NewTask(TaskType.DiamondsInaRow);

        if (CardBoard.instance.Config.Tasks.BlackCardsInaRow > 0)
            BoardTask.NewTask(TaskType.BlackCardsInaRow);

        if (CardBoard.instance.Config.Tasks.RedCardsInaRow > 0)
            BoardTask.NewTask(TaskType.RedCardsInaRow);

        if (CardBoard.instance.Config.Tasks.NoErrors)
            BoardTask.NewTask(TaskType.NoMistakes);

        if (CardBoard.instance.Config.Tasks.NoClubsInaRow > 0)
            BoardTask.NewTask(TaskType.NoClubs);

        if (CardBoard.instance.Config.Tasks.NoHeartsInaRow > 0)
            BoardTask.NewTask(TaskType.NoHearts);

        if (CardBoard.instance.Config.Tasks.NoSpadesInaRow > 0)
            BoardTask.NewTask(TaskType.NoSpades);

        if (CardBoard.instance.Config.Tasks.NoDiamondsInaRow > 0)
            BoardTask.NewTask(TaskType.NoDiamonds);

        if (CardBoard.instance.Config.Tasks.NoFacedCardsInaRow > 0)
            BoardTask.NewTask(TaskType.NoFacedCards);

        if (CardBoard.instance.Config.Tasks.FacedCardsInaRow > 0)
            BoardTask.NewTask(TaskType.FacedCards);

        if (CardBoard.instance.Config.Tasks.MinScore > 0)
            BoardTask.NewTask(TaskType.MinPoints);

        if (CardBoard.instance.Config.Tasks.AlterningColorsInaRow > 0)
            BoardTask.NewTask(TaskType.AlternatingColors);

        if (CardBoard.instance.Config.Tasks.ClearAllCards)
            BoardTask.NewTask(TaskType.ClearAllCards);
    }

    /// <summary>
    /// Opens/Closes window
    /// </summary>
    public void OpenClose()
    {
        if (Level.instance.dialogHelp.gameObject.activeSelf)
            Level.instance.dialogHelp.Close();

        if (isOpen)
        {
            transform.DOLocalMove(new Vector3(123, -57, 100), 0.5f);
            DOTween.To(() => Board.dimensions, x => Board.dimensions = x, new Vector2(244, MinSize), 0.5f)
                .SetEase(Ease.InBack);

            isOpen = false;

            // The collider changes size at once while the sprite and panel tween over 0.5 s.
            Collider.size = new Vector3(242, 140, 0);
            Collider.center = new Vector3(0, -10, 0);

            // Panel.offsetMin.x is read when the tween is created, so only the bottom offset
            // animates: to 175 when closing and to 25 when opening.
            DOTween.To(() => Panel.offsetMin, x => Panel.offsetMin = x,
                    new Vector2(Panel.offsetMin.x, 175), 0.5f)
                .SetEase(Ease.InBack);
        }
        else
        {
            transform.DOLocalMove(new Vector3(123, -57, 0), 0.5f);
            DOTween.To(() => Board.dimensions, x => Board.dimensions = x, new Vector2(244, MaxSize), 0.5f)
                .SetEase(Ease.OutBack);

            isOpen = true;

            Collider.size = new Vector3(242, 309, 0);
            Collider.center = new Vector3(0, -95, 0);

            DOTween.To(() => Panel.offsetMin, x => Panel.offsetMin = x,
                    new Vector2(Panel.offsetMin.x, 25), 0.5f)
                .SetEase(Ease.OutBack);
        }
    }


    /// <summary>
    /// Checks if all tasks are completed
    /// </summary>
    public bool AllCompleted()
    {
        for (int i = 0; i < BoardTasksList.Count; i++)
        {
            BoardTask task = BoardTasksList[i];
            if (!task.Completed)
                return false;
        }

        // An empty list also returns true.
        return true;
    }

    /// <summary>
    /// Checks tasks
    /// </summary>
    public void CheckTasks()
    {
        // Evaluates every task immediately instead of waiting for each task's next FixedUpdate.
        foreach (BoardTask task in BoardTasksList)
        {
            task.CheckTask();
        }
    }

    public void GlowNow()
    {
        Glow.gameObject.SetActive(true);
        Glow.transform.localScale = Vector3.one;
        // After a 2 s delay, the glow shrinks to zero width and height over 0.2 s. OnStart runs
        // when the delay ends and spawns a ScoreBonusText with 600 at the glow's position. Each
        // call creates its own tween and its own spawn.
        Glow.transform.DOScale(new Vector3(0,0,1), 0.2f).SetDelay(2).OnStart(() =>
        {
            ScoreBonusText.Spawn(600, instance.Glow.transform.position);
        });
    }
    
    public bool NeedWait()
    {
        for (int i = 0; i < BoardTasksList.Count; i++)
        {
            BoardTask task = BoardTasksList[i];
            // Any task with under 3 completed seconds keeps this true, including tasks not yet
            // completed whose count is below 3. An empty list returns false.
            if (task.CompletedTickCount < 3)
                return true;
        }

        return false;
    }
}
