/*
 * Runs a paywall that loops a ribbon-and-screens animation, offers one unlock purchase through
 * OpenIAB and reacts to the store's callbacks. Awake starts the animation and subscribes four
 * store handlers, Start maps the SKU and initialises the store, and OnDestroy removes the
 * handlers. Buy and AlreadyPurchased share one please-wait overlay that pops in and darkens before
 * the request is sent. Success handlers set UnlockedGame, save and load the main menu; failure
 * handlers show a message and hide the overlay.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PayWall : MonoBehaviour {

    /// <summary>
    /// Each ribbon introduces the screens listed after it in Anima: Ribbon1 with Screen1, Ribbon2
    /// with Screens 2 and 3, up to Ribbon5 with Screens 8 and 9.
    /// </summary>
    public GameObject Ribbon1;
    public SpriteRenderer Screen1;

    public GameObject Ribbon2;
    public SpriteRenderer Screen2;
    public SpriteRenderer Screen3;

    public GameObject Ribbon3;
    public SpriteRenderer Screen4;
    public SpriteRenderer Screen5;

    public GameObject Ribbon4;
    public SpriteRenderer Screen6;
    public SpriteRenderer Screen7;

    public GameObject Ribbon5;
    public SpriteRenderer Screen8;
    public SpriteRenderer Screen9;

    public GameObject BottomBar;

    /// <summary>
    /// The pending-request backing; its parent object is what Buy and AlreadyPurchased activate and
    /// scale.
    /// </summary>
    public SpriteRenderer PleaseWaitBlack;
    public TMPro.TextMeshPro PleaseWaitBlackLabel;

    public SpriteRenderer Black;

    public GameObject btAlready;

	// Use this for initialization

    void Awake()
    {
        // The restore button is visible only when the configured publisher is iOS.
        btAlready.gameObject.SetActive(Main.main.MainConfig.Publisher == Publisher.IOS);

        StartCoroutine(Anima());

        // Dropping the bar 400 units lets the relative DOMoveY below, after 2 seconds, bring it
        // back exactly to its scene position.
        BottomBar.transform.Translate(0, -400, 0);

        BottomBar.transform.DOMoveY(400, 1).SetRelative().SetEase(Ease.OutBack)
            .SetDelay(2);

        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx-stone-move", 1, null, 2);   

        // These four subscriptions must stay in step with the removals in OnDestroy.
        OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailedEvent;
        OpenIABEventManager.transactionRestoredEvent += OnPurchaseRestoredSucceededEvent;
        OpenIABEventManager.restoreFailedEvent += OnPurchaseFailedRestoredEvent;

        // Starts fully black and fades alpha to 0 over 2 seconds to reveal the scene.
        Black.color = new Color(0, 0, 0, 1);
        DOTween.ToAlpha(delegate { return Black.color; }, delegate (Color x) { Black.color = x; } , 0, 2);
    }

	void Start () {
        // The same SKU is mapped for the iOS and Google stores before init; Buy later requests
        // that SKU.
        OnePF.OpenIAB.mapSku("ftdotd_unlockalllevels", OnePF.OpenIAB_iOS.STORE, "ftdotd_unlockalllevels");
        OnePF.OpenIAB.mapSku("ftdotd_unlockalllevels", OnePF.OpenIAB_Android.STORE_GOOGLE, "ftdotd_unlockalllevels");

        OnePF.Options options = new OnePF.Options();
        // Inventory is not queried at start-up, and Google is the preferred store.
        options.checkInventory = false;
        options.prefferedStoreNames = new string[] { OnePF.OpenIAB_Android.STORE_GOOGLE };
        options.verifyMode = OnePF.OptionsVerifyMode.VERIFY_ONLY_KNOWN;
        options.storeKeys.Add(OnePF.OpenIAB_Android.STORE_GOOGLE, "GOOGLE_PLAY_PUBLIC_KEY");

        OnePF.OpenIAB.init(options);
    }

    public void Buy()
    {
        

        // The overlay pops in over 0.5 s, then the backing fades to 0.8 alpha over 0.2 s. Only
        // when that fade completes, about 0.7 s after the tap, is the purchase requested.
        PleaseWaitBlackLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("purchasing");

        PleaseWaitBlack.transform.parent.gameObject.SetActive(true);

        // Resetting scale to zero on each call makes a repeated tap replay the pop-in from
        // nothing.
        PleaseWaitBlack.transform.parent.transform.localScale = new Vector3(0,0,1);
        PleaseWaitBlack.transform.parent.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);

        PleaseWaitBlack.color = new Color(0, 0, 0,0);
        DOTween.ToAlpha(delegate { return PleaseWaitBlack.color; }, delegate (Color x) { PleaseWaitBlack.color = x; }, 0.8f, 0.2f)
            .SetDelay(0.5f)
            .OnComplete(()=> { OnePF.OpenIAB.purchaseProduct("ftdotd_unlockalllevels"); });

        Main.main.SetBlockedUITickCount(0.5f);

    }

    public void AlreadyPurchased()
    {
        // Same overlay sequence as Buy, but the completed fade asks the store to restore earlier
        // transactions.
        PleaseWaitBlackLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("checkingpurchases");

        PleaseWaitBlack.transform.parent.gameObject.SetActive(true);

        PleaseWaitBlack.transform.parent.transform.localScale = new Vector3(0, 0, 1);
        PleaseWaitBlack.transform.parent.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);

        PleaseWaitBlack.color = new Color(0, 0, 0, 0);
        DOTween.ToAlpha(delegate { return PleaseWaitBlack.color; }, delegate (Color x) { PleaseWaitBlack.color = x; }, 0.8f, 0.2f)
            .SetDelay(0.5f)
            .OnComplete(() => { OnePF.OpenIAB.restoreTransactions(); });

        Main.main.SetBlockedUITickCount(0.5f);
    }

    public void OnDisable()
    {
        // Runs on every disable, not only on destroy; Start's init runs once per object, so it is
        // not repeated on re-enable.
        OnePF.OpenIAB.unbindService();
    }

    void OnDestroy()
    {
        OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
        OpenIABEventManager.transactionRestoredEvent -= OnPurchaseRestoredSucceededEvent;
        OpenIABEventManager.restoreFailedEvent -= OnPurchaseFailedRestoredEvent;
    }

    void OnPurchaseFailedEvent(int arg1, string arg2)
    {
        // The label pulses to 1.1 scale for 4 yoyo loops of 0.4 s, which is two grow-and-shrink
        // cycles over 1.6 s ending at normal size. After 4 more seconds the backing fades out in
        // 0.2 s and the panel shrinks to zero in 0.5 s. The panel is scaled away, not deactivated.
        PleaseWaitBlackLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("purchasefailed");

        PleaseWaitBlackLabel.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.4f).SetLoops(4, LoopType.Yoyo)
            .OnComplete(
                () =>
                {
                    DOTween.ToAlpha(delegate { return PleaseWaitBlack.color; }, delegate (Color x) { PleaseWaitBlack.color = x; }, 0, 0.2f)
                        .SetDelay(4);

                    PleaseWaitBlack.transform.parent.transform.DOScale(new Vector3(0, 0, 1), 0.5f).SetEase(Ease.InBack)
                    .SetDelay(4);
                }
            );
    }

    void OnPurchaseSucceededEvent(OnePF.Purchase obj)
    {
        // The unlock is set and saved before the 1.6-second pulse and the main-menu load that
        // follows it.
        Main.main.SaveData.UnlockedGame = true;
        Main.main.Save();

        PleaseWaitBlackLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("gameunlocked");

        PleaseWaitBlackLabel.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.4f).SetLoops(4, LoopType.Yoyo)
            .OnComplete(
                ()=> {

                    Loading.instance.LoadLevel("mainmenu",LoadingStyle.ScreenLoading);

                });    
    }

    void OnPurchaseFailedRestoredEvent(string obj)
    {
        // Same message-then-hide sequence as a failed purchase, with a different text.
        PleaseWaitBlackLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("nopreviouspurchasefound");

        PleaseWaitBlackLabel.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.4f).SetLoops(4, LoopType.Yoyo)
            .OnComplete(
                () =>
                {
                    DOTween.ToAlpha(delegate { return PleaseWaitBlack.color; }, delegate (Color x) { PleaseWaitBlack.color = x; }, 0, 0.2f)
                        .SetDelay(4);

                    PleaseWaitBlack.transform.parent.transform.DOScale(new Vector3(0, 0, 1), 0.5f).SetEase(Ease.InBack)
                    .SetDelay(4);
                }
            );
    }

    void OnPurchaseRestoredSucceededEvent(string obj)
    {
        // A restored transaction unlocks exactly as a new purchase does.
        Main.main.SaveData.UnlockedGame = true;
        Main.main.Save();

        PleaseWaitBlackLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("gameunlocked");

        PleaseWaitBlackLabel.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.4f).SetLoops(4, LoopType.Yoyo)
            .OnComplete(
                () => {

                    Loading.instance.LoadLevel("mainmenu", LoadingStyle.ScreenLoading);

                });
    }

    // Update is called once per frame
    void Update () {
	
	}

    public IEnumerator Anima()
    {

        // Ribbons are lifted 1000 units once, before the loop. Each cycle then drops each ribbon
        // by 1000 and raises it by 1000, so every ribbon ends a cycle back up.
        Ribbon1.transform.Translate(0, 1000, 0);
        Ribbon2.transform.Translate(0, 1000, 0);
        Ribbon3.transform.Translate(0, 1000, 0);
        Ribbon4.transform.Translate(0, 1000, 0);
        Ribbon5.transform.Translate(0, 1000, 0);

        while (true)
        {            
            // Each cycle resets: Screen1 turns transparent and screens 2 to 9 are pushed 2000
            // units to alternating sides. The relative slides below move each by the opposite
            // 2000, so every screen returns to its scene position.
            Screen1.color = new Color(1, 1, 1, 0);
            Screen2.transform.Translate(2000, 0, 0);
            Screen3.transform.Translate(-2000, 0, 0);
            Screen4.transform.Translate(2000, 0, 0);
            Screen5.transform.Translate(-2000, 0, 0);
            Screen6.transform.Translate(2000, 0, 0);
            Screen7.transform.Translate(-2000, 0, 0);
            Screen8.transform.Translate(2000, 0, 0);
            Screen9.transform.Translate(-2000, 0, 0);

            // All tweens are queued together, with delays counted from here. Ribbon1 drops at 1 s,
            // Screen1 fades in at 1.5 s and Ribbon1 lifts at 5 s. Each later ribbon drops 0.5 s
            // after the previous one lifts, and its screens slide in 0.5 s after that.
            Ribbon1.transform.DOMoveY(-1000, 0.5f).SetEase(Ease.OutSine).SetDelay(1).SetRelative();

            DOTween.ToAlpha(delegate { return Screen1.color; }, delegate (Color x) { Screen1.color = x; }, 1, 0.5f).SetDelay(1.5f);
            Ribbon1.transform.DOMoveY(1000, 0.5f).SetRelative().SetEase(Ease.InSine).SetDelay(5);

            Ribbon2.transform.DOMoveY(-1000, 0.5f).SetRelative().SetEase(Ease.OutSine).SetDelay(5.5f);

            Screen2.transform.DOMoveX(-2000, 2f).SetRelative().SetEase(Ease.OutSine).SetDelay(6);
            Screen3.transform.DOMoveX(2000, 2f).SetRelative().SetEase(Ease.OutSine).SetDelay(6);

            Ribbon2.transform.DOMoveY(1000, 0.5f).SetRelative().SetEase(Ease.InSine).SetDelay(12);

            Ribbon3.transform.DOMoveY(-1000, 0.5f).SetRelative().SetEase(Ease.OutSine).SetDelay(12.5f);

            Screen4.transform.DOMoveX(-2000f, 2f).SetRelative().SetEase(Ease.OutSine).SetDelay(13);
            Screen5.transform.DOMoveX(2000, 2f).SetRelative().SetEase(Ease.OutSine).SetDelay(13);

            Ribbon3.transform.DOMoveY(1000, 0.5f).SetRelative().SetEase(Ease.InSine).SetDelay(24);

            Ribbon4.transform.DOMoveY(-1000, 0.5f).SetRelative().SetEase(Ease.OutSine).SetDelay(24.5f);

            Screen6.transform.DOMoveX(-2000f, 2f).SetRelative().SetEase(Ease.OutSine).SetDelay(25);
            Screen7.transform.DOMoveX(2000, 2f).SetRelative().SetEase(Ease.OutSine).SetDelay(25);

            Ribbon4.transform.DOMoveY(1000, 0.5f).SetRelative().SetEase(Ease.InSine).SetDelay(35);

            Ribbon5.transform.DOMoveY(-1000, 0.5f).SetRelative().SetEase(Ease.OutSine).SetDelay(35.5f);

            Screen8.transform.DOMoveX(-2000f, 2f).SetRelative().SetEase(Ease.OutSine).SetDelay(36);
            Screen9.transform.DOMoveX(2000, 2f).SetRelative().SetEase(Ease.OutSine).SetDelay(36);

            // This last tween runs from 45 s to 45.5 s, inside the 46-second wait. No tween is
            // still moving when the next cycle's resets shift the same objects; a delay pushed
            // past 46 s would break that.
            Ribbon5.transform.DOMoveY(1000, 0.5f).SetRelative().SetEase(Ease.InSine).SetDelay(45);

            yield return new WaitForSeconds(46);
        }
    }

    public void NotNow()
    {
        // Leaves for the main menu without purchasing or changing save data.
        Loading.instance.LoadLevel("mainmenu", LoadingStyle.ScreenLoading);
    }


}
