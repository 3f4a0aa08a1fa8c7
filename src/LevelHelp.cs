/*
 * Shows one-time tutorial hints during play. Each physics tick, after some gating checks and a
 * short countdown, it tries a fixed priority list of help cases. The first case whose saved
 * PlayerHelp flag is still false and whose board condition holds does the following: it opens a
 * localized dialog through Level.instance.dialogHelp and sets the flag so the case never fires
 * again. It then brings the relevant objects forward by shifting them -550 (or -520) on z, or by
 * raising a sorting order, and may add a bouncing arrow. Finally it installs an OnHelpClosed
 * handler that undoes exactly those changes. At most one case runs per tick, because each branch
 * ends with return.
 */
using UnityEngine;
using I2.Loc;
using DG.Tweening;

public class LevelHelp : MonoBehaviour {
    /// <summary>
    /// When true, FixedUpdate returns at once, so no new help case is checked.
    /// </summary>
    public bool ShowingHelp;
    /// <summary>
    /// Assigned in Awake; if several instances exist, the last one to wake is the one referenced.
    /// </summary>
    public static LevelHelp instance;
    public tk2dSprite ArrowHelp;
    public tk2dSprite ArrowHelp2;
    /// <summary>
    /// Seconds of gated play to wait before the first help check. It is counted down in FixedUpdate
    /// and is not reset in this class, so once it reaches zero every passing tick goes straight to
    /// the checks.
    /// </summary>
    public float WaitHelp = 1;
    void Start () {}
    public void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Because this runs in FixedUpdate, Time.deltaTime here is the fixed step. With a 0.02 s step
    /// and WaitHelp = 1, the checks begin after about 50 ungated ticks.
    /// </summary>
    void FixedUpdate () {
        // The countdown pauses, and no help is shown, unless PlayingAMaisDeUmSegundo() is true and
        // no help, UI block or modal dialog is active.
        if (!CardBoard.instance.PlayingAMaisDeUmSegundo() || ShowingHelp || Main.main.BlockedUITickCount > 0 || Utils.ModalDialogs.Count > 0) {
            return;
        }

        WaitHelp -= Time.deltaTime;
        if (WaitHelp > 0) return;

        // Highest priority: golden-skull help, shown once the board has at least one star in
        // total.
        if(!Main.main.player.SaveData.PlayerHelp.GoldenSkull && CardBoard.instance.Stats.TotalStars>0){
            Level.instance.dialogHelp.Show(LocalizationManager.GetTermTranslation("help2"), true, -1);
            // The flag is set as soon as the dialog opens, not when it closes, so the case cannot
            // fire again on the next tick.
            Main.main.player.SaveData.PlayerHelp.GoldenSkull = true;
            ArrowHelp.gameObject.SetActive(true);
            // The arrow is placed 50 left and 30 below the combo display at z -550, then turned 45
            // degrees.
            ArrowHelp.transform.position = new Vector3 (ScoreCombo.instance.transform.position.x - 50, ScoreCombo.instance.transform.position.y - 30, -550);
            ArrowHelp.transform.localEulerAngles = new Vector3(0, 0, 45);
            // Scale starts at zero on x and y so the following tween pops it up to 0.8 in 0.5 s,
            // with OutBack's slight overshoot.
            ArrowHelp.transform.localScale = new Vector3(0,0,1);
            ArrowHelp.transform.DOScale(new Vector3(0.8f,0.8f,0.8f),0.5f).SetEase(Ease.OutBack);
            // The arrow bounces endlessly: each 0.5 s it moves by a relative local offset of
            // (-50,-50) and then back again (Yoyo).
            ArrowHelp.transform.DOLocalMove(new Vector3(-50,-50,0),0.5f).SetLoops(-1,LoopType.Yoyo).SetRelative().SetEase(Ease.InOutSine);
            // Shifted -550 on z for the dialog's duration; the close handler adds 550 back, so the
            // net change is zero.
            ScoreCombo.instance.transform.Translate(0,0,-550);

            // Plain assignment replaces any earlier handler, so only the most recent help's
            // cleanup runs on close.
            Level.instance.dialogHelp.OnHelpClosed = ()=>{
                // Kills every DOTween tween targeting the arrow transform, which stops the
                // infinite bounce before the shrink starts.
                DOTween.Kill(ArrowHelp.transform);
                // Shrinks over 0.3 s and only then deactivates, so the next help starts from a
                // hidden arrow that it rescales from zero.
                ArrowHelp.transform.DOScale(new Vector3(0,0,1),0.3f).SetEase(Ease.InBack).OnComplete(()=>{
                    ArrowHelp.gameObject.SetActive(false);
                });
                ScoreCombo.instance.transform.Translate(0,0,550);
            };
            return;
        }

        //tuto: U.nível 1: mostrar frase 1: Tenta encontrar cartas que sejam imediatamente superior...
        if (!Main.main.player.SaveData.PlayerHelp.HelpLowerHigherCard && CardBoard.instance.DeckVirado.Count > 0 && !DOTween.IsTweening(CardBoard.instance.DeckVirado[0].transform) && Main.main.player.SaveData.ActiveLevel==1)
        {
            // Level-1 help: it waits until the face-up deck has a card whose first entry is no
            // longer tweening, checked against the saved ActiveLevel rather than CardBoard.Level.
            Level.instance.dialogHelp.Show(LocalizationManager.GetTermTranslation("help1"), false, -1);
            Main.main.player.SaveData.PlayerHelp.HelpLowerHigherCard = true;
            // Points at the first Mesa card whose ComCartaEmCima is false; the loop stops at that
            // card and raises only it.
            Card cardDeBaixo = null;
            foreach(Card c in CardBoard.instance.Mesa)
            {
                if(!c.ComCartaEmCima)
                {
                    c.transform.Translate(0,0,-550);
                    cardDeBaixo = c;
                    break;
                }
            }
            ArrowHelp.gameObject.SetActive(true);
            // The arrow is placed 100 right and 120 above that card and rotated 230 degrees, so
            // its bounce offset (50,50) runs the opposite way from the golden-skull arrow.
            ArrowHelp.transform.position = new Vector3 (cardDeBaixo.transform.position.x+100, cardDeBaixo.transform.position.y + 120, -550);
            ArrowHelp.transform.localEulerAngles = new Vector3(0, 0, 230);
            ArrowHelp.transform.localScale = new Vector3(0,0,1);
            ArrowHelp.transform.DOScale(new Vector3(0.8f,0.8f,0.8f),0.5f).SetEase(Ease.OutBack);
            ArrowHelp.transform.DOLocalMove(new Vector3(50,50,0),0.5f).SetLoops(-1,LoopType.Yoyo).SetRelative().SetEase(Ease.InOutSine);

            // The last card in DeckVirado is also raised. The close handler lowers whichever card
            // is last in DeckVirado at the moment it runs.
            CardBoard.instance.DeckVirado[CardBoard.instance.DeckVirado.Count-1].transform.Translate(0,0,-550);   
            Level.instance.dialogHelp.OnHelpClosed = () =>
            {
                cardDeBaixo.transform.Translate(0,0,550);
                CardBoard.instance.DeckVirado[CardBoard.instance.DeckVirado.Count-1].transform.Translate(0,0,550);
                DOTween.Kill(ArrowHelp.transform);
                ArrowHelp.transform.DOScale(new Vector3(0,0,1),0.3f).SetEase(Ease.InBack).OnComplete(()=>{
                    ArrowHelp.gameObject.SetActive(false);
                });
            };

            return;
        }

        //U.nível 1, segunda tarefa: o que fazer na segunda tarefa
        if (!Main.main.player.SaveData.PlayerHelp.Task1 && CardBoard.instance.Level == 1 && CardBoard.instance.SubLevel=="b")
        {
            // Task help for level 1, sub-level "b"; the dialog is opened with 100 as its third
            // argument instead of -1.
            Level.instance.dialogHelp.Show(LocalizationManager.GetTermTranslation("tutorial_task"), true, 100);
            Main.main.player.SaveData.PlayerHelp.Task1 = true;
            ArrowHelp.gameObject.SetActive(true);
            // x comes from the task board plus 200 and y from the deck plus 430, placing the arrow
            // relative to two different objects.
            ArrowHelp.transform.position = new Vector3 (BoardTasks.instance.transform.position.x+200, CardBoard.instance.DeckGameObject.transform.position.y + 430, -550);
            ArrowHelp.transform.localEulerAngles = new Vector3(0, 0, 145);
            ArrowHelp.transform.localScale = new Vector3(0,0,1);
            ArrowHelp.transform.DOScale(new Vector3(0.8f,0.8f,0.8f),0.5f).SetEase(Ease.OutBack);
            ArrowHelp.transform.DOLocalMove(new Vector3(-50,50,0),0.5f).SetLoops(-1,LoopType.Yoyo).SetRelative().SetEase(Ease.InOutSine);

            // The task board is raised while the dialog is up and lowered by the same 550 on
            // close.
            BoardTasks.instance.transform.Translate(0,0,-550);
            Level.instance.dialogHelp.OnHelpClosed = ()=>{
                DOTween.Kill(ArrowHelp.transform);
                ArrowHelp.transform.DOScale(new Vector3(0,0,1),0.3f).SetEase(Ease.InBack).OnComplete(()=>{
                    ArrowHelp.gameObject.SetActive(false);
                });

                BoardTasks.instance.transform.Translate(0,0,550);
            };
            return;
        }

        //U.nível 4: Mostrar frase 2 se não fez aterefa 3
        if(!Main.main.player.SaveData.PlayerHelp.Task2 && CardBoard.instance.Level==4){
            // Level-4 counterpart of the task help, with the same arrow placement and bounce but a
            // different text term.
            Level.instance.dialogHelp.Show(LocalizationManager.GetTermTranslation("tutorial_task2"), true, 100);
            Main.main.player.SaveData.PlayerHelp.Task2 = true;
            ArrowHelp.gameObject.SetActive(true);
            ArrowHelp.transform.position = new Vector3 (BoardTasks.instance.transform.position.x+200, CardBoard.instance.DeckGameObject.transform.position.y + 430, -550);
            ArrowHelp.transform.localEulerAngles = new Vector3(0, 0, 145);
            ArrowHelp.transform.localScale = new Vector3(0,0,1);
            ArrowHelp.transform.DOScale(new Vector3(0.8f,0.8f,0.8f),0.5f).SetEase(Ease.OutBack);
            ArrowHelp.transform.DOLocalMove(new Vector3(-50,50,0),0.5f).SetLoops(-1,LoopType.Yoyo).SetRelative().SetEase(Ease.InOutSine);
            BoardTasks.instance.transform.Translate(0,0,-550);
            Level.instance.dialogHelp.OnHelpClosed = ()=>{
                DOTween.Kill(ArrowHelp.transform);
                // Shrinks to Vector3.zero, so z also reaches zero, unlike the (0,0,1) target used
                // in the first three cases.
                ArrowHelp.transform.DOScale(Vector3.zero,0.3f).SetEase(Ease.InBack).OnComplete(()=>{
                    ArrowHelp.gameObject.SetActive(false);
                });
                BoardTasks.instance.transform.Translate(0,0,550);
            };
            return;
        }

        //Explicar o Deck. O usuario vai para o nivel 3, mostra G frase 4: Qeuando não houver jogadas possiveis clique no monte de cartas.
        if(!Main.main.player.SaveData.PlayerHelp.Deck && Main.main.player.SaveData.Level(2).Played){
            // Deck help, shown once the saved data for level 2 has Played set, whatever level is
            // now on the board.
            Level.instance.dialogHelp.Show(LocalizationManager.GetTermTranslation("tutorial_deck"), true, 100);
            Main.main.player.SaveData.PlayerHelp.Deck = true;
            // The z center of the dialog's first child BoxCollider moves to -100 while this help
            // is open; the close handler sets it to -0.19.
            Level.instance.dialogHelp.transform.GetChild(0).GetComponent<BoxCollider>().center = new Vector3(0,0,-100);
            ArrowHelp.gameObject.SetActive(true);
            // The arrow sits 50 left and 130 above the deck, rotated 270 degrees, and bounces
            // straight up by 50.
            ArrowHelp.transform.position = new Vector3 (CardBoard.instance.DeckGameObject.transform.position.x - 50, CardBoard.instance.DeckGameObject.transform.position.y + 130, -550);
            ArrowHelp.transform.localEulerAngles = new Vector3(0, 0, 270);
            ArrowHelp.transform.localScale = new Vector3(0,0,1);
            ArrowHelp.transform.DOScale(new Vector3(0.8f,0.8f,0.8f),0.5f).SetEase(Ease.OutBack);
            ArrowHelp.transform.DOLocalMove(new Vector3(0,50,0),0.5f).SetLoops(-1,LoopType.Yoyo).SetRelative().SetEase(Ease.InOutSine);
            CardBoard.instance.DeckGameObject.transform.Translate(0,0,-550);   
            Level.instance.dialogHelp.OnHelpClosed = () =>
            {
                DOTween.Kill(ArrowHelp.transform);
                ArrowHelp.transform.DOScale(Vector3.zero,0.3f).SetEase(Ease.InBack).OnComplete(()=>{
                    ArrowHelp.gameObject.SetActive(false);
                });
                CardBoard.instance.DeckGameObject.transform.Translate(0,0,550);
                Level.instance.dialogHelp.transform.GetChild(0).GetComponent<BoxCollider>().center = new Vector3(0,0,-0.19f);
            };
            return;
        }

        //Explicar a key e o lock
        if(!Main.main.player.SaveData.PlayerHelp.KeyLock && CardBoard.instance.Stats.TemCardKeyLock.Count>0){ 
            // Key/lock help, fired by the first board that lists any key or lock cards.
            Level.instance.dialogHelp.Show(LocalizationManager.GetTermTranslation("helpkeylock"), true, -200);
            Main.main.player.SaveData.PlayerHelp.KeyLock = true;
            Card Key1 = null;
            Card Lock1 = null;
            // Takes the first Key-type card and the first card with Obstacle "lock"; each chosen
            // card is raised once, and the close handler lowers these same two references.
            foreach(Card c in CardBoard.instance.Stats.TemCardKeyLock){
                if(c.Info.CardType==CardType.Key && Key1==null) {
                    Key1 = c;
                    c.transform.Translate(0,0,-550);
                }
                if(c.Obstacle=="lock" && Lock1==null) {
                    Lock1 = c;
                    c.transform.Translate(0,0,-550);
                }
            }
            ArrowHelp.gameObject.SetActive(true);
            ArrowHelp.transform.position = new Vector3 (Key1.transform.position.x, Key1.transform.position.y + 130, -550);
            ArrowHelp.transform.localEulerAngles = new Vector3(0, 0, 270);
            ArrowHelp.transform.localScale = new Vector3(0,0,1);
            ArrowHelp.transform.DOScale(new Vector3(0.8f,0.8f,0.8f),0.5f).SetEase(Ease.OutBack);
            ArrowHelp.transform.DOLocalMove(new Vector3(0,50,0),0.5f).SetLoops(-1,LoopType.Yoyo).SetRelative().SetEase(Ease.InOutSine);
            // A second arrow marks the lock, with the same rotation, offset and bounce as the key
            // arrow.
            ArrowHelp2.gameObject.SetActive(true);
            ArrowHelp2.transform.position = new Vector3 (Lock1.transform.position.x, Lock1.transform.position.y + 130, -550);
            ArrowHelp2.transform.localEulerAngles = new Vector3(0, 0, 270);
            ArrowHelp2.transform.localScale = new Vector3(0,0,1);
            ArrowHelp2.transform.DOScale(new Vector3(0.8f,0.8f,0.8f),0.5f).SetEase(Ease.OutBack);
            ArrowHelp2.transform.DOLocalMove(new Vector3(0,50,0),0.5f).SetLoops(-1,LoopType.Yoyo).SetRelative().SetEase(Ease.InOutSine);   
            Level.instance.dialogHelp.OnHelpClosed = () =>
            {
                // Both arrows are killed and shrunk separately, since each transform carries its
                // own looping tween.
                DOTween.Kill(ArrowHelp.transform);
                ArrowHelp.transform.DOScale(Vector3.zero,0.3f).SetEase(Ease.InBack).OnComplete(()=>{
                    ArrowHelp.gameObject.SetActive(false);
                });
                DOTween.Kill(ArrowHelp2.transform);
                ArrowHelp2.transform.DOScale(Vector3.zero,0.3f).SetEase(Ease.InBack).OnComplete(()=>{
                    ArrowHelp2.gameObject.SetActive(false);
                });
                Key1.transform.Translate(0,0,550);
                Lock1.transform.Translate(0,0,550);
            };
            return;

        }

        //Explicar a martelo/pedra
        if(!Main.main.player.SaveData.PlayerHelp.HammerRock && CardBoard.instance.Stats.TemHammerRock.Count>0){
            Level.instance.dialogHelp.Show(LocalizationManager.GetTermTranslation("helphammerrock"), true, -264);
            Main.main.player.SaveData.PlayerHelp.HammerRock = true;
            // Raises every hammer and rock card the level has, and the close lowers each of them.
            foreach(Card c in CardBoard.instance.Stats.TemHammerRock) c.transform.Translate(0,0,-550);
            Level.instance.dialogHelp.OnHelpClosed = () =>
            {
                // The list is read again at close time, so any card added or removed in between
                // shifts the restore.
                foreach(Card c in CardBoard.instance.Stats.TemHammerRock) c.transform.Translate(0,0,550);
            };
            return;
        }

        //Explicar a agua/fogo
        if(!Main.main.player.SaveData.PlayerHelp.WaterFire && CardBoard.instance.Stats.TemWaterFire.Count>0){
            // Water/fire help; these cards move 520 on z rather than 550.
            Level.instance.dialogHelp.Show(LocalizationManager.GetTermTranslation("helpwaterfire"), true, -264);
            Main.main.player.SaveData.PlayerHelp.WaterFire = true;
            Card Fire = null;
            // Water cards are each raised as found; fire cards are only remembered, and only one
            // of them is handled after the loop.
            foreach(Card c in CardBoard.instance.Stats.TemWaterFire){
                if(c.Info.Obstacle=="water") {
                    c.transform.Translate(0,0,-520);
                }else if(c.Info.Obstacle=="fire") {
                    Fire = c;
                }
            }
            // The last fire card found, if any, is the one raised and animated.
            if(Fire!=null){
                Fire.transform.Translate(0,0,-520);
                //Iniciar a animação do fogo
                Fire.FireAnimation.GetComponent<ParticleSystem>().Clear(true);
                Fire.FireAnimation.GetComponent<ParticleSystem>().Play();
            }

            // The close handler restores only depth; it neither stops nor clears the fire effect
            // started above.
            Level.instance.dialogHelp.OnHelpClosed = () =>
            {
                foreach(Card c in CardBoard.instance.Stats.TemWaterFire){
                    if(c.Info.Obstacle=="water") {
                        c.transform.Translate(0,0,520);
                    }
                }
                if(Fire!=null) Fire.transform.Translate(0,0,520);
            };
            return;
        }

        //explicar vinha
        if(!Main.main.player.SaveData.PlayerHelp.Vine && CardBoard.instance.Stats.TemVine.Count>0){ 
            // Vine help raises only TemVine[0]; the close handler lowers whatever is at index 0
            // when it runs.
            Level.instance.dialogHelp.Show(LocalizationManager.GetTermTranslation("helpvine"), true, -200);
            Main.main.player.SaveData.PlayerHelp.Vine = true;
            CardBoard.instance.Stats.TemVine[0].transform.Translate(0,0,-550);
            Level.instance.dialogHelp.OnHelpClosed = () =>
            {
                CardBoard.instance.Stats.TemVine[0].transform.Translate(0,0,550);
            };
            return;
        }

        //explicar bomba
        if(!Main.main.player.SaveData.PlayerHelp.Bomb && CardBoard.instance.Stats.TemCardBomb){ 
            // Bomb help changes the bomb's front sprite sorting order instead of its z position.
            Level.instance.dialogHelp.Show(LocalizationManager.GetTermTranslation("helpbomb"), true, -60);
            Main.main.player.SaveData.PlayerHelp.Bomb = true;
            CardBoard.instance.Stats.TemCardBomb.frontSprite.SortingOrder = 100;
            Level.instance.dialogHelp.OnHelpClosed = () =>
            {
                // The close handler sets the order to 0 rather than restoring a saved earlier
                // value.
                CardBoard.instance.Stats.TemCardBomb.frontSprite.SortingOrder = 0;
            };
            return;
        }

        //Explicar foguete
        if(!Main.main.player.SaveData.PlayerHelp.Rocket && CardBoard.instance.Stats.TemCardRocket!=null){
            // Rocket help uses the same arrow placement and bounce as the deck help, anchored on
            // the rocket card.
            Level.instance.dialogHelp.Show(LocalizationManager.GetTermTranslation("helprocket"), true, -1);
            Main.main.player.SaveData.PlayerHelp.Rocket = true;
            ArrowHelp.gameObject.SetActive(true);
            ArrowHelp.transform.position = new Vector3 (CardBoard.instance.Stats.TemCardRocket.transform.position.x, CardBoard.instance.Stats.TemCardRocket.transform.position.y + 130, -550);
            ArrowHelp.transform.localEulerAngles = new Vector3(0, 0, 270);
            ArrowHelp.transform.localScale = new Vector3(0,0,1);
            ArrowHelp.transform.DOScale(new Vector3(0.8f,0.8f,0.8f),0.5f).SetEase(Ease.OutBack);
            ArrowHelp.transform.DOLocalMove(new Vector3(0,50,0),0.5f).SetLoops(-1,LoopType.Yoyo).SetRelative().SetEase(Ease.InOutSine);
            // The rocket card is shifted -550 on z while the dialog is open, and the close handler
            // moves it back by the same 550.
            CardBoard.instance.Stats.TemCardRocket.transform.Translate(0,0,-550);   
            Level.instance.dialogHelp.OnHelpClosed = () =>
            {
                DOTween.Kill(ArrowHelp.transform);
                ArrowHelp.transform.DOScale(Vector3.zero,0.3f).SetEase(Ease.InBack).OnComplete(()=>{
                    ArrowHelp.gameObject.SetActive(false);
                });
                CardBoard.instance.Stats.TemCardRocket.transform.Translate(0,0,550);
            };
            return;

        }
	}
}
