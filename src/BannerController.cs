/*
 * Picks and animates the banners shown at the end of a run. AnimateProgressBanners starts the car
 * and character progress bars first; ManageBanners then fills two stacked slots, choosing among
 * chest unlock, video for coins, a coin frenzy offer or countdown, coins to go, and a polaroid
 * screenshot. The setters for game manager, canvas, car, character and score must run before
 * StartRandomiseBanners, because ManageBanners reads all of them. Banners shown through Show are
 * kept in bannerList so the hide methods can find them. Coin frenzy state persists in PlayerPrefs
 * as a play count and a file-time deadline, and SetWaitCoinFrenzyUntilTime spaces that deadline
 * further out after each frenzy.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using I2.Loc;
using SA.Pattern;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BannerController : MonoBehaviour
{
    public GameObject bannerCharacterProgress;
    public GameObject bannerCarProgress;
    public GameObject bannerCoinFrenzy;
    public GameObject bannerCoinFrenzyButton;
    public GameObject bannerCoinFrenzyImage;
    public GameObject bannerEarnCoins;
    public GameObject bannerUnlockChest;
    public GameObject bannerCoinFrenzyTimer;
    public GameObject bannerCoinsToGo;
    public GameObject bannerEarnedCoins;
    public GameObject bannerFreeGiftCoins;
    public Text bannerCoinsToGoText;
    public Text bannerEarnedCoinsText;
    public Text bannerCoinFrenzyText;
    public Text bannerCoinFrenzyTimerText;
    public Button coinFrenzyButton;

    /// <summary>
    /// Run data passed in through the setters. ManageBanners and AnimateProgressBanners compare the
    /// car and character requirements with these progress values plus score.
    /// </summary>
    private CharacterClass character;
    private CarClass car;
    private int score;
    /// <summary>
    /// Seconds left in a running frenzy. UpdateCoinFrenzyText sets it to a whole number from 5 to
    /// 11, and Update counts it down while coinFrenzyStarted is true.
    /// </summary>
    private float coinFrenzyRandomTimer;
    private bool coinFrenzyStarted;
    /// <summary>
    /// Coins caught during the current frenzy. The first catch stops the button blinking; the total
    /// is shown and then zeroed when the frenzy ends.
    /// </summary>
    private int coinFrenzyEarned;
    /// <summary>
    /// Set once the coins-to-go banner has been swapped for the chest, so UpdateBannerCoinsToGoText
    /// starts that swap only once. Nothing in this class clears it.
    /// </summary>
    private bool coinsToGoSwappedWithChest;

    /// <summary>
    /// Local positions of the three banner slots, 120 units apart, assigned in Awake.
    /// </summary>
    private Vector3 topTierBannerPosition;
    private Vector3 midTierBannerPosition;
    private Vector3 bottomTierBannerPosition;
    private BannerProgressController bannerProgressInstance;
    private GameManager gameInstance;
    private CanvasController canvasInstance;
    /// <summary>
    /// Banners shown through Show with addToList true. The progress banners are shown with false,
    /// so HideAllBanners leaves them in place.
    /// </summary>
    private List<GameObject> bannerList;
    private ObscuredInt numberOfEarnedCoins;

    void Awake()
    {
        bannerList = new List<GameObject>();
        topTierBannerPosition = new Vector3(0, 120, 0);
        midTierBannerPosition = new Vector3(0, 0, 0);
        bottomTierBannerPosition = new Vector3(0, -120, 0);
        bannerProgressInstance = GetComponent<BannerProgressController>();
        coinFrenzyEarned = 0;

        // Seeds the earned-coins key with 0 only when it is absent, so an existing count is never
        // overwritten.
        if (!PlayerPrefs.HasKey("NumberOfEarnedCoins"))
        {
            numberOfEarnedCoins = 0;
            PlayerPrefs.SetInt("NumberOfEarnedCoins", numberOfEarnedCoins);
        }
    }

    public void SetCoinFrenzyStarted()
    {
        coinFrenzyStarted = true;
    }

    public void HideBannerFreeGiftCoins()
    {
        bannerFreeGiftCoins.SetActive(false);
        RemoveBannerFromList(bannerFreeGiftCoins);
    }

    public void HideBannerVideoForCoins()
    {
        bannerEarnCoins.SetActive(false);
        RemoveBannerFromList(bannerEarnCoins);
    }

    /// <summary>
    /// Finds the first tracked banner at the given slot position. After delay it shrinks the
    /// banner's height to zero over 0.2 s, then deactivates it and removes the list entry at that
    /// index when the tween completes.
    /// </summary>
    void HideBannerInPosition(Vector3 myLocalPosition, float delay)
    {

        for (int i = 0; i < bannerList.Count; i++)
        {
            if (bannerList[i].transform.localPosition == myLocalPosition)
            {
                bannerList[i].transform.DOScale(new Vector3(1, 0, 1), 0.2f).SetDelay(delay).OnComplete(delegate ()
                {
                    bannerList[i].SetActive(false);
                    bannerList.RemoveAt(i);
                });
                break;
            }
        }
    }
    /// <summary>
    /// Walks the list backwards so each RemoveAt does not shift entries still to be visited.
    /// Banners are hidden at once, without a tween.
    /// </summary>
    public void HideAllBanners()
    {
        for (int i = bannerList.Count - 1; i >= 0; i--)
        {
            bannerList[i].SetActive(false);
            bannerList.RemoveAt(i);
        }
    }

    /// <summary>
    /// Counts a coin caught during a frenzy. Only the first catch stops the button's blinking.
    /// </summary>
    public void AddCoinFrenzy()
    {
        if (coinFrenzyEarned == 0)
        {
            bannerCoinFrenzyButton.GetComponent<ButtonBlinkingController>().StopBlinking();
        }
        coinFrenzyEarned++;
        return;
    }

    /// <summary>
    /// While a frenzy runs, counts the timer down every frame and rewrites the label as (00:SS),
    /// adding a padding zero for values of 9 or less. At 0.3 s or less the frenzy ends: the button
    /// is disabled and SwapCoinFrenzyWithEarned runs. Example: 7.6 s left floors to 7 and is shown
    /// as (00:07).
    /// </summary>
    void Update()
    {
        if (coinFrenzyStarted)
        {
            coinFrenzyRandomTimer = coinFrenzyRandomTimer - Time.deltaTime;

            int seconds = Mathf.FloorToInt(coinFrenzyRandomTimer % 60);
            if (seconds > 9)
            {

                bannerCoinFrenzyText.text = ScriptLocalization.Get("COIN FRENZY") + " (00:" + seconds + ")";
            }
            else
            {
                bannerCoinFrenzyText.text = ScriptLocalization.Get("COIN FRENZY") + " (00:0" + seconds + ")";
            }

            if (coinFrenzyRandomTimer <= 0.3f)
            {
                coinFrenzyStarted = false;
                coinFrenzyButton.enabled = false;
                StartCoroutine("SwapCoinFrenzyWithEarned");
            }
        }
    }

    /// <summary>
    /// Shows the earned total in the middle slot after 2 s. Below it goes either the coins still
    /// needed toward 200 or, at 200 or more, the unlock-chest banner.
    /// </summary>
    public void ShowBannerEarnedCoins(int earnedCoins)
    {
        UpdateCoinsEarnedText(earnedCoins);
        Show(bannerEarnedCoins, midTierBannerPosition, 2f, true);
        if (gameInstance.GetCoinCollected() < 200)
        {
            UpdateBannerCoinsToGoText();
            Show(bannerCoinsToGo, bottomTierBannerPosition, 2f, true);
        }
        else
        {
            Show(bannerUnlockChest, bottomTierBannerPosition, 2f, true);
        }

    }

    private void UpdateCoinsEarnedText(int coinsEarned)
    {
        bannerEarnedCoinsText.text = coinsEarned + " " + ScriptLocalization.Get("COINS EARNED").ToUpper();
    }

    /// <summary>
    /// Shrinks the coins-to-go banner over 0.2 s and waits the same 0.2 s so the slot is clear.
    /// Then it pops the chest banner into the bottom slot with no delay.
    /// </summary>
    IEnumerator SwapCoinsToGoWithChest()
    {
        coinsToGoSwappedWithChest = true;
        bannerCoinsToGo.transform.DOScaleY(0, 0.2f).OnComplete(delegate ()
        {
            bannerCoinsToGo.SetActive(false);
            RemoveBannerFromList(bannerCoinsToGo);
        });
        yield return new WaitForSeconds(0.2f);
        Show(bannerUnlockChest, bottomTierBannerPosition, 0f, true);
    }

    void ResetBadgeNotification()
    {
    }
    /// <summary>
    /// Ends a frenzy. It bumps the stored frenzy count, sets the next deadline, and collapses the
    /// frenzy banner. After 0.2 s it shows the coins earned in the middle slot and the countdown to
    /// the next frenzy on top.
    /// </summary>
    IEnumerator SwapCoinFrenzyWithEarned()
    {
        int HowManyFrenzy = PlayerPrefs.GetInt("HowManyFrenzy");
        HowManyFrenzy = HowManyFrenzy + 1;
        Debug.Log("How many gifts is " + HowManyFrenzy);
        PlayerPrefs.SetInt("HowManyFrenzy", HowManyFrenzy);

        // Must follow the count update above, because the wait length is chosen from the stored
        // count. The first frenzy therefore leads to a wait of 5 m 10 s.
        SetWaitCoinFrenzyUntilTime();

        bannerCoinFrenzy.transform.DOScaleY(0, 0.2f).OnComplete(delegate ()
        {
            bannerCoinFrenzy.SetActive(false);
            RemoveBannerFromList(bannerCoinFrenzy);
        });
        yield return new WaitForSeconds(0.2f);

        UpdateCoinsEarnedText(coinFrenzyEarned);
        coinFrenzyEarned = 0;
        Show(bannerEarnedCoins, midTierBannerPosition, 0.0f, true);
        Show(bannerCoinFrenzyTimer, topTierBannerPosition, 0f, true);
        UpdateRemainingCoinFrenzyTimerText();

        // From the third frenzy on, local notifications are rescheduled. Existing ones are
        // cancelled, then one is set for the deadline and a reminder 7200 s (two hours) after it.
        if (HowManyFrenzy >= 3)
        {
            TimeSpan RemainingTime = DateTime.FromFileTime(Convert.ToInt64(PlayerPrefs.GetString("WaitUntilTime"))) - UnbiasedTime.Instance.Now();
          
            yield return new WaitForSeconds(1f);
            // Built from the Hours, Minutes and Seconds components, so whole days in the span are
            // not counted. RemainingTime was measured before the one-second wait above. Example: 5
            // h 0 m 59 s gives 18059, and the reminder gets 25259.
            int seconds = (RemainingTime.Hours * 3600) + (RemainingTime.Minutes * 60) + (RemainingTime.Seconds);
            int secondsReminder = seconds + 7200;
            Debug.Log("setting first notification in " + seconds + " " + ScriptLocalization.Get("Coin Frenzy is here") + " " + ScriptLocalization.Get("Coin Frenzy is here. Play it now"));
            Debug.Log("setting second notification in " + secondsReminder + " " + ScriptLocalization.Get("Coin Frenzy is here") + " " + ScriptLocalization.Get("Coin Frenzy is here. Let's play it now :)"));
            Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
            Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(ScriptLocalization.Get("Coin Frenzy is here"), ScriptLocalization.Get("Coin Frenzy is here. Play it now"), seconds);
            Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(ScriptLocalization.Get("Coin Frenzy is here"), ScriptLocalization.Get("Coin Frenzy is here. Let's play it now :)"), (secondsReminder));
        }
    }
    /// <summary>
    /// Example: 170 coins collected gives "30 COINS TO GO". At 200 or more the count is zero or
    /// negative, and the first time that happens the banner is swapped for the chest.
    /// </summary>
    public void UpdateBannerCoinsToGoText()
    {
        int coinsToGo = 200 - gameInstance.GetCoinCollected();
        bannerCoinsToGoText.text = coinsToGo + " " + ScriptLocalization.Get("COINS TO GO").ToUpper();
        if (coinsToGo <= 0 && !coinsToGoSwappedWithChest)
        {
            StartCoroutine("SwapCoinsToGoWithChest");
        }
    }

    /// <summary>
    /// Writes the next frenzy deadline from the stored count. A count of 0 means now, so the frenzy
    /// is available at once; 1 adds 5 m 10 s, 2 adds 10 m 10 s, 3 adds 50 m 59 s, and anything
    /// higher adds 5 h 59 s. The deadline is stored as a file-time string, which readers parse back
    /// with Convert.ToInt64 and DateTime.FromFileTime.
    /// </summary>
    void SetWaitCoinFrenzyUntilTime()
    {
        int HowManyFrenzy = PlayerPrefs.GetInt("HowManyFrenzy");
        DateTime UnbiasedTimeInstance = UnbiasedTime.Instance.Now();
        DateTime waitUntilDateTime = UnbiasedTimeInstance;
        if (HowManyFrenzy == 0)
        {
            //no setup;
        }
        else if (HowManyFrenzy == 1)
        {
            waitUntilDateTime = UnbiasedTimeInstance.AddMinutes(5);
            waitUntilDateTime = waitUntilDateTime.AddSeconds(10);
        }
        else if (HowManyFrenzy == 2)
        {
            waitUntilDateTime = UnbiasedTimeInstance.AddMinutes(10);
            waitUntilDateTime = waitUntilDateTime.AddSeconds(10);
        }
        else if (HowManyFrenzy == 3)
        {
            waitUntilDateTime = UnbiasedTimeInstance.AddMinutes(50);
            waitUntilDateTime = waitUntilDateTime.AddSeconds(59);
        }
        else
        {
            waitUntilDateTime = UnbiasedTimeInstance.AddHours(5);
            waitUntilDateTime = waitUntilDateTime.AddSeconds(59);
        }
        PlayerPrefs.SetString("WaitUntilTime", waitUntilDateTime.ToFileTime().ToString());
    }

    /// <summary>
    /// Creates a deadline first if none is stored, so there is a value to parse. Only the Hours and
    /// Minutes components are shown, and under an hour the format skips the hours argument.
    /// Example: 10 m 10 s left reads 10m, and 5 h 0 m 59 s reads 05h 00m.
    /// </summary>
    void UpdateRemainingCoinFrenzyTimerText()
    {
        if (!PlayerPrefs.HasKey("WaitUntilTime"))
        {
            SetWaitCoinFrenzyUntilTime();
        }
        TimeSpan RemainingTime = DateTime.FromFileTime(Convert.ToInt64(PlayerPrefs.GetString("WaitUntilTime"))) - UnbiasedTime.Instance.Now();
        string hoursMinutesString;
        if (RemainingTime.Hours == 0)
        {
            hoursMinutesString = String.Format("{1:D2}m", RemainingTime.Hours, RemainingTime.Minutes);
        }
        else
        {
            hoursMinutesString = String.Format("{0:D2}h {1:D2}m", RemainingTime.Hours, RemainingTime.Minutes);
        }
        bannerCoinFrenzyTimerText.text = ScriptLocalization.Get("COIN FRENZY IN").ToUpper() + " " + hoursMinutesString;
    }

    /// <summary>
    /// Uses the integer overload of Random.Range, so the frenzy lasts 5 to 11 whole seconds. The
    /// starting label follows the same padding rule as Update.
    /// </summary>
    void UpdateCoinFrenzyText()
    {
        coinFrenzyRandomTimer = UnityEngine.Random.Range(5, 12);
        Debug.Log("seting up frenzy text " + coinFrenzyRandomTimer);
        if (coinFrenzyRandomTimer > 9)
        {

            bannerCoinFrenzyText.text = ScriptLocalization.Get("COIN FRENZY") + " (00:" + coinFrenzyRandomTimer + ")";
        }
        else
        {
            bannerCoinFrenzyText.text = ScriptLocalization.Get("COIN FRENZY") + " (00:0" + coinFrenzyRandomTimer + ")";
        }
    }

    public void SetCanvasController(CanvasController canvas)
    {

        canvasInstance = canvas;
    }
    public void SetGameManager(GameManager game)
    {
        gameInstance = game;
    }

    public void SetCharacter(CharacterClass inputCharacter)
    {
        character = inputCharacter;
    }

    public void SetCar(CarClass inputCar)
    {
        car = inputCar;
    }

    public void SetScore(int inputScore)
    {
        score = inputScore;
    }

    /// <summary>
    /// Starts the progress bars, then stops early when this run's score reaches the next car or
    /// crown requirement; in that case BannerProgressController opens the unlocking page.
    /// Otherwise, after 0.2 s, it fills the middle and bottom slots using the first matching case
    /// below.
    /// </summary>
    IEnumerator ManageBanners()
    {
        bool willLoadAnyProgressBanners = AnimateProgressBanners();
        if (car.carScoreProgress + score >= car.nextCarLevelRequirement || character.charScoreProgress+score >= character.nextCrownRequirement)
        {
            Debug.Log("next crown requirement is " + character.nextCrownRequirement);
            yield break;
        }

        yield return new WaitForSeconds(0.2f);
        gameInstance.CheckShouldShowInterstitialAds();
        int numberOfUnlockable = gameInstance.GetNumberOfUnlockedAvailable();
        Debug.Log("number of unlockable sladkfjalskdjflakjsdf " + numberOfUnlockable);
        bool isChestReady = false;
        bool isAdvertisingReady = false;
        bool isCoinFrenzyAvailable = false;

        if (gameInstance.GetCoinCollected() >= 200 && numberOfUnlockable > 0)
        {
            isChestReady = true;
        }
        // x % 1 is 0 for any integer, so only IsAdvertisementReady decides this flag.
        if (gameInstance.IsAdvertisementReady() && (gameInstance.GetNumberOfGamesPlayed() % 1 == 0))
        {
            isAdvertisingReady = true;
        }

        // A frenzy is available once the stored deadline has passed. A missing deadline is created
        // first, and with a count of zero that deadline is now.
        if (!PlayerPrefs.HasKey("WaitUntilTime"))
        {
            SetWaitCoinFrenzyUntilTime();
        }
        TimeSpan RemainingTime = DateTime.FromFileTime(Convert.ToInt64(PlayerPrefs.GetString("WaitUntilTime"))) - UnbiasedTime.Instance.Now();
        if (RemainingTime.TotalSeconds <= 0)
        {
            isCoinFrenzyAvailable = true;
        }
        // The order of the cases sets priority: a frenzy offer beats a new best score, which beats
        // the chest and video banners.
        if (isChestReady && isCoinFrenzyAvailable)//chest and coin frenzy available
        {
            Show(bannerCoinFrenzy, midTierBannerPosition, 0f, true);
            UpdateCoinFrenzyText();
            Show(bannerUnlockChest, bottomTierBannerPosition, 0.25f, true);
        }
        else if (isCoinFrenzyAvailable)
        {
            Show(bannerCoinFrenzy, midTierBannerPosition, 0f, true);
            UpdateCoinFrenzyText();
            Show(bannerCoinsToGo, bottomTierBannerPosition, 0.25f, true);
            UpdateBannerCoinsToGoText();
        }
        else if (gameInstance.IsBestScore())
        {
            canvasInstance.SetPolaroidTextTo("NEW BEST");
            canvasInstance.ShowPolaroid(true);
        }
        else if (isChestReady && isAdvertisingReady)
        {
            Show(bannerUnlockChest, midTierBannerPosition, 0f, true);
            Show(bannerEarnCoins, bottomTierBannerPosition, 0.25f, true);
        }
        else if (isChestReady && !isAdvertisingReady)
        {
            Show(bannerUnlockChest, midTierBannerPosition, 0f, true);
        }
        else if (isAdvertisingReady && !isChestReady)
        {
            Show(bannerEarnCoins, midTierBannerPosition, 0f, true);
            // The integer overload returns 0, 1 or 2, so coins-to-go shows two times in three and
            // the frenzy countdown shows otherwise.
            if (UnityEngine.Random.Range(0, 3) >= 1)
            {
                Show(bannerCoinsToGo, bottomTierBannerPosition, 0.25f, true);
                UpdateBannerCoinsToGoText();
            }
            else
            {
                Show(bannerCoinFrenzyTimer, bottomTierBannerPosition, 0.25f, true);
                UpdateRemainingCoinFrenzyTimerText();
            }
        }
        else
        {
            // A value of 1 or less from Range(0f, 2.5f) is about a 40% chance of showing the
            // polaroid. A snapshot is taken only if none was taken already.
            if (UnityEngine.Random.Range(0f, 2.5f) <= 1f)
            {
                if (!gameInstance.isScreenshotTaken)
                {
                    gameInstance.TakeSnapShot(false, false);
                }
                canvasInstance.ShowPolaroid(true);
            }
            else
            {
                Show(bannerCoinFrenzyTimer, midTierBannerPosition, 0f, true);
                UpdateRemainingCoinFrenzyTimerText();
                Show(bannerCoinsToGo, bottomTierBannerPosition, 0.25f, true);
                UpdateBannerCoinsToGoText();
            }
        }

        // While progress bars are animating, CheckIfReached in BannerProgressController opens the
        // game over menu once the counting ends.
        if (!willLoadAnyProgressBanners) //if none of the progress banners are to be displayed
        {
            canvasInstance.DisplayGameOverMenu(); //automatically show the save score menu
        }


    }

    /// <summary>
    /// Returns the frenzy image's world position; assigning it to a Vector2 drops z.
    /// </summary>
    public Vector2 GetCoinFrenzyPosition()
    {
        return bannerCoinFrenzyImage.transform.position;
    }
    public void StartRandomiseBanners()
    {
        StartCoroutine("ManageBanners");
    }

    /// <summary>
    /// Skips the car bar at gold and the crown bar at gold crown. Mathf.Min caps the target at the
    /// requirement, so a reached goal fills the bar exactly. Example: progress 180, score 50,
    /// requirement 200 animates 180 to 200.
    /// </summary>
    private bool AnimateProgressBanners() //returns true if its actually going progressbanners to be loaded.
    {
        bool willLoadAnyProgressBanner = false;
        if (car.carLevel != CarClass.CarLevel.carGold)
        {
            Show(bannerCarProgress, bannerCarProgress.transform.localPosition, 0f, false);
            bannerProgressInstance.AnimateCarProgress(car, car.carScoreProgress, Mathf.Min(car.nextCarLevelRequirement, car.carScoreProgress + score));
            willLoadAnyProgressBanner = true;
        }

        if (character.crownLevel != CharacterClass.CrownLevel.crownGold)
        {
            Show(bannerCharacterProgress, bannerCharacterProgress.transform.localPosition, 0f, false);
            bannerProgressInstance.AnimateCharacterProgress(character, character.charScoreProgress, Mathf.Min(character.nextCrownRequirement, character.charScoreProgress + score));
            willLoadAnyProgressBanner = true;
        }
        return willLoadAnyProgressBanner;
    }

    void Start()
    {
    }

    /// <summary>
    /// Activates the banner at the slot position with its height flattened to zero, then tweens it
    /// to full scale over 0.25 s after delay. Staggered delays make the slots pop in one after
    /// another.
    /// </summary>
    private void Show(GameObject bannerToShow, Vector3 tierPosition, float delay = 0f, bool addToList = true)
    {
        Debug.Log("showing " + bannerToShow.name);
        bannerToShow.gameObject.SetActive(true);
        bannerToShow.transform.localPosition = tierPosition;
        bannerToShow.transform.localScale = new Vector3(1, 0, 1);
        bannerToShow.transform.DOScale(Vector3.one, 0.25f).SetDelay(delay);
        if (addToList)
        {
            bannerList.Add(bannerToShow);
        }
    }

    /// <summary>
    /// Removes only the first entry matching the object; any later duplicate entries stay in the
    /// list.
    /// </summary>
    private void RemoveBannerFromList(GameObject bannerObject)
    {
        for (int i = 0; i < bannerList.Count; i++)
        {
            if (bannerList[i] == bannerObject)
            {
                bannerList.RemoveAt(i);
                break;
            }
        }
    }
}
