/*
 * Runs the whole game session in one scene. Awake and Start restore saved progress from
 * PlayerPrefs, build the first wall and the player's car, and show the splash or the menu. Each
 * level then follows a chain of DOTween callbacks and coroutines: CreateWallForLevel raises a
 * target wall, CreateBarForLevel grows a bar, and CreateBridgeForLevel spawns sliding bridges that
 * Update drops on each tap. Once every bridge has settled, the camera pans, the car drives to the
 * target wall and NextLevel starts the next round. SetGameOver opens the continue flow, which is
 * paid with coins or a rewarded ad, or else ends in the fall scene and the result banner. Shared
 * flags such as CurrentGameState, EnableTouch, GameOver, move and BridgeScore decide what Update
 * and the callbacks may do, and the static Instance lets other components reach this manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TextFx;
using TMPro;
using SA.Pattern;
using System.IO;
using UnityEngine.Analytics;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using ArabicSupport;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Decorative starting bridges, one prefab per car level. CreateFakeStartingBridges chooses
    /// one, and SpawnPlayer calls it only when DistanceTravelled is 0 or more, so a first-ever run
    /// never gets them.
    /// </summary>
    public GameObject StartingBridgesNormalPrefab;
    public GameObject StartingBridgesSilverPrefab;
    public GameObject StartingBridgesGoldPrefab;


    /// <summary>
    /// Perspective camera used only in the opening scene. PlayOpeningScene turns it on and
    /// SwitchCamera turns it off again before handing back to MainCamera.
    /// </summary>
    public GameObject secondCamera;


    private UnlockingListManager unlockingListManager;

    /// <summary>
    /// Car travel speed in world units per second, applied per frame in Update while move is set.
    /// At 60 fps the car advances about 0.125 units per frame.
    /// </summary>
    private float carSpeed = 7.5f;

    /// <summary>
    /// Bounds on how long one sweep of a bridge takes. Without variation, GetBridgeSpeedForLevel
    /// returns max(2.25 - 0.1 * level, 1.3), so level 5 gives 1.75 s and level 10 or above gives
    /// the 1.3 s floor.
    /// </summary>
    private float SlowestBridgeTime = 2.25f;
    private float FastestBridgeTime = 1.3f;

    /// <summary>
    /// Bounds on how far a bridge starts from the centre line. Without variation,
    /// CreateBridgeForLevel uses min(2.5 + 0.25 * level, 4), so level 4 gives 3.5 and level 6 or
    /// above gives 4.
    /// </summary>
    private float MaxBridgeOffset = 4f;
    private float MinBridgeOffset = 2.5f;

    /// <summary>
    /// Bounds for GetNumberOfBridges. The count moves between MinNumberOfBridges and
    /// MaxNumberOfBridges, and MinNumberOfBridges rises by one each time the count reaches the
    /// maximum, so the range narrows over a run.
    /// </summary>
    private int MaxNumberOfBridges = 10;
    private int MinNumberOfBridges = 3;

    private int currentNumberOfBridges = 3;

    /// <summary>
    /// State for GetBarThickness, which steps currentBarThickness by 0.1 between MinThicknessBar
    /// and a MaxThicknessBar that shrinks over time. CreateBarForLevel spawns each bar at the
    /// previous thickness.
    /// </summary>
    private bool barThicknessGoingSmall = true;
    private float MinThicknessBar = 0.4f;
    private float MaxThicknessBar = 0.9f;
    private float currentBarThickness = 0.9f;

    /// <summary>
    /// Bounds for a moving bar's duration. GetBarSpeedForLevel returns max(2 - 0.05 * level, 1.5),
    /// so level 6 gives 1.7 and level 10 or above gives 1.5.
    /// </summary>
    private float SlowestBarTime = 2f;
    private float FastestBarTime = 1.5f;
    /// <summary>
    /// Chosen once per wall in CreateBarForLevel. isBarMoving also decides whether a continue
    /// resumes or restarts the bar, and the other two flags feed GetBridgeSpeedForLevel and
    /// CreateBridgeForLevel.
    /// </summary>
    private bool isBarMoving;
    private bool isBridgeSpeedVaried;
    private bool isBridgeOffsetVaried;

    /// <summary>
    /// Set by PanCameraOnCar and cleared by MoveCarForward. It stops Update from starting the pan
    /// again on every frame while the camera tween is still running.
    /// </summary>
    private bool isPanningOnCamera;
    private bool InitialCameraMovement;

    public GameObject handTutorial;

    public List<Texture> palletteTextureList;

    public GameObject Ground;

    /// <summary>
    /// Offsets added to the car's position to place MainCamera. LateUpdate, SetGamePlay and
    /// PanCameraOnCar use CameraAndCarOffset, and MoveCameraToCurrentBridgeScoreForRotation uses
    /// only its x or z part.
    /// </summary>
    private Vector3 CameraAndCarOffset;
    private Vector3 CameraAndBridgeOffset;

    private bool MainMenuScreen;

    public Button PolaroidButton;

    public GameObject PlayButtonOpeningScene;
    public GameObject FastForwardButtonOpeningScene;

    private float OrthoSizeGamePlay;

    public GameObject FirstTutorialPrefab;
    public GameObject SecondTutorialPrefab;
    public GameObject ThirdTutorialPrefab;

    public GameObject FirstTutorialTextBackup;
    public GameObject SecondTutorialTextBackup;
    public GameObject ThirdTutorialTextBackup;

    public GameObject DialogTextFX;
    public GameObject CheckpointTextFX;

    private FlowSingleton flowInstance;

    public GameObject WallFirstPrefab;
    public GameObject WallTargetPrefab;
    public GameObject WallVPrefab;

    public GameObject BridgePrefab;
    public GameObject BarPrefab;

    private GameObject firstTutorial;
    private GameObject secondTutorial;
    private GameObject thirdTutorial;

    public PlayerController player;

    private float CurrentWallWhereCarIs;

    private GameObject Bar;

    private Vector3 FirstTouchLocation;

    private bool EndlessMode;

    /// <summary>
    /// Counts the perfect sounds played on this wall and picks the next clip in PlayPerfectSFX.
    /// NextLevel and Start reset it to 0.
    /// </summary>
    private int perfectBridgeCount;

    private bool GameStart;

    private string CurrentLevelString;
    private string LevelAchievedString;

    private bool autoContinue;

    /// <summary>
    /// Makes DeclineOfferToContinue run only once per scene load. Nothing here clears it; Restart
    /// reloads the scene instead.
    /// </summary>
    private bool hasDeclinedOfferToContinue;

    private float WallThickness;

    private bool IsEndless;

    private Vector3 LatestCameraPositionBeforeNextLevel;

    private bool IsCurrentBridgeSleeping;

    /// <summary>
    /// Static count of bridges marked perfect on the current wall. It is compared with
    /// CurrentWall.NumberOfBridges for the multiplier and for the perfect celebration.
    /// DestroyBridges decrements it for every perfect bridge it removes, and NextLevel resets it to
    /// 0.
    /// </summary>
    public static int BridgeScorePerfect = 0;

    private Sequence FocusOnMeSequence;

    public ParticleSystem ConfettiParticle;
    private bool isConfettiPlaying;

    /// <summary>
    /// ObscuredInt values convert implicitly to and from int, so the arithmetic, comparisons and
    /// PlayerPrefs calls below use them like plain ints.
    /// </summary>
    private ObscuredInt CurrentLevel;
    private ObscuredInt DistanceTravelled;
    private ObscuredInt CheckPointScore;
    private ObscuredInt LevelAchieved;
    private ObscuredInt BestScore;
    private ObscuredInt Score;
    /// <summary>
    /// Amount that AddScore adds for each placed bridge. StartMainMenu sets it to 1, and
    /// UpdateScoreMultiplierProgress raises it by one per perfect wall, up to the player's maximum.
    /// </summary>
    private ObscuredInt ScoreMultiplier;
    private ObscuredInt CoinCollected;
    private ObscuredInt LevelScore;

    private ObscuredInt SelectedCar;
    private ObscuredInt SelectedCharacter;

    // if 0 then not random, if 1 then randomize it
    public int isCharacterRandom;
    public int isCarRandom;

    private bool newBestScore;

    /// <summary>
    /// Coin price of the next continue. It starts at 30 on every scene load and doubles after each
    /// paid or ad-funded continue, so the prices run 30, 60, 120.
    /// </summary>
    public static ObscuredInt CurrentContinuePayCoin;
    /// <summary>
    /// Starts at 1 and grows by one with each continue. Once it passes 3, SetGameOver stops
    /// offering the continue UI.
    /// </summary>
    private ObscuredInt currentNumberOfContinue;

    private GameObject Bridge;
    public CanvasController Canvas;
    public Camera MainCamera;
    /// <summary>
    /// Static handle set in Awake. Static helpers such as SetGameOver, AddCoin and
    /// AddScoreWithScore reach the live manager through it.
    /// </summary>
    public static GameManager Instance;
    /// <summary>
    /// While true, Update moves the car toward WallTarget along CurrentWall.Direction. Update
    /// clears it when the car reaches or passes the target.
    /// </summary>
    public bool move;
    /// <summary>
    /// While true, LateUpdate puts the camera at the car's position plus CameraAndCarOffset on
    /// every frame.
    /// </summary>
    private bool shouldCameraPanOnCar;
    /// <summary>
    /// Duration of the last bridge sweep. It is recorded only for the analytics events sent on
    /// failure and on decline.
    /// </summary>
    private float latestBridgeMoveDuration;

    private float AmountToMove;

    public GameObject Car;

    /// <summary>
    /// Gates the bridge-drop tap and the menu tap. Each tap clears it, and EnableTouchNow sets it
    /// again once the next bridge has finished scaling in.
    /// </summary>
    private bool EnableTouch;

    private bool IsUpdatingWall;

    private float WallOffsetToMoveBy;

    /// <summary>
    /// CurrentWall is the wall the car stands on, and WallTarget is the wall it drives to next.
    /// CreateWallForLevel promotes WallTarget to CurrentWall before it builds a new target.
    /// </summary>
    private WallController WallTarget;
    private WallController CurrentWall;

    public GameObject ScoreLabel, BestScoreLabel;

    /// <summary>
    /// 0 until the tutorial walls are done and 1 afterwards. It is stored under the
    /// "FinishTutorial" key and set to 1 in UpdateCheckpoint.
    /// </summary>
    private int hasFinishTutorial;
    public static bool InTarget;

    /// <summary>
    /// Bridges placed on the current wall, in placement order. Their index is the slot used by
    /// DestroyBridges, FindIndexOfClosestBridgeThatFall and coin cleanup.
    /// </summary>
    private List<GameObject> BridgeThatFallArray;
    private List<GameObject> BridgeGameObjectTempArray;
    private List<GameObject> CoinGameObjectTempArray;
    private List<GameObject> PerfectBridgeGameObjectTempArray;

    public static bool IsUpdatingTarget;

    /// <summary>
    /// Number of bridges placed on the current wall. It also sets where the next bridge spawns, one
    /// unit further along the travel direction per bridge, and on which side it starts, alternating
    /// on odd counts.
    /// </summary>
    private int BridgeScore;

    public GameObject sceneContainer;
    public GameObject skipButton;
    public GameObject snapshotButton;

    public GameObject CoinPrefab;

    /// <summary>
    /// Set by SetGameOver and cleared by SetGamePlay and SetContinuePlay. While it is true, Update
    /// skips the tap and bridge-settling logic.
    /// </summary>
    private bool GameOver;

    public GameState CurrentGameState;

    private AudioSource audioSource;

    public List<AudioClip> perfectSFXList;

    public AudioClip dropCarSFX;
    public AudioClip dropCharacterSFX;
    public AudioClip confettiPerfectSFX;
    public AudioClip failSFX;
    public AudioClip gameOverSFX;
    public AudioClip nudgeScoreSFX;
    public AudioClip screenshotSFX;
    public AudioClip fallCarSFX;

    public GameObject SplashScreen;


    /// <summary>
    /// Direction flag for GetNumberOfBridges. It becomes true when the count hits the maximum and
    /// false when it hits the minimum.
    /// </summary>
    private bool bridgeNumberGoingDown;

    //share screenshot
    public Camera ScreenshotCamera;
	public GameObject ScreenshotCanvas;

    public TextMeshProUGUI scoreScreenshot;
    public TextMeshProUGUI bestScoreScreenshot;

    public GameObject leftBottomTitle, rightBottomTitle;

	private Texture2D screenShot;

	/// <summary>
	/// Stops a second capture for the same result. DeclineOfferToContinue clears it, and
	/// ShareButtonGameOver and MovePlayerForward check it.
	/// </summary>
	public bool isScreenshotTaken = false;

    //crossPromote class
    public Button CrossPromoteButton;
    private string CrossPromoteURLLink;
    /// <summary>
    /// Response of the first cross-promote request. Its text is used as the PlayerPrefs key that
    /// counts how often the promotion was shown or clicked.
    /// </summary>
    private WWW wwwWhichGame;
    private bool shouldShowCrossPromote;

    // unlocking page camera
    public Camera UnlockingCamera;

    /// <summary>
    /// Shows the splash for 2 s, then shrinks its RectTransform to zero over 0.5 s. The menu
    /// appears and touch is enabled only in the completion callback, so a tap during the splash
    /// cannot start a game.
    /// </summary>
    IEnumerator StartSplash()
    {
        SplashScreen.SetActive(true);
        yield return new WaitForSeconds(2.0f);

        SplashScreen.GetComponent<RectTransform>().DOSizeDelta(Vector2.zero, 0.5f).SetEase(Ease.InQuad).OnComplete(() =>
        {
            StartMenu();
            EnableTouch = true;
            Destroy(SplashScreen);
        });
    }
    /// <summary>
    /// Downloads a short text and uses the text itself as a PlayerPrefs counter key. If the counter
    /// is below 5, it starts ShowCrossPromote and increments the counter. For example, a count of 4
    /// shows the promotion once more and stores 5, and later launches skip it. A download error or
    /// one specific reply returns without showing anything.
    /// </summary>
    IEnumerator CheckShouldShowCrossPromote()
    {
        wwwWhichGame = new WWW("https://crosspromote.example/CrossPromoteBridgeRider/CrossPromoteWhatGame.txt");
        yield return wwwWhichGame;
        if (!string.IsNullOrEmpty(wwwWhichGame.error))
        {
            Debug.Log(wwwWhichGame.error);
            yield break;
        }
        if (wwwWhichGame.text == "Dont Show")
        {
            yield break;
        }
        int clickCrossPromote = PlayerPrefs.GetInt(wwwWhichGame.text);
        if (clickCrossPromote < 5)
        {
            StartCoroutine("ShowCrossPromote");
            clickCrossPromote += 1;
            PlayerPrefs.SetInt(wwwWhichGame.text, clickCrossPromote);
        }
    }
    /// <summary>
    /// Starts the image-URL request and the link request together, then waits for them in turn. The
    /// image at the returned URL becomes a sprite with a bottom-left pivot and 100 pixels per unit.
    /// shouldShowCrossPromote is set only after all steps succeed, so DeclineOfferToContinue shows
    /// the promotion only when an image was loaded.
    /// </summary>
    IEnumerator ShowCrossPromote()
    {
        WWW wwwCrossPromoteImageURL = new WWW("https://crosspromote.example/CrossPromoteBridgeRider/CrossPromoteImageURL.txt");
        WWW wwwIOSLinkText = new WWW("https://crosspromote.example/CrossPromoteBridgeRider/CrossPromoteiOSGameURL.txt");
        yield return wwwCrossPromoteImageURL;
        if (!string.IsNullOrEmpty(wwwCrossPromoteImageURL.error))
        {
            Debug.Log(wwwCrossPromoteImageURL.error);
            yield break;
        }
        Debug.Log("content of images text " + wwwCrossPromoteImageURL.text);

        WWW wwwLoadImage = new WWW(wwwCrossPromoteImageURL.text);
        yield return wwwLoadImage;
        if (!string.IsNullOrEmpty(wwwLoadImage.error))
        {
            Debug.Log(wwwLoadImage.error);
            yield break;
        }

        Sprite NewSprite = Sprite.Create(wwwLoadImage.texture, new Rect(0, 0, wwwLoadImage.texture.width, wwwLoadImage.texture.height), new Vector2(0, 0), 100.0f);

        CrossPromoteButton.GetComponent<Image>().sprite = NewSprite;

        yield return wwwIOSLinkText;
        CrossPromoteURLLink = wwwIOSLinkText.text;
        Debug.Log("content of iOSLinkText text " + wwwIOSLinkText.text);

        shouldShowCrossPromote = true;
    }
    /// <summary>
    /// Shows the title. The car button is shown only after the tutorial is finished.
    /// </summary>
    private void StartMenu()
    {
        CurrentGameState = GameState.mainMenuState;
        Canvas.DisplayMainTitle(0.0f);
        if (hasFinishTutorial > 0)
        {
            Canvas.DisplayCarButton(0.0f);
        }
    }

    public void SetTapAnywhereToRestartTo(bool input)
    {
        EnableTapAnywhereToRestart = input;
    }

    private void SetupQualitySetting()
    {
    }

    public int GetCurrentLevel()
    {
        return CurrentLevel;
    }

    /// <summary>
    /// Sets Instance first so that Canvas and the other components can use it during their own
    /// setup. Then it restores the saved car and character choices and the random flags, and
    /// prepares the unlocking list.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        Shader.WarmupAllShaders();
        Canvas.SetGameManagerInstance(Instance);
        SelectedCar = PlayerPrefs.GetInt("SelectedCar");
        SelectedCharacter = PlayerPrefs.GetInt("SelectedCharacter");

        isCarRandom = PlayerPrefs.GetInt("IsCarRandom");
        isCharacterRandom = PlayerPrefs.GetInt("IsCharacterRandom");

        flowInstance = FlowSingleton.flowInstance;
        unlockingListManager = GetComponent<UnlockingListManager>();
        unlockingListManager.SetPlayerInstance(player);
        unlockingListManager.UpdateUnlockingList();
        audioSource = GetComponent<AudioSource>();


        // On a first launch the tutorial key is missing, so it is stored as 0 and the state
        // becomes tutorialState. The read that follows then returns 0 in both cases, and the
        // hidden tutorial prompts are instantiated.
        if (PlayerPrefs.HasKey("FinishTutorial")) {
        } else
        {
            hasFinishTutorial = 0;
            CurrentGameState = GameState.tutorialState;
            PlayerPrefs.SetInt("FinishTutorial", hasFinishTutorial);
        }
        hasFinishTutorial = PlayerPrefs.GetInt("FinishTutorial");

        if (hasFinishTutorial == 0)
        {
            InstantiateTutorials();
        }
    }

    public bool GetCharacterRandom()
    {
        return (isCharacterRandom > 0);
    }
    public bool GetCarRandom()
    {
        return (isCarRandom > 0);
    }

    /// <summary>
    /// Unlocks the car in the unlocking list. It then builds a CarClass of that type, marks it
    /// unlocked and saves it. The index is cast straight to CarType, so it must be a valid enum
    /// value.
    /// </summary>
    public static void UnlockCarAndSave(int index)
    {
        Instance.unlockingListManager.UnlockCarAndSave(index);
        CarClass thisCar = new CarClass();
        thisCar.CreateNewCar((CarClass.CarType)index);
        thisCar.unlocked = true;
        thisCar.SaveCar();
    }
    public static void UnlockCharacterAndSave(int index)
    {
        Instance.unlockingListManager.UnlockCharacterAndSave(index);
        CharacterClass thisCharacter = new CharacterClass();
        thisCharacter.CreateNewCharacter((CharacterClass.CharacterType)index);
        thisCharacter.unlocked = true;
        thisCharacter.SaveCharacter();
    }

    /// <summary>
    /// Refreshes the unlocking list first, so the count reflects the latest saved unlocks.
    /// </summary>
    public int GetNumberOfUnlockedAvailable()
    {
        unlockingListManager.UpdateUnlockingList();
        return unlockingListManager.GetNumberOfUnlockedAvailable();
    }

    /// <summary>
    /// Picks the share text by comparing Score with BestScore. With both at 42 it sends the "best
    /// score" wording, and with a score of 30 against a best of 42 it sends "30 ... My best is 42".
    /// </summary>
    private string GetSocialMessage()
    {
        string storeLink = "https://play.google.com/store/apps/details?id=com.lorbetro.bridgerider";
        

        if (BestScore == Score)
        {
            return "My Best Score on #BridgeRider is "+ BestScore+". Can you beat me? " + storeLink;
        } else
        {
            return (Score + " on #BridgeRider. My best is " + BestScore+". "+ storeLink);
        }
    }

    public bool IsBestScore()
    {
        return newBestScore;
    }

    /// <summary>
    /// Captures a screenshot if none exists yet, then opens the polaroid. Sharing waits 0.55 s so
    /// that TakingSnapShot, which first waits for the end of the frame, has time to fill
    /// screenShot.
    /// </summary>
    public void ShareButtonGameOver()
    {
        if (!isScreenshotTaken)
        {
            TakeSnapShot(false, true);
        }
        Canvas.ShowPolaroid(true);
        StartCoroutine("ShareWithDelay", (0.55f));

    }

    IEnumerator ShareWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        UM_ShareUtility.ShareMedia("BridgeRider", GetSocialMessage(), screenShot);
    }

    public void TakeSnapshotFromButton()
    {
        TakeSnapShot(true, true);
    }

    /// <summary>
    /// Hides one of the two bottom titles depending on whether the wall faces 0 degrees, then turns
    /// on the screenshot canvas for the capture coroutine. isScreenshotTaken is set at once, before
    /// the capture has finished.
    /// </summary>
    public void TakeSnapShot(bool playSFX, bool shouldShowPolaroid)
    {
        scoreScreenshot.text = Score.ToString();
        bestScoreScreenshot.text = "Best: " + BestScore;

        if (CurrentWall.Direction == 0.0f)
        {
            rightBottomTitle.SetActive(false);
        } else
        {
            leftBottomTitle.SetActive(false);
        }

        ScreenshotCanvas.SetActive(true);
        if (playSFX)
        {
            audioSource.PlayOneShot(screenshotSFX);
        }        
        StartCoroutine("TakingSnapShot", shouldShowPolaroid);
        isScreenshotTaken = true;
	}
    /// <summary>
    /// Waits until the frame has rendered, then draws ScreenshotCamera into a screen-sized
    /// RenderTexture and reads it into screenShot. It restores the camera target and the active
    /// texture before destroying the RenderTexture. The PNG overwrites Screenshot.png in
    /// persistentDataPath, and the same bytes are reloaded to build the polaroid sprite.
    /// </summary>
    private IEnumerator TakingSnapShot(bool shouldShowPolaroid)
    {
        yield return new WaitForEndOfFrame();
        int resWidth = Screen.width;
        int resHeight = Screen.height;
        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        ScreenshotCamera.targetTexture = rt;
        screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, true);
        ScreenshotCamera.Render();
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        screenShot.Apply();
        ScreenshotCamera.targetTexture = null;
        RenderTexture.active = null;
        DestroyObject(rt);
        byte[] bytes = screenShot.EncodeToPNG();
        string filename = "Screenshot.png";
        string Path_Name = Path.Combine(Application.persistentDataPath, filename);
        File.WriteAllBytes(Path_Name, bytes);
        Debug.Log(string.Format("Took screenshot to: {0}", Path_Name));
        ScreenshotCanvas.SetActive(false);



        screenShot.LoadImage(bytes);
        Sprite NewSprite = Sprite.Create(screenShot, new Rect(0, 0, screenShot.width, screenShot.height), new Vector2(0, 0), 100.0f);

        PolaroidButton.GetComponent<Image>().sprite = NewSprite;

        if (shouldShowPolaroid)
        {
            Canvas.ShowPolaroid(false);
        }
    }
    /// <summary>
    /// Builds an Android ACTION_SEND intent through JNI with the subject, title and text extras.
    /// The image stream is attached only when the file at imageFileName exists; otherwise only the
    /// text is shared. The intent is started from Unity's current activity, so this works only on
    /// Android.
    /// </summary>
    public static void ShareImage(string imageFileName, string subject, string title, string message)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), title);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject imageDir = new AndroidJavaObject("java.io.File", imageFileName);
        AndroidJavaObject imageUri = uriClass.CallStatic<AndroidJavaObject>("fromFile", imageDir);
        bool isCheck = imageDir.Call<bool>("exists");
        Debug.Log("File exist : " + isCheck);

        if (isCheck)
        {
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), imageUri);
        }

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("startActivity", intentObject);
    }

    /// <summary>
    /// Rounds to the nearest multiple of 10, with 5 rounding up. For example, 23 becomes 20, 25
    /// becomes 30 and 47 becomes 50. A negative input keeps C#'s negative remainder: -3 has a
    /// remainder of -3, which is below 5, so it becomes 0.
    /// </summary>
    private int RoundToNearestTenth(int numberToRound)
    {
        Debug.Log("number to round is "+ numberToRound);
        int remainder = numberToRound % 10;
        if (remainder < 5)
        {
            numberToRound -= remainder;
        } else
        {
            numberToRound += (10 - remainder);
        }
        Debug.Log("roundedNumber is " + numberToRound);
        return numberToRound;
    }

    /// <summary>
    /// Sets up the menu scene. The order matters: the level keys must be chosen before CurrentLevel
    /// is read, and CreateStartingWall must run before SpawnPlayer, which places the car on
    /// CurrentWall.
    /// </summary>
    private void StartMainMenu()
    {
        MainMenuScreen = true;
        WallThickness = 5f;

        BridgeThatFallArray = new List<GameObject>();

        OrthoSizeGamePlay = 6f;
        MainCamera.orthographicSize = OrthoSizeGamePlay;

        WallOffsetToMoveBy = 7.81f;

        CurrentLevelString = "CurrentLevel";
        LevelAchievedString = "LevelAchieved";

        // Endless mode reads and writes separate PlayerPrefs keys, so normal and endless progress
        // never overwrite each other.
        if (ModeSelectController.ModeSelected == ModeSelected.Endless)
        {
            IsEndless = true;
        }

        if (IsEndless)
        {
            CurrentLevelString = "CurrentLevelEndless";
            LevelAchievedString = "LevelAchievedEndless";
        }

        CameraAndCarOffset = new Vector3(-10f, 8.62f, -10f);
        CameraAndBridgeOffset = new Vector3(-14.07f, 11.81f, -15.69f);

        // A missing key reads as 0, so the level is clamped to at least 1.
        CurrentLevel = Mathf.Max(PlayerPrefs.GetInt(CurrentLevelString), 1);

        // On a first install the distance is stored as -10. The negative value makes
        // CreateStartingWall use the first-wall prefab and makes SpawnPlayer skip the starting
        // bridges.
        if (!PlayerPrefs.HasKey("DistanceTravelled"))
        {

            DistanceTravelled = -10;
            PlayerPrefs.SetInt("DistanceTravelled", DistanceTravelled);
        }
        DistanceTravelled = PlayerPrefs.GetInt("DistanceTravelled");

        if (!flowInstance.hasShownSplashScreen)
        {
            StartCoroutine("StartSplash");
            flowInstance.hasShownSplashScreen = true;
        } else
        {
            StartMenu();
            EnableTouch = true;
        }

        CreateStartingWall(); // the first wall

        SpawnPlayer();

        BridgeGameObjectTempArray = new List<GameObject>();

        LevelAchieved = PlayerPrefs.GetInt(LevelAchievedString);

        Application.targetFrameRate = 60;

        ScoreMultiplier = 1;

        BridgeScorePerfect = 0;

        CoinGameObjectTempArray = new List<GameObject>();
        CoinCollected = PlayerPrefs.GetInt("CoinsCollected");
        Canvas.SetLabelCoinForAnimationTo(CoinCollected);
        Canvas.UpdateCoinLabel();
        Instance.BestScore = PlayerPrefs.GetInt("BestScore");
        Instance.BestScoreLabel.GetComponent<TextMeshProUGUI>().text = "BEST: " + Instance.BestScore.ToString();

        // Continue pricing restarts on every scene load, so each new run pays 30 coins for its
        // first continue again.
        CurrentContinuePayCoin = 30;
        currentNumberOfContinue = 1;
    }

    /// <summary>
    /// Plays the intro. It raises a target wall with CurrentLevel + 2 bridges at z = -5 and
    /// switches to the perspective camera. After the field-of-view zoom it chains SwitchCamera,
    /// then MovePlayerForward, then MakePlayerFall, which ends in Restart because the state stays
    /// openingSceneState.
    /// </summary>
    public void PlayOpeningScene()
    {
        CurrentGameState = GameState.openingSceneState;
        PlayButtonOpeningScene.SetActive(false);
        FastForwardButtonOpeningScene.SetActive(true);
        flowInstance.SkipOpeningScene();
        WallController wallFirst = Instantiate(WallTargetPrefab, new Vector3(0f, WallTargetPrefab.transform.position.y, -5f), Quaternion.identity).GetComponent<WallController>();
        wallFirst.Direction = 0;
        wallFirst.StartingBridgeIndex = 0;
        wallFirst.NumberOfBridges = CurrentLevel + 2;
        wallFirst.transform.DOBlendableMoveBy(new Vector3(0f, WallOffsetToMoveBy, 0f), 0.5f);
        wallFirst.SetFenceMaterial(sceneContainer.GetComponent<SceneContainer>().CarMaterialList[(int)player.GetSelectedCarLevel()]);

        

        secondCamera.SetActive(true);
        secondCamera.transform.position = new Vector3(0, 15.72f, 2.9f);
        MainCamera.gameObject.SetActive(false);
        secondCamera.GetComponent<Camera>().DOFieldOfView(50, 0.2f).SetDelay(0.75f).OnComplete(()=> { StartCoroutine("SwitchCamera"); });

        
        
    }

    /// <summary>
    /// After 1.2 s it returns to MainCamera at orthographic size 1.5, zooms out to 3, and then
    /// drives the car forward with no extra delay.
    /// </summary>
    IEnumerator SwitchCamera()
    {
        yield return new WaitForSeconds(1.2f);
            secondCamera.SetActive(false); //disable second camera
            MainCamera.gameObject.SetActive(true);

            MainCamera.orthographicSize = 1.5f;
            MainCamera.DOOrthoSize(3f, 0.5f).SetDelay(0.5f).OnComplete(()=> { StartCoroutine("MovePlayerForward", 0.0f); });
    }

    /// <summary>
    /// Once set, nothing here clears it, so MovePlayerForward runs at most once per scene load,
    /// whether it is reached from the intro or from game over.
    /// </summary>
    bool ifAlreadyMovingPlayerForward;
    IEnumerator MovePlayerForward(float delay)
    {
        if (ifAlreadyMovingPlayerForward)
        {
            yield break;
        }

        ifAlreadyMovingPlayerForward = true;

        yield return new WaitForSeconds(delay);

        float moveXby = 0f;
        float moveZby = 0f;
        // Picks a point 3.75 units past the current wall along its travel direction: -z for 0, +x
        // for 270, -x for 90 and +z for 180. The car then drives off that edge. Any state other
        // than the intro or game over leaves both offsets at 0.
        if (CurrentGameState == GameState.openingSceneState)
        {
            moveZby = -3.75f;
        }
        else if (CurrentGameState == GameState.gameOverState)
        {
            if (CurrentWall.Direction == 0)
            {
                moveZby = -3.75f;
            }
            else if (CurrentWall.Direction == 270f)
            {
                moveXby = 3.75f;
            }
            else if (CurrentWall.Direction == 90f)
            {
                moveXby = -3.75f; ;
            }
            else if (CurrentWall.Direction == 180f)
            {
                moveZby = 3.75f;
            }
        }

        // Kills running tweens first so that earlier car and camera tweens do not fight the new
        // ones. The camera's completion callback starts MakePlayerFall.
        Car.transform.DOKill(false);

        Car.transform.DOMove(new Vector3(CurrentWall.transform.position.x + moveXby, Car.transform.position.y, CurrentWall.transform.position.z + moveZby), 1.25f).OnStart(() => { StartCoroutine("SpeedUpTheWheel"); });
        MainCamera.transform.DOKill(false);
        MainCamera.transform.DOBlendableMoveBy(new Vector3(moveXby, 0.0f, moveZby), 1.25f).OnComplete(() => { StartCoroutine("MakePlayerFall"); });
        Car.GetComponent<Rigidbody>().isKinematic = true;
        player.MovePlayerForward();

        // Random.Range(0, 2) returns 0 or 1, so outside the 270-degree case the wait is 3.53 s or
        // 4.3 s with equal odds. After the wait, a new best score that has no capture yet is
        // captured without a sound.
        float waitTime = 0f;
        if (CurrentWall.Direction == 270f)
        {  
            waitTime = 4.3f;
        } else
        {
            if (UnityEngine.Random.Range(0, 2) < 1)
            {
                waitTime = 3.53f;
            } else
            {
                waitTime = 4.3f;
            }
            
        }
        yield return new WaitForSeconds(waitTime);
        if (!isScreenshotTaken && newBestScore)
        {
            Debug.Log("taking picture with delay time " + waitTime);
            TakeSnapShot(false, false);
        }
        
    }

    /// <summary>
    /// Does nothing while the continue offer is on screen, so a late shake cannot move the camera
    /// away from the offer view.
    /// </summary>
    public void ShakeCamera()
    {
        if (CurrentGameState == GameState.offerContinueState)
        {
            return;
        }
        MainCamera.transform.DOShakePosition(0.2f, new Vector3(0.5f, 0f, 0f), 50, 0f, false);
    }

    /// <summary>
    /// Turns the camera toward a point and zooms slightly, except while the continue offer or game
    /// over is showing.
    /// </summary>
    public void FocusCameraOnMe(Vector3 position)
    {
        if (CurrentGameState == GameState.offerContinueState|| CurrentGameState == GameState.gameOverState)
        {
            return;
        }
        MainCamera.transform.DOLookAt(position, 0.3f);
        MainCamera.DOOrthoSize(3.2f, 0.3f);
    }

    IEnumerator SpeedUpTheWheel()
    {
        yield return new WaitForSeconds(0.75f);
        Car.GetComponent<CarMovement>().SetWheelSpeed(1000f);
    }

    /// <summary>
    /// Runs the crash in order: panic, car fall and its sound, flailing limbs, a shake and drop
    /// sound, then the character fall with its own sound and shake, and the music resumes. The
    /// pauses use the durations returned by MakeCarFall and MakeCharacterFall. In the intro it
    /// reloads the scene. After game over it opens the result banner, but only if the player has
    /// not already pressed Skip.
    /// </summary>
    IEnumerator MakePlayerFall()
    {
        player.ShowPlayerPanic();
        yield return new WaitForSeconds(2.25f);
        float wait = player.MakeCarFall();
        audioSource.PlayOneShot(fallCarSFX);
        yield return new WaitForSeconds(0.5f);
        player.MakeCharacterArmAndLegPanic();
        yield return new WaitForSeconds(wait + 0.5f);
        ShakeCamera();
        audioSource.PlayOneShot(dropCarSFX);
        yield return new WaitForSeconds(0.9f - wait);
        wait = player.MakeCharacterFall();
        yield return new WaitForSeconds(wait);
        audioSource.PlayOneShot(dropCharacterSFX);
        ShakeCamera();
        MusicManager.FadeAndResumeMusic(3.0f);
        yield return new WaitForSeconds(0.9f - wait);
        if (CurrentGameState == GameState.openingSceneState)
        {
            Restart();
        }
        else if (CurrentGameState == GameState.gameOverState)
        {
            if (skipButton.activeSelf)
            {
                Skip(false);
            }
        }
    }

    /// <summary>
    /// WallOffsetToMoveBy is set here as well as in StartMainMenu. The menu is built before the
    /// network, ad and billing setup begins.
    /// </summary>
    private void Start()
    {
        WallOffsetToMoveBy = 7.81f;
        StartMainMenu();
        StartCoroutine("CheckShouldShowCrossPromote");
        SetupInterstitialAd();
        SetupInAppPurchase();
        perfectBridgeCount = 0;
    }

    /// <summary>
    /// Subscribes before connecting so the result cannot be missed. The handler removes itself, so
    /// later connects do not stack handlers.
    /// </summary>
    void SetupInAppPurchase()
    {
        if (UM_InAppPurchaseManager.Client.IsConnected == false)
        {
            UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
            UM_InAppPurchaseManager.Client.Connect();
        }
    }

    /// <summary>
    /// Runs once per connect attempt. Prices are filled in only when the connection succeeds.
    /// </summary>
    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;

        if (result.isSuccess)
        {
            SetProductPricing();
        }
        else
        {
            Debug.Log("Failed to connect");
        }

    }

    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            Debug.Log("Connected!");
        }
        else
        {
            Debug.Log("Cnnection failed with code: " + result.code.ToString());
        }
    }

    /// <summary>
    /// Asks for an interstitial to load, and initialises the ad manager only if it is not already
    /// set up.
    /// </summary>
    private void SetupInterstitialAd()
    {
        UM_AdManager.LoadInterstitialAd();

        if (UM_AdManager.IsInited == false)
        {
            UM_AdManager.Init();
        }
    }

    /// <summary>
    /// Cycles through the first 23 clips: the 24th perfect on a wall wraps back to clip 0.
    /// perfectSFXList must hold at least 23 clips.
    /// </summary>
    public void PlayPerfectSFX()
    {
        audioSource.PlayOneShot(perfectSFXList[perfectBridgeCount % 23]);
        perfectBridgeCount++;
    }

    /// <summary>
    /// Car levels other than the three listed spawn nothing.
    /// </summary>
    private void CreateFakeStartingBridges(CarClass.CarLevel selectedCarLevel)
    {
        if (selectedCarLevel == CarClass.CarLevel.carBasic)
        {
            Instantiate(StartingBridgesNormalPrefab);
        }
        else if (selectedCarLevel == CarClass.CarLevel.carSilver)
        {
            Instantiate(StartingBridgesSilverPrefab);
        }
        else if (selectedCarLevel == CarClass.CarLevel.carGold)
        {
            Instantiate(StartingBridgesGoldPrefab);
        }
    }

    /// <summary>
    /// Builds the wall the car starts on. A first-ever run uses the first-wall prefab turned 180
    /// degrees; otherwise a regular target wall is used. Either way the wall is then moved to (0,
    /// 11.8, 3) and given MinNumberOfBridges, and the distance sign and checkpoint appear only once
    /// the tutorial is finished.
    /// </summary>
    private void CreateStartingWall()
    {
        WallController wall;
        if (DistanceTravelled < 0)
        {
            wall = Instantiate(WallFirstPrefab, new Vector3(0f, WallFirstPrefab.transform.position.y, 3f), Quaternion.identity).GetComponent<WallController>();
            Vector3 eulerRotation = wall.transform.rotation.eulerAngles;
            eulerRotation.y = 180f;
            wall.transform.rotation = Quaternion.Euler(eulerRotation);
        }
        else
        {
            wall = Instantiate(WallTargetPrefab).GetComponent<WallController>();
        }
        wall.SetDistanceTextObjectTo(DistanceTravelled);
        wall.Direction = 0;
        wall.StartingBridgeIndex = 0;
        wall.NumberOfBridges = MinNumberOfBridges;

        if (hasFinishTutorial > 0) //0 is false, 1 is true;
        {
            wall.ActivateDistanceObject();
            wall.PositionDistanceObjectUsingDirection(0f);
            wall.ActivateCheckPoint(false);
        }

        CurrentWall = wall;
        CurrentWall.transform.position = new Vector3(0, 11.8f, 3f);
    }

    /// <summary>
    /// Adds points directly. Unlike AddScore, it ignores the multiplier and the tutorial state.
    /// </summary>
    public static void AddScoreWithScore(int InputScore)
    {

        Instance.Score += InputScore;
        Instance.ScoreLabel.GetComponent<TextMeshProUGUI>().text = Instance.Score.ToString();
    }

    /// <summary>
    /// Continues after a tutorial failure at no cost and without changing the continue counter or
    /// price.
    /// </summary>
    public void FreeContinueForTutorial()
    {
        Canvas.PlayTapSFX();
        Canvas.HideContinueUIForTutorial();
        AcceptContinue(0.7f);
    }

    /// <summary>
    /// With enough coins, it logs the event, subtracts the price, saves the balance, and doubles
    /// the price for the next continue before resuming. For example, 45 coins at a price of 30
    /// leave 15, and the next continue costs 60. Without enough coins it opens the coin shop and
    /// logs a separate event.
    /// </summary>
    public void ContinueUsingCoin()
    {
        if (CoinCollected >= CurrentContinuePayCoin)
        {
            string myEventName = "ContinuePayCoin";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Score", Score);
            parameters.Add("Best Score", BestScore);
            parameters.Add("NumberOfContinue", "The " + currentNumberOfContinue + " continue");
            parameters.Add("Level", "Level " + CurrentLevel);
            parameters.Add("Coin", "Coin " + CoinCollected);
            parameters.Add("ScoreMultiplier", "ScoreMultiplier " + ScoreMultiplier + "x");
            parameters.Add("DistanceTravelled", DistanceTravelled + "m");
            Analytics.CustomEvent(myEventName, parameters);

            Canvas.PlayTapSFX();
            CoinCollected -= CurrentContinuePayCoin;
            PlayerPrefs.SetInt("CoinsCollected", Instance.CoinCollected);
            Canvas.SetLabelCoinForAnimationTo(CoinCollected);
            Canvas.UpdateCoinLabel();
            currentNumberOfContinue += 1;
            CurrentContinuePayCoin *= 2;
            AcceptContinue(0.7f);
        }
        else
        {
            Canvas.ActivateBuyCoinPage();
            string myEventName = "ContinueNeedMoreCoin";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("NumberOfContinue", "The " + currentNumberOfContinue + " continue");
            parameters.Add("Level", "Level " + CurrentLevel);
            parameters.Add("Coin", "Coin " + CoinCollected);
            parameters.Add("ScoreMultiplier", "ScoreMultiplier " + ScoreMultiplier + "x");
            parameters.Add("DistanceTravelled", DistanceTravelled + "m");
            Analytics.CustomEvent(myEventName, parameters);

            Debug.Log("Not Enough Coins... go to shop to buy more coins");
        }
        
    }


    /// <summary>
    /// Zooms back to the gameplay size and moves the camera onto the car. It also gives
    /// CameraController the same target position as its stored pre-level position.
    /// </summary>
    private void InitialMoveCameraToFocusOnCar()
    {
        InitialCameraMovement = true;
        MainCamera.DOOrthoSize(OrthoSizeGamePlay, 0.55f);
        MainCamera.transform.DOMove(Car.transform.position + CameraAndCarOffset, 0.55f);
        MainCamera.GetComponent<CameraController>().LatestCameraPositionBeforeNextLevel = (Car.transform.position + CameraAndCarOffset);
    }

    public int GetSelectedMaterial()
    {
        return (int)player.GetSelectedCarLevel();
    }

    public int GetSelectedCharacter()
    {
        return SelectedCharacter;
    }

    public int GetSelectedCar()
    {
        return SelectedCar;
    }

    /// <summary>
    /// -1 switches to random selection and keeps the last fixed choice saved. Any other value is
    /// stored as the fixed character and turns random mode off.
    /// </summary>
    public static void SetCharacterSelection(int CharacterSelection)
    {
        if (CharacterSelection == -1)
        {
            Instance.isCharacterRandom = 1;
            PlayerPrefs.SetInt("IsCharacterRandom", 1);
        }
        else
        {
            Instance.isCharacterRandom = 0;
            PlayerPrefs.SetInt("IsCharacterRandom", 0);
            Instance.SelectedCharacter = CharacterSelection;
            PlayerPrefs.SetInt("SelectedCharacter", Instance.SelectedCharacter);
        }
    }

    /// <summary>
    /// Same rule as SetCharacterSelection: -1 means random, and any other value saves a fixed car.
    /// </summary>
    public static void SetCarSelection(int CarSelection)
    {
        if (CarSelection == -1)
        {
            Instance.isCarRandom = 1;
            PlayerPrefs.SetInt("IsCarRandom", 1);
        }
        else
        {
            Instance.isCarRandom = 0;
            PlayerPrefs.SetInt("IsCarRandom", 0);
            Instance.SelectedCar = CarSelection;
            PlayerPrefs.SetInt("SelectedCar", Instance.SelectedCar);
        }

    }
    public GameObject GetRandomiseCarOrCharacter()
    {
        return unlockingListManager.GetRandomiseObject();
    }

    /// <summary>
    /// Makes a display copy of the character. Its Rigidbody is removed so it does not fall, it is
    /// turned to face 180 degrees, and it is moved to layer 15. Only the root and its direct
    /// children change layer; deeper descendants keep theirs.
    /// </summary>
    public GameObject GetCloneCharacter()
    {
        GameObject thisClone = Instantiate(GetCharacter());
        Destroy(thisClone.GetComponent<Rigidbody>());
        Vector3 eulerRotation = thisClone.transform.rotation.eulerAngles;
        eulerRotation.y = 180f;
        thisClone.transform.rotation = Quaternion.Euler(eulerRotation);
        thisClone.GetComponent<Transform>().gameObject.layer = 15;
        thisClone.GetComponent<CharacterMovement>().ResetCrownAndHead();
        for (int i = 0; i < thisClone.transform.childCount; i++)
        {
            thisClone.transform.GetChild(i).GetComponent<Transform>().gameObject.layer = 15;
        }

        return thisClone;
    }

    /// <summary>
    /// Makes a physics-free copy of the live car. Its direct children move to layer 15, and its
    /// body takes the material for the current car level. The root keeps the car's own layer.
    /// </summary>
    public GameObject GetCloneCar()
    {
        GameObject thisClone = Instantiate(Car);
        Destroy(thisClone.GetComponent<Rigidbody>());
        for (int i = 0; i < thisClone.transform.childCount; i++)
        {
            thisClone.transform.GetChild(i).GetComponent<Transform>().gameObject.layer = 15;
        }
        thisClone.GetComponent<CarMovement>().Body.GetComponent<MeshRenderer>().sharedMaterial = sceneContainer.GetComponent<SceneContainer>().CarMaterialList[(int)player.GetCarLevel()];

        return thisClone;
    }

    public GameObject GetCharacter()
    {
        return player.GetCharacter();
    }

    private void UpdateSkyBox()
    {
    }

    /// <summary>
    /// Writes a texture into the shared material at CarMaterialList[0]. Every renderer that shares
    /// that material changes too. SelectedCharacter is used as the index into ThemeTextureList.
    /// </summary>
    private void UpdateThemeTexture()
    {
        Material carMaterial = sceneContainer.GetComponent<SceneContainer>().CarMaterialList[0];
        carMaterial.SetTexture("_MainTex", sceneContainer.GetComponent<SceneContainer>().ThemeTextureList[SelectedCharacter]);
    }

    private void UpdateGroundPosition()
    {
        Ground.transform.position = new Vector3(Car.transform.position.x, 7f, Car.transform.position.z);
    }

    /// <summary>
    /// Resolves random picks into concrete indices and saves them, so later reads of
    /// SelectedCharacter and SelectedCar see the same items. It then creates the player, puts the
    /// car on layer 10, places it 2 units above CurrentWall and turns it to the wall's direction
    /// plus 180 degrees.
    /// </summary>
    private void SpawnPlayer()
    {
        if (isCharacterRandom > 0)
        {
            SelectedCharacter = unlockingListManager.GetRandomCharacterToPlay();
            PlayerPrefs.SetInt("SelectedCharacter", SelectedCharacter);
        }
        else
        {
            SelectedCharacter = PlayerPrefs.GetInt("SelectedCharacter");
        }

        if (isCarRandom > 0)
        {
            SelectedCar = unlockingListManager.GetRandomCarToPlay();
            PlayerPrefs.SetInt("SelectedCar", SelectedCar);

        }
        else
        {
            SelectedCar = PlayerPrefs.GetInt("SelectedCar");
        }


        UpdateSkyBox();
        UpdateThemeTexture();
        player.CreateNew((CharacterClass.CharacterType)(int)SelectedCharacter, (CarClass.CarType)(int)SelectedCar);
        Car = player.GetCarObject();
        Car.layer = 10;
        player.SetCarMaterial(sceneContainer.GetComponent<SceneContainer>());
        Car.transform.position = CurrentWall.transform.position + new Vector3(0, 2, 0);
        PunchCar();

        float rotateTo = CurrentWall.Direction;
        Vector3 eulerRotation = Car.transform.rotation.eulerAngles;
        eulerRotation.y = 180f + rotateTo;
        Car.transform.rotation = Quaternion.Euler(eulerRotation);

        UpdateGroundPosition();

        CurrentWall.SetFenceMaterial(sceneContainer.GetComponent<SceneContainer>().CarMaterialList[(int)player.GetSelectedCarLevel()]);

        if (DistanceTravelled >= 0)
        {
            CreateFakeStartingBridges(player.GetSelectedCarLevel());
        }
    }

    void EnableTouchNow()
    {
        EnableTouch = true;
    }

    public static void StaticRestart()
    {
        Instance.Restart();
    }
    /// <summary>
    /// Kills every tween before reloading so that no completion callback runs on destroyed objects.
    /// The games-played count lives on the flow singleton, so it survives the reload of the "Theme"
    /// scene.
    /// </summary>
    public void Restart()
    {

        if (!MusicManager.IsMusicPlaying())
        {
            MusicManager.FadeAndResumeMusic(0.0f);
        }
        Canvas.PlayTapSFX();
        DOTween.KillAll(false);

        Debug.Log("number of game played " + Instance.flowInstance.NumberOfGamePlayed);

        Instance.flowInstance.NumberOfGamePlayed++;
        Debug.Log("number of game played after " + Instance.flowInstance.NumberOfGamePlayed);
        SceneManager.LoadScene("Theme");
    }

    private void DisableMenuAndEnableGameUI()
    {
        Canvas.HideContinue();
        Instance.ScoreLabel.SetActive(true);
    }

    /// <summary>
    /// Brings the game back after a continue. The state returns to tutorialState until the tutorial
    /// is finished, the happy reaction plays, the UI returns, the best label fades out, and a
    /// paused moving bar resumes. The camera and the next bridge follow after delayResume seconds.
    /// </summary>
    private void SetContinuePlay(float delayResume)
    {
        GameOver = false;

        if (hasFinishTutorial == 0)
        {
            Debug.Log("Distance travelled is " + DistanceTravelled);
            CurrentGameState = GameState.tutorialState;
        }
        else
        {
            Debug.Log("Distance travelled is and setting game to playstate" + DistanceTravelled);
            CurrentGameState = GameState.playState;

        }

        player.ShowCharacterHappyFromContinue(true);
        DisableMenuAndEnableGameUI();

        FadeBestScore(0f);

        if (isBarMoving)
        {
            Bar.GetComponent<BarController>().ResumeBar();
        }
        StartCoroutine(ManageCameraForResumePlaying(delayResume));
    }

    /// <summary>
    /// Kills any camera tweens still running from the failure view before zooming back. It then
    /// lines the camera up with the current bridge slot and spawns a new bridge at the BridgeScore
    /// that DestroyBridges left behind.
    /// </summary>
    IEnumerator ManageCameraForResumePlaying(float delayResume)
    {
        yield return new WaitForSeconds(delayResume);

        MainCamera.DOKill(false);
        MainCamera.transform.DOKill(false);

        //focus camera back to Car
        MainCamera.DOOrthoSize(OrthoSizeGamePlay, 0.5f);
        MainCamera.GetComponent<CameraController>().RotateCameraToOriginalRotation();
        MoveCameraToCurrentBridgeScoreForRotation();

        // create new bridges
        CreateBridgeForLevel(CurrentLevel, CurrentWall.Direction, CurrentWall.NumberOfBridges);

        if (CurrentGameState == GameState.tutorialState)
        {
            autoContinue = false;
        }
    }

    /// <summary>
    /// Moves the camera along the travel axis by 2.5 units plus 1 unit per placed bridge. For
    /// example, with direction 0, the car at z = 3 and BridgeScore 2, the target z is 3 - 2.5 - 2 -
    /// 10 = -11.5. The first bridge uses a slower 0.5 s move, and directions other than 0, 90 and
    /// 270 leave the camera in place.
    /// </summary>
    private void MoveCameraToCurrentBridgeScoreForRotation()
    {
        float timeForMoveCam = 0.2f;
        if (BridgeScore == 0)
        {
            timeForMoveCam = 0.5f;
        }
        if (CurrentWall.Direction == 0)
        {
            MainCamera.transform.DOMoveZ(Car.transform.position.z - 2.5f - (1f * BridgeScore) + CameraAndCarOffset.z, timeForMoveCam);
        }
        else if (CurrentWall.Direction == 90f)
        {
            MainCamera.transform.DOMoveX(Car.transform.position.x - 2.5f - (1f * BridgeScore) + CameraAndCarOffset.x, timeForMoveCam);
        }
        else if (CurrentWall.Direction == 270f)
        {
            MainCamera.transform.DOMoveX(Car.transform.position.x + 2.5f + (1f * BridgeScore) + CameraAndCarOffset.x, timeForMoveCam);
        }
    }

    public void HideUnlockingPage()
    {
        MainCamera.gameObject.SetActive(true);
        Canvas.HideUnlockingPage();
    }

    /// <summary>
    /// Starts play from the menu. The first bridge is created only after the camera has reached the
    /// car.
    /// </summary>
    public void SetGamePlay()
    {
        GameOver = false;
        DisableMenuAndEnableGameUI();

        //focus camera back to Car
        MainCamera.DOOrthoSize(OrthoSizeGamePlay, 0.5f);
        MainCamera.transform.DOMove(Car.transform.position + CameraAndCarOffset, 0.5f).OnComplete(() =>
        {
            CreateBridgeForLevel(CurrentLevel, CurrentWall.Direction, CurrentWall.NumberOfBridges);
        });
        MainCamera.backgroundColor = new Color32(0, 2, 49, 255);
    }

    public void GoToMainMenu()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }

    /// <summary>
    /// Walks the list backwards so that RemoveAt never skips an element. This turns every bridge
    /// into a physics body and empties the list.
    /// </summary>
    private void MakeBridgesNonKinematic()
    {
        for (int i = BridgeGameObjectTempArray.Count - 1; i >= 0; i--)
        {
            BridgeGameObjectTempArray[i].gameObject.GetComponent<Rigidbody>().isKinematic = false;
            BridgeGameObjectTempArray.RemoveAt(i);
        }
    }

    /// <summary>
    /// Removes bridges from the end down to Index, takes each perfect one out of
    /// BridgeScorePerfect, and sets BridgeScore to Index so the next bridge fills that slot. With 5
    /// bridges and Index 2, slots 4, 3 and 2 go and BridgeScore becomes 2. Null entries are skipped
    /// and stay in the list.
    /// </summary>
    private void DestroyBridges(int Index)
    {
        
        Debug.Log(" bridges count = " + BridgeGameObjectTempArray.Count);
        if (Bridge != null)
        {
            Bridge.transform.DOKill(false);
        }
        for (int i = BridgeGameObjectTempArray.Count - 1; i >= Index; i--)
        {
            if (BridgeGameObjectTempArray[i] != null)
            {
                if (BridgeGameObjectTempArray[i].GetComponent<BridgeController>().IsPerfectOn())
                {
                    BridgeScorePerfect--;
                }
                BridgeGameObjectTempArray[i].GetComponent<BridgeController>().DestroyWarningSign();
                Destroy(BridgeGameObjectTempArray[i].gameObject);
                BridgeGameObjectTempArray.RemoveAt(i);
            }
           
        }
        BridgeScore = Index;
        if (CurrentGameState != GameState.tutorialState)
        {
            UpdateScoreMultiplierProgress();
        }

    }

    /// <summary>
    /// Returns the first bridge, in placement order, whose y is below the bar. That bridge is
    /// treated as fallen, along with every bridge after it. When none has dropped, it clears the
    /// fall list and returns -1.
    /// </summary>
    private int FindIndexOfClosestBridgeThatFall()
    {
        for (int i = 0; i < BridgeGameObjectTempArray.Count; i++)
        {
            if (BridgeGameObjectTempArray[i].transform.position.y < Bar.transform.position.y)
            {
                return i;
            }
        }
        BridgeThatFallArray.Clear();
        return -1;
    }

    /// <summary>
    /// Shows an interstitial on every sixth game, when the games-played count is 5, 11, 17 and so
    /// on, and never in the tutorial. If the player watched a rewarded video since the last check,
    /// that slot is skipped and the flag is reset.
    /// </summary>
    public void CheckShouldShowInterstitialAds()
    {
        if (CurrentGameState == GameState.tutorialState)
        {
            return;
        }

        if (GetNumberOfGamesPlayed() % 6 == 5)
        {
            if (!GetHasVideoPlayed())
            {
                StartCoroutine("ShowInterstitialAd");
            }
            else
            {
                TimeToResetHasVideoPlayed();
            }
        }
    }

    IEnumerator OfferToContinueForTutorial()
    {
        CurrentGameState = GameState.offerContinueState;
        yield return new WaitForSeconds(0.75f);
        audioSource.PlayOneShot(failSFX);
        MainCamera.transform.DOLookAt(Car.transform.position, 0.5f);
        player.ShowCharacterCrying();

        yield return new WaitForSeconds(1.0f);
        Canvas.DisplayContinueUIForTutorial();
    }

    /// <summary>
    /// Waits 0.75 s, then plays the fail sound and shows the crying character. After that it takes
    /// one of three paths: offer a continue; on level 1, show the game-over menu straight away with
    /// a possible interstitial; or show the final game-over and decline by itself after 1.75 s. A
    /// new best score is captured 0.5 s later.
    /// </summary>
    IEnumerator OfferToContinue(bool shouldOfferToContinue)
    {
        CurrentGameState = GameState.offerContinueState;
        yield return new WaitForSeconds(0.75f);

        audioSource.PlayOneShot(failSFX);

        MainCamera.transform.DOLookAt(Car.transform.position, 0.5f);
        player.ShowCharacterCrying();
        if (shouldOfferToContinue)
        {
            Canvas.DisplayContinueUI();

        } else if (!shouldOfferToContinue && CurrentLevel == 1)
        {
            Canvas.ActivateSmallScoreHUD(Score, BestScore);
            Canvas.HideScoreHUD();
            Canvas.DisplayGameOverMenu();
            CheckShouldShowInterstitialAds();

        } else
        {
            Canvas.DisplayRealGameOver();
            yield return new WaitForSeconds(1.75f);
            DeclineOfferToContinue();

        }

        if (newBestScore)
        {
            yield return new WaitForSeconds(0.5f);
            TakeSnapShot(false, false);
        }

    }

    /// <summary>
    /// Clears all coins with -1 and drops the bar and all placed bridges into physics so the level
    /// falls apart. It then starts the camera and car sequence.
    /// </summary>
    void GameOverScene()
    {

        Bar.GetComponent<BarController>().DestroyCoins(-1);
        Bar.GetComponent<BarController>().Bar.GetComponent<Rigidbody>().isKinematic = false;
        MakeBridgesNonKinematic();
        Bridge.transform.DOKill(false);
        FocusOnCarAndMovePlayerForward();

    }

    IEnumerator PlaySoundAtDelay(AudioClip clipSFX, float delay)
    {
        yield return new WaitForSeconds(delay);

        audioSource.PlayOneShot(clipSFX);
    }

    /// <summary>
    /// Pauses the music and plays the game-over sound after 1 s. The car has already stopped being
    /// followed when the camera turns and zooms onto it, and MovePlayerForward starts 0.5 s after
    /// that.
    /// </summary>
    private void FocusOnCarAndMovePlayerForward()
    {
        MusicManager.FadeAndPauseMusic();
        StartCoroutine(PlaySoundAtDelay(gameOverSFX, 1.0f));
        shouldCameraPanOnCar = false;
        MainCamera.transform.DOLookAt(Car.transform.position, 0.5f).SetEase(Ease.Linear).SetDelay(0.75f);
        MainCamera.DOOrthoSize(2.5f, 0.5f).SetEase(Ease.Linear).SetDelay(0.75f).OnComplete(()=> { StartCoroutine("MovePlayerForward", 0.5f); });
    }

    /// <summary>
    /// When the player presses Skip (playSFX is true), it also records the skip count on the flow
    /// singleton. It then hides the scene buttons and fills and shows the result banner with the
    /// car and crown levels.
    /// </summary>
    public void Skip(bool playSFX)
    {
        player.SetAllowHorn(false);
        if (playSFX)
        {
            Canvas.PlayTapSFX();
            flowInstance.intervalOfShowingGameOverScene += 1;
            flowInstance.numberOfGameOverSceneSkipped = (flowInstance.intervalOfShowingGameOverScene + flowInstance.NumberOfGamePlayed);
        }
        Canvas.EnableBlur();
        skipButton.SetActive(false);
        snapshotButton.SetActive(false);
        Canvas.SetCarLevel(player.GetCarLevel());
        Canvas.SetCrownLevel(player.GetCharacterClass().crownLevel);
        Canvas.ShowBanner();
    }

    /// <summary>
    /// Ends the run. The guard makes repeated taps or the automatic decline run it only once. It
    /// also clears isScreenshotTaken so the next result can be captured.
    /// </summary>
    public void DeclineOfferToContinue()
    {
        if (hasDeclinedOfferToContinue)
        {
            return;
        }

        hasDeclinedOfferToContinue = true;
        isScreenshotTaken = false;
        Canvas.PlayTapSFX();
        Canvas.HideContinue();
        Canvas.ActivateSmallScoreHUD(Score, BestScore);
        Canvas.HideScoreHUD();

        // A car or character level-up goes straight to the banner. With no level-up, only the
        // first game of the session (NumberOfGamePlayed == 0) plays the fall scene, with Skip and
        // snapshot buttons; later games go directly to the banner.
        if (UpdateCharacterAndCarScoreIsUpgraded()) // if upgrade results in new unlock character or car
        {
            //already update character and car prefs
            Skip(false);
        } else if (flowInstance.NumberOfGamePlayed == 0)
        {
            GameOverScene();
            player.ShowCharacterIdleForEndGame();
            CurrentGameState = GameState.gameOverState;
            skipButton.SetActive(true);
            snapshotButton.SetActive(true);
        } else
        {
            Skip(false);
        }

        string myEventName = "DeclineOfferToContinue";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("Score", Score);
        parameters.Add("Best Score", BestScore);
        parameters.Add("Level", "Level " + CurrentLevel);
        parameters.Add("Coin", "Coin " + CoinCollected);
        parameters.Add("ScoreMultiplier", "ScoreMultiplier " + ScoreMultiplier + "x");
        parameters.Add("DistanceTravelled", DistanceTravelled + "m");
        parameters.Add("Wall Direction", CurrentWall.Direction);
        parameters.Add("BarThickness", Bar.transform.localScale);
        parameters.Add("BridgeSpeed", latestBridgeMoveDuration);
        Analytics.CustomEvent(myEventName, parameters);

        if (shouldShowCrossPromote)
        {
            Canvas.ShowCrossPromoImage();
        }
    }

    public void SetActiveMainCamera(bool input)
    {
        MainCamera.gameObject.SetActive(input);
    }

    /// <summary>
    /// Before adding anything, it builds new character and car objects of the current types and
    /// passes them with Score to the banner. The car is credited first; the character is credited
    /// in every case. The method returns true if either one leveled up, but a character level-up is
    /// reported only when the car did not level.
    /// </summary>
    private bool UpdateCharacterAndCarScoreIsUpgraded()
    {
        //upgrade character and car
        CharacterClass beforeCharacterClass = player.GetCharacterClass();
        CharacterClass beforeNextCharacterClass = new CharacterClass();
        beforeNextCharacterClass.CreateNewCharacter(beforeCharacterClass.charType);

        CarClass beforeCarClass = player.GetCarObject().GetComponent<CarClass>();
        CarClass beforeNextCarClass = new CarClass();
        beforeNextCarClass.CreateNewCar(beforeCarClass.carType);

        Canvas.SetCharacterAndCarToBanner(beforeNextCharacterClass, beforeNextCarClass, Score);
        // upgrade car then charater 
        bool levelUp = false;
        levelUp = player.IncrementCarScoreBy(Score);
        if (levelUp)
        {
            player.IncrementCharacterScoreBy(Score);
        } else
        {
            levelUp = player.IncrementCharacterScoreBy(Score);
        }
        Debug.Log("GM got into increment char score by " + Score);
        return levelUp;

    }

    /// <summary>
    /// Tweens only the alpha of the best-score label, from 0 (hidden) to 1 (visible), over 0.25 s.
    /// </summary>
    private void FadeBestScore(float fadeValue)
    {
        Debug.Log("fading best score to " + fadeValue + " with value " + BestScoreLabel.GetComponent<TextMeshProUGUI>().text);
        Color tempColor = Color.white;
        tempColor.a = fadeValue;
        BestScoreLabel.GetComponent<TextMeshProUGUI>().DOColor(tempColor, 0.25f);
    }

    private void FadeScore(float fadeValue)
    {
        Color tempColor = Color.white;
        tempColor.a = fadeValue;
        ScoreLabel.GetComponent<TextMeshProUGUI>().DOColor(tempColor, 0.25f);
    }

    /// <summary>
    /// Blocks taps, then continues automatically after 0.5 s with a shorter 0.3 s resume delay.
    /// </summary>
    IEnumerator AutoContinueForTutorial()
    {
        EnableTouch = false;
        yield return new WaitForSeconds(0.5f);

        AcceptContinue(0.3f);
    }

    /// <summary>
    /// Handles a failed bridge. It ignores repeat calls while game over or the offer is already
    /// active, logs analytics, and freezes the sliding bridge and the moving bar. The tutorial goes
    /// to its own offer and returns early, so it neither records the bridge nor touches the best
    /// score. Otherwise the first of these matches: more than 3 continues means no offer, a level
    /// above 1 gets an offer, and level 1 removes the hand prompt and gets no offer.
    /// </summary>
    public static void SetGameOver(GameObject BridgeGameObject)
    {
        if (Instance.CurrentGameState == GameState.gameOverState || Instance.CurrentGameState == GameState.offerContinueState)
        {
            return;
        }

        string myEventName = "FailToPlaceBridge";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("Score", Instance.Score);
        parameters.Add("Best Score", Instance.BestScore);
        parameters.Add("Level", "Level " + Instance.CurrentLevel);
        parameters.Add("Coin", "Coin " + Instance.CoinCollected);
        parameters.Add("ScoreMultiplier", "ScoreMultiplier " + Instance.ScoreMultiplier + "x");
        parameters.Add("DistanceTravelled", Instance.DistanceTravelled + "m");
        parameters.Add("Wall Direction", Instance.CurrentWall.Direction);
        parameters.Add("BarThickness", Instance.Bar.transform.localScale);
        parameters.Add("BridgeSpeed", Instance.latestBridgeMoveDuration);
        Analytics.CustomEvent(myEventName, parameters);

        Instance.Bridge.transform.DOPause();
        if (Instance.isBarMoving)
        {
            Instance.Bar.GetComponent<BarController>().PauseBar();
        }

        Debug.Log("game state is " + Instance.CurrentGameState);
        if (Instance.CurrentGameState == GameState.tutorialState)
        {
            Instance.StartCoroutine("OfferToContinueForTutorial");
            Instance.GameOver = true;
            return;
        } else if (Instance.currentNumberOfContinue > 3)
        {
            Instance.StartCoroutine("OfferToContinue", false);
        } else if (Instance.CurrentLevel - 1 > 0) // not first time
        {
            Instance.StartCoroutine("OfferToContinue", true);
        }
        else
        {
            if (Instance.handTutorial != null)
            {
                Instance.handTutorial.GetComponent<TutorialHandController>().DestroyTutorial();
            }
            Instance.StartCoroutine("OfferToContinue", false);
        }

        Instance.BridgeThatFallArray.Add(BridgeGameObject);
        Instance.GameOver = true;
        Instance.FadeBestScore(1f);

        // A new record is saved, shown and submitted to the leaderboard. newBestScore is set only
        // when an earlier best above 0 existed, so the very first scored run does not trigger the
        // new-best capture.
        if (Instance.Score > Instance.BestScore)
        {
            if (Instance.BestScore > 0)
            {
                Instance.newBestScore = true;
            }
           
            Instance.BestScore = Instance.Score;
            PlayerPrefs.SetInt("BestScore", Instance.BestScore);
            Instance.BestScoreLabel.GetComponent<TextMeshProUGUI>().text = "NEW BEST: " + Instance.BestScore.ToString();
            UM_GameServiceManager.Instance.SubmitScore("BESTSCORE", Instance.BestScore);
        }
        Debug.Log("Game Over");
    }

    public void IncrementBridgeScorePerfect()
    {
        BridgeScorePerfect += 1;
        UpdateScoreMultiplierProgress();
    }

    /// <summary>
    /// Progress is perfect bridges divided by the wall's bridge count; for example, 3 perfects out
    /// of 4 gives 0.75. Only an exact 1.0, meaning every bridge is perfect, raises the multiplier
    /// by one, capped at the player's maximum.
    /// </summary>
    public void UpdateScoreMultiplierProgress()
    {
        float progressValue = (float)BridgeScorePerfect / CurrentWall.NumberOfBridges;
        Debug.Log("update score mult to " + progressValue);
         if (progressValue == 1.0f)
        {
            int maxScoreMultiplier = player.GetMaxScoreMultiplier();
            if (ScoreMultiplier < maxScoreMultiplier)
            { 
                ScoreMultiplier += 1; //give multiplier
            }
            Canvas.SetScoreMultiplier(ScoreMultiplier, maxScoreMultiplier);
        }
        Canvas.SetScoreMultiplierProgress(progressValue);
    }

    private void AddBridgeScore()
    {
        BridgeScore += 1;
    }

    /// <summary>
    /// Adds the current multiplier to both the level score and the total. DOKill(true) completes
    /// the previous pulse first, so the label returns to its full scale before the new 1.2x yoyo
    /// starts.
    /// </summary>
    public void AddScore()
    {
        if (CurrentGameState == GameState.tutorialState)
        {
            return;
        }
        LevelScore += ScoreMultiplier;
        Score += ScoreMultiplier;
        ScoreLabel.transform.DOKill(true);
        ScoreLabel.transform.DOScale(Vector3.one * 1.2f, 0.35f).SetLoops(2, LoopType.Yoyo);
        ScoreLabel.GetComponent<TextMeshProUGUI>().text = Score.ToString();
    }

    /// <summary>
    /// Spawns the bar at the previous thickness, grows its length to NumberOfBridges over 0.25 s,
    /// and creates the first bridge when that growth completes. The bar sits half a wall thickness
    /// from the wall's centre, toward the travel direction. Bar movement and bridge variation are
    /// decided here, once per wall.
    /// </summary>
    private void CreateBarForLevel(int Level, float Rotation, int NumberOfBridges)
    {
        float WallHeightToMoveBy = 1.353f;

        Bar = Instantiate(BarPrefab);
        Bar.name = "Bar";
        Vector3 eulerRotation = Bar.transform.rotation.eulerAngles;
        eulerRotation.y = Rotation;
        Bar.transform.rotation = Quaternion.Euler(eulerRotation);
        Bar.transform.localScale = new Vector3(currentBarThickness, currentBarThickness, 0.01f);
        // Read after the scale is set: the bar starts at the previous thickness and then eases to
        // the new one.
        float barThickness = GetBarThickness();
        Bar.transform.DOScaleZ(NumberOfBridges, 0.25f).OnComplete(() => { CreateBridgeForLevel(Level, Rotation, NumberOfBridges); });
        Bar.transform.DOScaleX(barThickness, 0.2f).SetDelay(0.5f);
        Bar.transform.DOScaleY(barThickness, 0.2f).SetDelay(0.5f);// adjust thickness 


        if (CurrentWall.Direction == 0)
        {
            Bar.transform.position = new Vector3(CurrentWall.transform.position.x, CurrentWall.transform.position.y + WallHeightToMoveBy, CurrentWall.transform.position.z - (WallThickness / 2)); // position the Bar according to;
        }
        else if (CurrentWall.Direction == 90f)
        {
            Bar.transform.position = new Vector3(CurrentWall.transform.position.x - (WallThickness / 2), CurrentWall.transform.position.y + WallHeightToMoveBy, CurrentWall.transform.position.z);// position the Bar according to 
        }
        else if (CurrentWall.Direction == 270f)
        {
            Bar.transform.position = new Vector3(CurrentWall.transform.position.x + (WallThickness / 2), CurrentWall.transform.position.y + WallHeightToMoveBy, CurrentWall.transform.position.z); // position the Bar according to 

        }

        // The bar never moves in the tutorial, and ShouldBarMove also keeps it still until
        // DistanceTravelled reaches 50.
        if (ShouldBarMove(Level) && CurrentGameState != GameState.tutorialState)
        {
            float thisBarTime = GetBarSpeedForLevel(Level);
            Bar.GetComponent<BarController>().LocalDurationForSpeed = thisBarTime;

            Bar.GetComponent<BarController>().MoveBarWithRotation(Rotation);
            isBarMoving = true;
        }
        else
        {
            isBarMoving = false;
        }
        Bar.GetComponent<BarController>().SetBarMaterial(sceneContainer.GetComponent<SceneContainer>().CarMaterialList[(int)player.GetSelectedCarLevel()]);

        isBridgeSpeedVaried = ShouldBridgeSpeedVaried(Level);
        isBridgeOffsetVaried = ShouldBridgeOffsetVaried(Level);
    }

    /// <summary>
    /// Promotes the old target to CurrentWall and builds the next target from it. The new wall
    /// rises by WallOffsetToMoveBy, and CreateBarForLevel runs only when that rise completes. On
    /// levels 3, 6, 9 and so on, the rounded bridge total since the last checkpoint is added to the
    /// distance; for example, 13 bridges add 10.
    /// </summary>
    private void CreateWallForLevel(int Level)
    {
        //Update CurrentWall to be Target Wall
        if (WallTarget != null)
        {
            CurrentWall = WallTarget;
        }

        WallTarget = AddNewWallFromCurrentWall(CurrentWall);
        if ((Level - 1) % 3 == 2) //if is multiple of 3 then activate the distance and checkpoint
        {
            Debug.Log("level is " + Level);
            DistanceTravelled += RoundToNearestTenth(CheckPointScore);
            WallTarget.SetDistanceTextObjectTo(DistanceTravelled);
        }
        WallTarget.transform.DOBlendableMoveBy(new Vector3(0f, WallOffsetToMoveBy, 0f), 0.25f).OnComplete(() => { CreateBarForLevel(Level, CurrentWall.Direction, CurrentWall.NumberOfBridges); });

        if (Level % 3 == 0)
        {
            WallTarget.ActivateDistanceObject();
        }
        WallTarget.SetFenceMaterial(sceneContainer.GetComponent<SceneContainer>().CarMaterialList[(int)player.GetSelectedCarLevel()]);
    }

    /// <summary>
    /// Shows a rewarded video only when one is ready; otherwise the tap does nothing.
    /// HandleShowResult does the continue.
    /// </summary>
    public void ShowRewardedAdForContinue()
    {
        Debug.Log("showing Rewarded Ads");
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Canvas.PlayTapSFX();
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public bool IsAdvertisementReady()
    {
        return Advertisement.IsReady("rewardedVideo");
    }

    public void ShowRewardedAdForCoins()
    {
        Debug.Log("showing Rewarded Ads");
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Canvas.PlayTapSFX();
            var options = new ShowOptions { resultCallback = HandleShowResultCoins };
            Advertisement.Show("rewardedVideo", options);
            Canvas.HideBannerVideoForCoins();
        }
    }

    private bool EnableTapAnywhereToRestart;

    /// <summary>
    /// Finds the first bridge below the bar and destroys it and every later bridge. It clears their
    /// coins (every coin when the index is -1) and resumes play. A moving bar whose tween stopped
    /// is started again along the current direction.
    /// </summary>
    private void AcceptContinue(float delayResume)
    {
        int IndexOfTheClosestBridgeThatFall = FindIndexOfClosestBridgeThatFall();
        Debug.Log("Destroy bridges from index " + IndexOfTheClosestBridgeThatFall);
        if (IndexOfTheClosestBridgeThatFall >= 0)
        {
            DestroyBridges(IndexOfTheClosestBridgeThatFall);
        }

        Bar.GetComponent<BarController>().DestroyCoins(IndexOfTheClosestBridgeThatFall);

        SetContinuePlay(delayResume);

        if (isBarMoving)
        {
            if (!DOTween.IsTweening(Bar.GetComponent<BarController>().Bar.transform))
            {
                Debug.Log("continue to tween");
                Bar.GetComponent<BarController>().MoveBarWithRotation(CurrentWall.Direction);
            }

        }
    }

    /// <summary>
    /// Grants a fixed 30 coins and switches the banner to the earned view.
    /// </summary>
    public void FreeGiveCoins()
    {
        Canvas.PlayTapSFX();
        Canvas.HideBannerFreeGiftCoins();
        Canvas.GiveCoins(30);
        Canvas.ShowBannerEarnedCoins();
    }

    /// <summary>
    /// Only a fully watched ad grants 30 coins and marks the video as watched, which spares the
    /// next interstitial slot. Skips and failures are only logged.
    /// </summary>
    private void HandleShowResultCoins(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Instance.flowInstance.HasClickedOnVideo = true;

                Canvas.GiveCoins(30);
                string myEventName = "FreeCoinAdsCompleted";
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Score", Score);
                parameters.Add("Best Score", BestScore);
                parameters.Add("Level", "Level " + CurrentLevel);
                parameters.Add("Coin", "Coin " + CoinCollected);
                parameters.Add("ScoreMultiplier", "ScoreMultiplier " + ScoreMultiplier + "x");
                parameters.Add("DistanceTravelled", DistanceTravelled + "m");
                Analytics.CustomEvent(myEventName, parameters);

                Canvas.ShowBannerEarnedCoins();
                break;

            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;

            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// A fully watched ad continues the run, raises the continue counter and doubles the coin
    /// price, the same as a paid continue. It also marks the video as watched.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                AcceptContinue(0.7f);
                currentNumberOfContinue += 1; //increment ad
                string myEventName = "ContinueAdsCompleted";
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Score", Score);
                parameters.Add("Best Score", BestScore);
                parameters.Add("NumberOfContinue", "The " + currentNumberOfContinue+ " continue");
                parameters.Add("Level", "Level " + CurrentLevel);
                parameters.Add("Coin", "Coin " + CoinCollected);
                parameters.Add("ScoreMultiplier", "ScoreMultiplier " + ScoreMultiplier + "x");
                parameters.Add("DistanceTravelled", DistanceTravelled + "m");
                Analytics.CustomEvent(myEventName, parameters);
                CurrentContinuePayCoin *= 2;

                Instance.flowInstance.HasClickedOnVideo = true;
                break;

            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;

            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// After 0.5 s, places the hand prompt at the bar's x and at the current bridge's height and
    /// depth, then scales it in. The prompt animates by itself only in the tutorial.
    /// </summary>
    IEnumerator CreateHandTutorial()
    {
        yield return new WaitForSeconds(0.5f);

        handTutorial.gameObject.SetActive(true);
        handTutorial.transform.localScale = new Vector3(0f, 0f, 1f);

        handTutorial.transform.position = new Vector3(Bar.transform.position.x, Bridge.transform.position.y - 0.07f, Bridge.transform.position.z);
        handTutorial.transform.DOScale(Vector3.one, 0.15f).SetDelay(0.35f);

        if (CurrentGameState == GameState.tutorialState)
        {
            handTutorial.GetComponent<TutorialHandController>().AutoAnimateForTutorial();
        } else
        {
            handTutorial.GetComponent<TutorialHandController>().DisableAutoAnimation();
        }
    }

    /// <summary>
    /// Level 6 gives 2 - 0.3 = 1.7 s, and levels 10 and above give the 1.5 s floor.
    /// </summary>
    private float GetBarSpeedForLevel(int Level)
    {
        return Mathf.Max(SlowestBarTime - (Level * 0.05f), FastestBarTime);
    }


    /// <summary>
    /// Rolls a float in [0, 3.2) and returns only 0, 90 or 270; the tutorial always gets 0. From 0,
    /// a roll below 1 turns to 270 once the level is above 4, a roll below 2 goes straight, and
    /// anything else turns to 90. Rolls of 2 or more become 90 at any level, and rolls below 1 at
    /// level 4 or below go straight. From 90 or 270, rolls below 1.5 keep the direction, and all
    /// other rolls return to 0.
    /// </summary>
    private float RandomiseDirection(float CurrentDirection)
    {
        float thisPossibility = UnityEngine.Random.Range(0f, 3.2f);
        float returnValue = 0f;

        if (CurrentGameState == GameState.tutorialState)
        {
            return 0f;
        }

        if (CurrentDirection == 0f)
        {
            if (thisPossibility < 1.0f && CurrentLevel > 4)
            {
                returnValue = 270f;
            }
            else if (thisPossibility < 2.0f)
            {
                returnValue = 0f;
            }
            else
            {
                returnValue = 90f;
            }
            
        }
        else if (CurrentDirection == 90f)
        {
            if (thisPossibility < 1.5f)
            {
                returnValue = 90f;
            }
            else if (thisPossibility < 3.0f)
            {
                returnValue = 0f;
            }
        }
        else if (CurrentDirection == 270f)
        {
            if (thisPossibility < 1.5f)
            {
                returnValue = 270f;
            }
            else if (thisPossibility < 3.0f)
            {
                returnValue = 0f;
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Returns false below a distance of 50. Otherwise the chance depends on the level's last
    /// digit: 0–3 uses 25, 4–7 uses 50 and 8–9 uses 75. Random.Range(1, 100) returns an integer
    /// from 1 to 99, so a threshold of 25 wins on 24 of 99 rolls, about 24%.
    /// </summary>
    private bool ShouldBarMove(int Level)
    {
        if (DistanceTravelled < 50)
        {
            return false;
        }
        float randomPossibility = 25;
        if (Level % 10 <= 3)
        {
            randomPossibility = 25f;
        }
        else if (Level % 10 <= 7)
        {
            randomPossibility = 50f;
        }
        else if (Level % 10 <= 10)
        {
            randomPossibility = 75f;
        }
        else
        {
            randomPossibility = 100f;
        }
        return (UnityEngine.Random.Range(1, 100) < randomPossibility);
    }

    /// <summary>
    /// Same odds as ShouldBarMove. When it returns true, each bridge on the wall starts at a random
    /// offset between MinBridgeOffset and MaxBridgeOffset.
    /// </summary>
    private bool ShouldBridgeOffsetVaried(int Level)
    {
        if (DistanceTravelled < 50)
        {
            return false;
        }
        float randomPossibility = 25;
        if (Level % 10 <= 3)
        {
            randomPossibility = 25f;
        }
        else if (Level % 10 <= 7)
        {
            randomPossibility = 50f;
        }
        else if (Level % 10 <= 10)
        {
            randomPossibility = 75f;
        }
        else
        {
            randomPossibility = 100f;
        }
        return (UnityEngine.Random.Range(1, 100) < randomPossibility);
    }

    /// <summary>
    /// Without variation, the time falls 0.1 per level down to 1.3. With variation, every bridge at
    /// a BridgeScore of 2, 5, 8 and so on gets a slow 2–2.5 s. The others get a fast time from
    /// fastTime to 1.75; since Level / 10 is integer division, fastTime is 1.5 below level 10 and
    /// 1.3 from level 10 on.
    /// </summary>
    private float GetBridgeSpeedForLevel(int Level)
    {
        float speedForLevel;

        if (!isBridgeSpeedVaried)
        {
            speedForLevel = Mathf.Max(SlowestBridgeTime - (Level * 0.1f), FastestBridgeTime);
        } else
        {
            if (BridgeScore % 3 == 2)
            {
                speedForLevel = UnityEngine.Random.Range(2f,2.5f);
            } else
            {
                float fastTime = Mathf.Max(FastestBridgeTime, FastestBridgeTime + (0.2f - (Level/10)));
                speedForLevel = UnityEngine.Random.Range(fastTime, 1.75f);
            }
        }

        return speedForLevel;
    }

    /// <summary>
    /// Like ShouldBarMove, but levels ending in 0 or 1 use a threshold of 10, which is a 9 in 99
    /// chance.
    /// </summary>
    private bool ShouldBridgeSpeedVaried(int Level)
    {
        if (DistanceTravelled < 50)
        {
            return false;
        }
        float randomPossibility;

        if (Level % 10 <= 1)
        {
            randomPossibility = 10f;
        } else if (Level % 10 <= 3)
        {
            randomPossibility = 25f;
        }
        else if (Level % 10 <= 7)
        {
            randomPossibility = 50f;
        }
        else if (Level % 10 <= 10)
        {
            randomPossibility = 75f;
        }
        else
        {
            randomPossibility = 100f;
        }
        return (UnityEngine.Random.Range(1, 100) < randomPossibility);

    }

    /// <summary>
    /// Builds the next sliding bridge. The sweep time is scaled by offset / MaxBridgeOffset, so a
    /// 1.75 s base with a 3.5 offset gives 1.53 s. Odd bridge counts flip the offset sign, so
    /// consecutive bridges start on opposite sides. Each bridge spawns one unit further along the
    /// travel axis and loops between its start and the mirrored side.
    /// </summary>
    private void CreateBridgeForLevel(int Level, float Rotation, int NumberOfBridges)
    {
        Bridge = null;

        float bridgeOffsetFront = Mathf.Min(MinBridgeOffset + Level * 0.25f, MaxBridgeOffset);
        float bridgeOffsetBack = Mathf.Min(MinBridgeOffset + Level * 0.25f, MaxBridgeOffset);

        if (isBridgeOffsetVaried)
        {
            bridgeOffsetFront = UnityEngine.Random.Range(MinBridgeOffset, MaxBridgeOffset);
            bridgeOffsetBack = UnityEngine.Random.Range(MinBridgeOffset, MaxBridgeOffset);
        }

        float ThisBridgeMovingDuration = GetBridgeSpeedForLevel(Level);
        
        if (Rotation == 0f)
        {
            ThisBridgeMovingDuration = (ThisBridgeMovingDuration / MaxBridgeOffset) * bridgeOffsetFront;
        } else
        {
            ThisBridgeMovingDuration = (ThisBridgeMovingDuration / MaxBridgeOffset) * bridgeOffsetBack;
        }
        
      

        float wallThicknessMinusBridgeStart = WallThickness - 2f;

        Bridge = Instantiate(BridgePrefab);
        Bridge.name = "Bridge";

        Bridge.GetComponent<BridgeController>().SetBarInstance(Instance.Bar.GetComponent<BarController>().Bar);
        Bridge.GetComponent<BridgeController>().SetBarParentInstance(Instance.Bar);

        Bridge.GetComponent<BridgeController>().SetGameInstance(Instance);
        Bridge.GetComponent<BridgeController>().BridgeIndex = BridgeScore-1;
        Bridge.GetComponent<BridgeController>().SetBridgeMaterial(sceneContainer.GetComponent<SceneContainer>().CarMaterialList[(int)player.GetSelectedCarLevel()]);
        // The first tutorial wall uses a still bridge on the centre line, and the second a short,
        // slow sweep, so the early taps are easy.
        if (CurrentGameState == GameState.tutorialState)
        {
            Bridge.GetComponent<BridgeController>().tutorialModeOn = true;
            if (CurrentLevel == 1)
            {
                bridgeOffsetFront = 0f;
                ThisBridgeMovingDuration = 0f;
            }
            else if (CurrentLevel == 2)
            {
                bridgeOffsetFront = 1.5f;
                ThisBridgeMovingDuration = 1.0f;

            } else if (CurrentLevel == 2)
            {
                bridgeOffsetFront = 2.5f;
                ThisBridgeMovingDuration = 1.25f;

            }
        }

        if (BridgeScore % 2 == 1) {
            bridgeOffsetFront *= -1;
            bridgeOffsetBack *= -1;
        }

        float bridgeHeight = 1.563f;
      
        if (Rotation == 0f)
        {
            Bridge.transform.position = new Vector3(CurrentWall.transform.position.x + bridgeOffsetFront, CurrentWall.transform.position.y + bridgeHeight, CurrentWall.transform.position.z - wallThicknessMinusBridgeStart - BridgeScore);
            // Only the 0-degree case skips the tween when the duration is 0, which keeps the first
            // tutorial bridge still; the other directions always start the sweep.
            if (ThisBridgeMovingDuration > 0)
            {
                Bridge.transform.DOBlendableLocalMoveBy(new Vector3(bridgeOffsetFront * -2, 0, 0), ThisBridgeMovingDuration).SetDelay(0.35f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
        }
        else if (Rotation == 90f)
        {
            Bridge.transform.position = new Vector3(CurrentWall.transform.position.x - wallThicknessMinusBridgeStart - BridgeScore, CurrentWall.transform.position.y + bridgeHeight, CurrentWall.transform.position.z + bridgeOffsetBack);
            Bridge.transform.DOBlendableLocalMoveBy(new Vector3(0, 0, bridgeOffsetBack * -2), ThisBridgeMovingDuration).SetDelay(0.35f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

        }
        else if (Rotation == 180f)
        {
            Bridge.transform.position = new Vector3(CurrentWall.transform.position.x + bridgeOffsetFront, CurrentWall.transform.position.y + bridgeHeight, CurrentWall.transform.position.z + wallThicknessMinusBridgeStart + BridgeScore);
            Bridge.transform.DOBlendableLocalMoveBy(new Vector3(bridgeOffsetFront * -2, 0, 0), ThisBridgeMovingDuration).SetDelay(0.35f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

        }
        else if (Rotation == 270f)
        {
            Bridge.transform.position = new Vector3(CurrentWall.transform.position.x + wallThicknessMinusBridgeStart + BridgeScore, CurrentWall.transform.position.y + bridgeHeight, CurrentWall.transform.position.z + bridgeOffsetBack);
            Bridge.transform.DOBlendableLocalMoveBy(new Vector3(0, 0, bridgeOffsetBack * -2), ThisBridgeMovingDuration).SetDelay(0.35f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

        }

        Vector3 eulerRotation = Bridge.transform.rotation.eulerAngles;

        latestBridgeMoveDuration = ThisBridgeMovingDuration;
        // Folds the yaw to 0 or 90 for the bridge, so opposite travel directions share one
        // orientation.
        if (Rotation == 180f)
        {
            Rotation = 0f;
        } else if (Rotation == 270f)
        {
            Rotation = 90f;
        }
        eulerRotation.y = Rotation;
        Bridge.transform.rotation = Quaternion.Euler(eulerRotation);

        Vector3 tempScale = Bridge.transform.localScale;
        Bridge.transform.localScale = new Vector3(tempScale.x, 0.01f, tempScale.z);
        // The bridge starts flat and grows over 0.1 s. Taps are enabled again only when that tween
        // completes, so a tap cannot drop a bridge that is still appearing.
        Bridge.transform.DOScaleY(1f, 0.1f).OnComplete(EnableTouchNow);
        BridgeGameObjectTempArray.Add(Bridge);
        GameStart = true;
       
        if (CurrentLevel == 1 && BridgeScore == 0)
        {
            StartCoroutine("CreateHandTutorial");
        }

        MoveCameraToCurrentBridgeScoreForRotation();
        player.SetPlayerToLookAndPanTo(Bridge);
    }

    /// <summary>
    /// Returns true only when every placed bridge's Rigidbody is asleep and none shows a warning
    /// sign. An empty list returns true.
    /// </summary>
    private bool CheckIfAllBridgesSleep()
    {
        for (int i = 0; i < BridgeGameObjectTempArray.Count; i++)
        {
            if (!BridgeGameObjectTempArray[i].GetComponent<Rigidbody>().IsSleeping() || BridgeGameObjectTempArray[i].GetComponent<BridgeController>().hasShownWarningSign)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Freezes every placed bridge so that the car driving over them cannot knock them loose.
    /// </summary>
    private void MakeBridgesKinematic()
    {

        for (int i = 0; i < BridgeGameObjectTempArray.Count; i++)
        {
            BridgeGameObjectTempArray[i].GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    /// <summary>
    /// True only when every bridge on the current wall is perfect.
    /// </summary>
    private bool CheckIfPerfect()
    {
        if (BridgeScorePerfect == CurrentWall.NumberOfBridges)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Repeats the clip every delay seconds for as long as the confetti flag stays set. StopPerfect
    /// ends the loop by clearing the flag.
    /// </summary>
    IEnumerator PlayLoopSFX(AudioClip clipSFX, float delay)
    {
        while (isConfettiPlaying)
        {
            audioSource.PlayOneShot(clipSFX);
            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Plays the perfect text animation and bursts confetti at the world point that matches the
    /// text's screen position.
    /// </summary>
    private void PlayPerfect()
    {

        DialogTextFX.SetActive(true);
        DialogTextFX.GetComponent<TextFxUGUI>().color = Color.white;
        DialogTextFX.GetComponent<TextFxUGUI>().AnimationManager.PlayAnimation(0, 0);

        ConfettiParticle.gameObject.SetActive(true);
        ConfettiParticle.gameObject.transform.position = MainCamera.ScreenToWorldPoint(DialogTextFX.transform.position);
        ConfettiParticle.Play();
        isConfettiPlaying = true;
    }
    private void StopPerfect()
    {
        isConfettiPlaying = false;
        DialogTextFX.GetComponent<TextFxUGUI>().AnimationManager.ContinuePastLoop(ContinueType.EndOfLoop, 0.5f, true, true, 1);
        ConfettiParticle.Stop();

    }

    /// <summary>
    /// Starts the drive to the next wall. Bridges are frozen, BridgeScore is reset, taps are
    /// blocked and Bridge is cleared so Update ignores taps. Setting move and shouldCameraPanOnCar
    /// makes Update drive the car and LateUpdate follow it.
    /// </summary>
    private void MoveCarForward()
    {
        if (CheckIfPerfect())
        {
            PlayPerfect();
        }

        isPanningOnCamera = false;

        MakeBridgesKinematic();
        BridgeScore = 0;
        EnableTouch = false;
        Bridge = null;
        PunchCar();
        player.MovePlayerForward();
        player.SetAllowHorn(true);
        player.HornCar();
        player.ShowHappy();

        move = true;
        shouldCameraPanOnCar = true; //lateupdate so that the camera follows the play
    }

    private void UpdateCurrentWallNumberOfBridge()
    {
        CurrentWall.NumberOfBridges = GetNumberOfBridges();
    }

    /// <summary>
    /// Starts from level 1, or from the highest level reached. Touch stays off until the first
    /// bridge has scaled in.
    /// </summary>
    public void PlayFromLevelOne(bool isLevelOne)
    {
        EnableTouch = false;
        Canvas.PlayTapSFX();
        if (isLevelOne)
        {
            CurrentLevel = 1;
        }
        else
        {
            CurrentLevel = LevelAchieved;
        }

        CurrentWall.SetDistanceTextObjectTo(DistanceTravelled);

        StartCoroutine("StartGame");
        MainMenuScreen = false;
    }

    /// <summary>
    /// Saves the distance at each checkpoint and clears the per-checkpoint bridge total. In the
    /// tutorial it also ends the tutorial for good: the flag is set to 1, the state becomes
    /// playState, the level restarts at 1, and the score, coin and multiplier HUD appears.
    /// </summary>
    private void UpdateCheckpoint()
    {
        CheckPointScore = 0;
        PlayerPrefs.SetInt("DistanceTravelled", DistanceTravelled);
        if (CurrentGameState == GameState.tutorialState)
        {
            hasFinishTutorial = 1;
            PlayerPrefs.SetInt("FinishTutorial", hasFinishTutorial);
            CurrentGameState = GameState.playState;
            CurrentLevel = 1;
            Canvas.ShowScore();
            Canvas.ShowCoin();
            FadeScore(1.0f);
            Canvas.ShowMultiplierScore(0.2f);
        }

        WallTarget.ActivateCheckPoint(true);
        CheckpointTextFX.GetComponent<TextFxUGUI>().color = Color.white;
        CheckpointTextFX.GetComponent<TextFxUGUI>().AnimationManager.PlayAnimation(0, 0);

        UM_GameServiceManager.Instance.SubmitScore("DISTANCETRAVELLED", DistanceTravelled);
    }

    /// <summary>
    /// Places the next wall NumberOfBridges + WallThickness units along the wall's direction, at
    /// the target prefab's height. For example, a wall at z = 3 with 4 bridges and facing 0 gives z
    /// = 3 - 4 - 5 = -6. An unknown direction returns the zero vector.
    /// </summary>
    private Vector3 CreateVectorWithDirectionFromWall(WallController Wall)
    {
        Vector3 Position;
        Position = new Vector3();
        if (Wall.Direction == 0)
        {
            Position = new Vector3(Wall.transform.position.x, WallTargetPrefab.gameObject.transform.position.y, Wall.transform.position.z - Wall.NumberOfBridges - WallThickness);

        }
        else if (Wall.Direction == 90f)
        {
            Position = new Vector3(Wall.transform.position.x - Wall.NumberOfBridges - WallThickness, WallTargetPrefab.gameObject.transform.position.y, Wall.transform.position.z);

        }
        else if (Wall.Direction == 180f)
        {
            Position = new Vector3(Wall.transform.position.x, WallTargetPrefab.gameObject.transform.position.y, Wall.transform.position.z + Wall.NumberOfBridges + WallThickness);

        }
        else if (Wall.Direction == 270f)
        {
            Position = new Vector3(Wall.transform.position.x + Wall.NumberOfBridges + WallThickness, WallTargetPrefab.gameObject.transform.position.y, Wall.transform.position.z);

        }

        return Position;
    }

    /// <summary>
    /// Steps the thickness by 0.1 toward a turning point, comparing rounded to 2 decimals so float
    /// drift still matches. It goes 0.9 down to 0.4. At 0.4 the maximum drops to 0.7 and the
    /// thickness climbs back; the next time 0.4 is reached, the maximum drops to 0.5. Once the
    /// maximum equals 0.4, that value is returned from then on. The tutorial always uses 1.
    /// </summary>
    private float GetBarThickness()
    {
        // if is tutorial then return 1
        if (CurrentGameState == GameState.tutorialState)
        {
            currentBarThickness = 1f;
            return currentBarThickness;
        }

        if (Math.Round(MaxThicknessBar, 2) == Math.Round(MinThicknessBar, 2))
        {
            return (float)Math.Round(MaxThicknessBar, 2);
        }

        if (Math.Round(currentBarThickness,2) == Math.Round(MinThicknessBar,2))// if current bar thickness is equals to min thickness bar then reduce max thickness bar
        {
            if (Math.Round(MaxThicknessBar,2) > 0.5)
            {
                MaxThicknessBar -= 0.2f;
            } else
            {
                MaxThicknessBar -= 0.1f;
            }
            barThicknessGoingSmall = false;
        }
        else if (Math.Round(currentBarThickness,2) == Math.Round(MaxThicknessBar,2)) // if current bar thickness is equals to max thickness bar then start to reduce bar thickness
        {
            barThicknessGoingSmall = true;
        }

        if (barThicknessGoingSmall)
        {
            currentBarThickness -= 0.1f;
        }
        else
        {
            currentBarThickness += 0.1f;
        }

        return currentBarThickness;
    }
    
    /// <summary>
    /// Moves the count one step at a time. It rises 4, 5 … 10. When it hits 10, the minimum rises
    /// to 4 and the count falls back to 4, then climbs again to 10. Each pass through the top
    /// raises the minimum, until minimum and maximum are both 10. The tutorial always uses the
    /// minimum.
    /// </summary>
    private int GetNumberOfBridges()
    {
        // if is tutorial then return 3
        if (CurrentGameState == GameState.tutorialState)
        {
            currentNumberOfBridges = MinNumberOfBridges;
            return currentNumberOfBridges;
        }

        if (MinNumberOfBridges == MaxNumberOfBridges)
        {
            return MaxNumberOfBridges;
        }
        
        if (currentNumberOfBridges == MaxNumberOfBridges)
        {
            bridgeNumberGoingDown = true;
            MinNumberOfBridges = Mathf.Min(MinNumberOfBridges + 1, MaxNumberOfBridges);
        }
        else if (currentNumberOfBridges == MinNumberOfBridges)
        {

            bridgeNumberGoingDown = false;
        }

        if (bridgeNumberGoingDown)
        {
            currentNumberOfBridges--;
        }
        else
        {
            currentNumberOfBridges++;
        }

        Debug.Log("current number of bridges " + currentNumberOfBridges);
        return currentNumberOfBridges;
    }

    /// <summary>
    /// Picks a direction and spawns a straight wall if it matches the current one, or a corner wall
    /// if it does not. The corner's yaw and the side of its distance sign depend on the pair of old
    /// and new directions. Each new wall adds the finished wall's bridge count to CheckPointScore
    /// and to its running StartingBridgeIndex.
    /// </summary>
    private WallController AddNewWallFromCurrentWall(WallController Wall)
    {
        Vector3 Position = CreateVectorWithDirectionFromWall(Wall);

        float RandomisedDirection = RandomiseDirection(Wall.Direction);

        WallController newWall;

        

        if (Wall.Direction == RandomisedDirection)
        {
            newWall = Instantiate(WallTargetPrefab, Position, Quaternion.identity).GetComponent<WallController>();

            Vector3 eulerRotation = newWall.transform.rotation.eulerAngles;
            eulerRotation.y = RandomisedDirection;
            newWall.Direction = RandomisedDirection;
            newWall.transform.rotation = Quaternion.Euler(eulerRotation);

            if (CurrentGameState != GameState.tutorialState)
            {
                newWall.RandomiseStreetDecoration();
            }
            
            newWall.PositionDistanceObjectUsingDirection(RandomisedDirection);

        }
        else
        {
            newWall = Instantiate(WallVPrefab, Position, Quaternion.identity).GetComponent<WallController>();

            Vector3 eulerRotation = newWall.transform.rotation.eulerAngles;
            if (Wall.Direction == 0 && RandomisedDirection == 90f)
            {
                eulerRotation.y = 90f;
                newWall.PositionDistanceObjectUsingDirection(90f);
            }
            else if (Wall.Direction == 0 && RandomisedDirection == 270f)
            {
                newWall.PositionDistanceObjectUsingDirection(270f);
                eulerRotation.y = 180f;
            }
            else if (Wall.Direction == 90f && RandomisedDirection == 0f)
            {
                newWall.PositionDistanceObjectUsingDirection(0f);
                eulerRotation.y = 270f;
            }
            else if (Wall.Direction == 270f && RandomisedDirection == 0f)
            {
                eulerRotation.y = 0;
                newWall.PositionDistanceObjectUsingDirection(90f);
            }
            else if (Wall.Direction == 90f && RandomisedDirection == 180f)
            {
                eulerRotation.y = 180f;
            }
            else if (Wall.Direction == 180f && RandomisedDirection == 90f)
            {
                eulerRotation.y = 0;
            }
            else if (Wall.Direction == 180f && RandomisedDirection == 270f)
            {
                eulerRotation.y = 270f;
            }
            else if (Wall.Direction == 270f && RandomisedDirection == 180f)
            {
                eulerRotation.y = 90f;
            }
            newWall.Direction = RandomisedDirection;

            newWall.transform.rotation = Quaternion.Euler(eulerRotation);
        }

        CheckPointScore += Wall.NumberOfBridges; // set the total number of score you got between one checkpoint
        newWall.StartingBridgeIndex = Wall.StartingBridgeIndex + Wall.NumberOfBridges;

        // Resetting the tutorial level from 3 to 0 means the next NextLevel raises it to 1. That
        // meets the (CurrentLevel - 1) % 3 == 0 checkpoint test there, so UpdateCheckpoint ends
        // the tutorial.
        if (CurrentGameState == GameState.tutorialState)
        {
            if (CurrentLevel == 3)
            {
                CurrentLevel = 0;
            }
            newWall.NumberOfBridges = GetNumberOfBridges();
        }
        else
        {
            newWall.NumberOfBridges = GetNumberOfBridges();
        }
        return newWall;
    }

    /// <summary>
    /// Squash pulse on the car, used on spawn, when driving starts and when it settles on the next
    /// wall.
    /// </summary>
    private void PunchCar()
    {
        Car.transform.DOPunchScale(new Vector3(0.1f, -0.1f, 0.1f), 0.5f, 2, 1f);
    }

    /// <summary>
    /// Turns the car to face the new travel direction, which is the wall direction plus 180
    /// degrees: 0 gives 180 and 270 gives 90.
    /// </summary>
    private void RotateCarForNextLevel(float Rotation)
    {
        if (Rotation == 0f)
        {
            Car.transform.DOLocalRotate(new Vector3(0f, 180f, 0f), 0.2f);
        }
        else if (Rotation == 90f)
        {
            Car.transform.DOLocalRotate(new Vector3(0f, 270f, 0f), 0.2f);
        }
        else if (Rotation == 180f)
        {
            Car.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.2f);
        }
        else if (Rotation == 270f)
        {
            Car.transform.DOLocalRotate(new Vector3(0f, 90f, 0f), 0.2f);
        }
    }

    /// <summary>
    /// Restores the gameplay zoom, turns the car for the new direction and starts building the next
    /// level.
    /// </summary>
    private void AfterFinaliseScore()
    {

        MainCamera.DOOrthoSize(OrthoSizeGamePlay, 0.5f);

        RotateCarForNextLevel(WallTarget.Direction);

        CreateWallForLevel(CurrentLevel);
    }

    /// <summary>
    /// Moves the car onto the target wall's centre over 0.2 s. This corrects any overshoot left by
    /// Update's per-frame step.
    /// </summary>
    private void CheckCarAlignedWithCurrentWall()
    {
        Car.transform.DOMove(new Vector3(WallTarget.transform.position.x, Car.transform.position.y, WallTarget.transform.position.z), 0.2f).OnStart(PunchCar);
    }
    /// <summary>
    /// Wraps up a completed wall and increments the level. The tutorial builds its next wall
    /// directly. Normal play saves the distance every third level, at levels 4, 7 and so on, and
    /// continues through AfterFinaliseScore. Both paths save the level and any new highest level.
    /// </summary>
    private void NextLevel()
    {
        if (CheckIfPerfect())
        {
            StopPerfect();
        }
        perfectBridgeCount = 0;

        player.StopPlayer();
        player.SetAllowHorn(false);

        UpdateGroundPosition();

        CheckCarAlignedWithCurrentWall();

        LevelScore = 0;

        BridgeGameObjectTempArray.Clear();

        CoinGameObjectTempArray.Clear();

        BridgeScorePerfect = 0;
        if (CurrentGameState != GameState.tutorialState)
        {
            UpdateScoreMultiplierProgress();
        }

        CurrentLevel += 1;

        if (CurrentGameState == GameState.tutorialState)
        {
            if ((CurrentLevel - 1) % 3 == 0)
            {
                UpdateCheckpoint();
                FinishShowingTutorial();
            }
            
            if (CurrentLevel == 2)
            {
                ShowSecondTutorials();
            } else if (CurrentLevel == 3)
            {
                ShowThirdTutorials();
            }

            CreateWallForLevel(CurrentLevel);
        }
        else
        {
            if ((CurrentLevel - 1) % 3 == 0)
            {
                UpdateCheckpoint(); // only update distance per three level
            }
            FinaliseLevelScoreOnCar(LevelScore);
        }

        BridgeScore = 0;

        PlayerPrefs.SetInt(CurrentLevelString, CurrentLevel);

        if (CurrentLevel > LevelAchieved)
        {
            LevelAchieved = CurrentLevel;
            PlayerPrefs.SetInt(LevelAchievedString, LevelAchieved);
        }
    }

    /// <summary>
    /// Shrinks each tutorial prompt that still exists and then destroys it.
    /// </summary>
    private void DestroyTutorials()
    {
        if (firstTutorial != null)
        {
            firstTutorial.transform.DOScale(Vector3.zero, 0.1f).OnComplete(() => { Destroy(firstTutorial); });
        }
        if (secondTutorial != null)
        {
            secondTutorial.transform.DOScale(Vector3.zero, 0.1f).OnComplete(() => { Destroy(secondTutorial); });
        }
        if (thirdTutorial != null)
        {
            thirdTutorial.transform.DOScale(Vector3.zero, 0.1f).OnComplete(() => { Destroy(thirdTutorial); });
        }
    }

    /// <summary>
    /// Chooses the backup text prefabs for the listed languages and the default prompts for every
    /// other language. The first prompt starts flat in Y so ShowFirstTutorials can scale it in.
    /// </summary>
    private void InstantiateTutorials()
    {
        string currentLanguage = I2.Loc.LocalizationManager.CurrentLanguage;

        Debug.Log("current Language is " + currentLanguage);
        Debug.Log("current Language is testsetset s " + currentLanguage);

        Debug.Log(I2.Loc.ScriptLocalization.Get("Coin Frenzy is here"));
        Debug.Log(I2.Loc.ScriptLocalization.Get("Coin Frenzy is here. Play it now"));
        Debug.Log(I2.Loc.ScriptLocalization.Get("Coin Frenzy is here. Let's play it now :)"));
        if (currentLanguage == "Norwegian" || currentLanguage == "Vietnamese" || currentLanguage == "Turkish" || currentLanguage == "Swedish" || currentLanguage == "Finnish" || currentLanguage == "Danish" || currentLanguage == "Portugese" || currentLanguage == "Spanish" || currentLanguage == "Chinese (Traditional)" || currentLanguage == "Chinese (Simplified)" || currentLanguage == "Japanese" || currentLanguage == "Korean" || currentLanguage == "Thai" || currentLanguage == "Greek" || currentLanguage == "Ukranian" || currentLanguage == "Russian")
        {
            firstTutorial = Instantiate(FirstTutorialTextBackup);
            secondTutorial = Instantiate(SecondTutorialTextBackup);
            thirdTutorial = Instantiate(ThirdTutorialTextBackup);
        } else
        {
            firstTutorial = Instantiate(FirstTutorialPrefab);
            secondTutorial = Instantiate(SecondTutorialPrefab);
            thirdTutorial = Instantiate(ThirdTutorialPrefab);
        }

        firstTutorial.transform.localScale = new Vector3(1f, 0f, 1f);

    }
    /// <summary>
    /// Pops the first prompt in after 0.5 s and sets it bobbing. The second and third prompts each
    /// take over when the tutorial level changes.
    /// </summary>
    private void ShowFirstTutorials()
    {
        firstTutorial.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f);
        firstTutorial.transform.DOBlendableMoveBy(Vector3.up * 0.25f, 1.0f).SetLoops(-1, LoopType.Yoyo);
    }

    private void ShowSecondTutorials()
    {
        firstTutorial.transform.DOKill();
        firstTutorial.transform.DOScaleY(0f, 0.3f).OnComplete(() => { Destroy(firstTutorial); });
        secondTutorial.transform.DOBlendableMoveBy(Vector3.up * 0.25f, 1.0f).SetLoops(-1, LoopType.Yoyo);
    }

    private void ShowThirdTutorials()
    {
        secondTutorial.transform.DOKill();
        secondTutorial.transform.DOScaleY(0f, 0.3f).OnComplete(() => { Destroy(secondTutorial); });
        thirdTutorial.transform.DOBlendableMoveBy(Vector3.up * 0.25f, 1.0f).SetLoops(-1, LoopType.Yoyo);
    }

    private void FinishShowingTutorial()
    {
        thirdTutorial.transform.DOKill();
        thirdTutorial.transform.DOScaleY(0f, 0.3f).OnComplete(() => { Destroy(thirdTutorial); });

    }




    public static void NudgeCoinHUD(int amountPerNudge)
    {
        Instance.Canvas.NudgeCoinHUD(true, amountPerNudge);
    }
   
    public static Vector3 GetScoreMultiplierHUDPosition()
    {
        return Instance.Canvas.GetScoreMultiplierHUD();
    }

    public static Vector3 GetCoinHUDPosition()
    {
        return Instance.Canvas.GetCoinHUDPosition(Instance.CurrentWall.Direction);
    }

    public int GetCoinCollected()
    {
        return CoinCollected;
    }

    /// <summary>
    /// Subtracts the coins, saves the new balance and refreshes the coin label.
    /// </summary>
    public void ReduceCoinBy(int coinUsed)
    {
        CoinCollected -= coinUsed;
        PlayerPrefs.SetInt("CoinsCollected", Instance.CoinCollected);
        Canvas.SetLabelCoinForAnimationTo(CoinCollected);
        Canvas.UpdateCoinLabel();
    }

    /// <summary>
    /// Saves the new balance but leaves the label alone, so the caller can animate it separately.
    /// </summary>
    public void IncrementCoinWithoutUpdatingLabelBy(int coins)
    {
        CoinCollected += coins;
        PlayerPrefs.SetInt("CoinsCollected", Instance.CoinCollected);
    }
    public static void AddCoin()
    {
        Instance.CoinCollected += 1;
        PlayerPrefs.SetInt("CoinsCollected", Instance.CoinCollected);
        Instance.Canvas.SetLabelCoinForAnimationTo(Instance.CoinCollected);
        Instance.Canvas.UpdateCoinLabel();
    }

    /// <summary>
    /// Spawns a coin tied to the current bar. It activates after 0.25 s and is tagged with its
    /// bridge slot so coin cleanup can tell which coins belong to which bridges.
    /// </summary>
    public void IssueCoin(Vector3 position, int BridgeIndex)
    {

        GameObject coinToIssue = Instantiate(Instance.CoinPrefab, position, Quaternion.identity);
        coinToIssue.GetComponent<CoinController>().SetBarInstance(Instance.Bar.GetComponent<BarController>().Bar);
        coinToIssue.GetComponent<CoinController>().ActivateCoinWithDelay(0.25f);
        coinToIssue.GetComponent<CoinController>().BridgeIndex = BridgeIndex;

        Instance.CoinGameObjectTempArray.Add(coinToIssue);
    }


    private void FinaliseLevelScoreOnCar(int FinalLevelScore)
    {
        AfterFinaliseScore();

    }

    private void ActivateLevelScoreOnCar()
    {
    }
    /// <summary>
    /// Moves the camera onto the car over 0.5 s, and the car starts driving only when that move
    /// completes.
    /// </summary>
    private void PanCameraOnCar()
    {
        isPanningOnCamera = true;

        MainCamera.transform.DOMove(Car.transform.position + CameraAndCarOffset, 0.5f).OnComplete(MoveCarForward);

    }

    /// <summary>
    /// Runs after Update has moved the car, so the camera follows this frame's car position without
    /// lagging a frame.
    /// </summary>
    void LateUpdate()
    {
        if (shouldCameraPanOnCar)
        {
            MainCamera.transform.position = Car.transform.position + CameraAndCarOffset;
        }
    }

    /// <summary>
    /// Sets up the HUD for either the tutorial or normal play, hides the menu, and after 0.5 s
    /// builds the first wall. In normal play the best score is shown for about 1.5 s and then faded
    /// out.
    /// </summary>
    private IEnumerator StartGame()
    {
        if (hasFinishTutorial == 0)
        {
            CurrentGameState = GameState.tutorialState;
            ShowFirstTutorials();
            Canvas.ShowScore();
        } else
        {
            Canvas.ShowScore();
            Canvas.ShowCoin();
            Canvas.ShowMultiplierScore(0.1f);
            CurrentGameState = GameState.playState;
        }

        Canvas.HideMainMenu();
        yield return new WaitForSeconds(0.5f);
        if (CurrentGameState != GameState.tutorialState)
        {
            FadeScore(1.0f);
            FadeBestScore(1.0f);
        }
        CreateWallForLevel(CurrentLevel);
        yield return new WaitForSeconds(1.5f);
        FadeBestScore(0f);
    }


    /// <summary>
    /// Escape quits the app. If any active touch is over a UI element, the whole Update returns, so
    /// that frame neither drives the car nor drops a bridge.
    /// </summary>
    private void Update() {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.touches[i].phase != TouchPhase.Canceled && Input.touches[i].phase != TouchPhase.Ended)
            {
                // Check if finger is over a UI element
                if (EventSystem.current.IsPointerOverGameObject(Input.touches[i].fingerId))
                {
                    return;
                }
            }
        }


        if (Input.GetMouseButtonDown(0) && MainMenuScreen && EnableTouch)
        {
            PlayFromLevelOne(true);
        }

        // Advances the car along its travel axis. When it reaches or passes the target wall, the
        // drive stops and NextLevel runs, unless the state is game over, in which case the car
        // keeps moving.
        if (move)
        {
            if (CurrentWall.Direction == 0f)
            {
                Car.transform.position = new Vector3(Car.transform.position.x, Car.transform.position.y, Car.transform.position.z - Time.deltaTime * carSpeed);
                if (Car.transform.position.z <= WallTarget.transform.position.z)
                {
                    if (CurrentGameState == GameState.gameOverState)
                    {
                        return;
                    }
                    move = false;
                    shouldCameraPanOnCar = false;
                    NextLevel();
                }
            }
            else if (CurrentWall.Direction == 90f)
            {
                Car.transform.position = new Vector3(Car.transform.position.x - Time.deltaTime * carSpeed, Car.transform.position.y, Car.transform.position.z);
                if (Car.transform.position.x <= WallTarget.transform.position.x)
                {
                    if (CurrentGameState == GameState.gameOverState)
                    {
                        return;
                    }
                    move = false;
                    shouldCameraPanOnCar = false;
                    NextLevel();
                }
            }
            else if (CurrentWall.Direction == 180f)
            {
                Debug.Log("WAll Target Z is " + WallTarget.transform.position.z);
                Debug.Log("Car Z is " + Car.transform.position.z);

                Car.transform.position = new Vector3(Car.transform.position.x, Car.transform.position.y, Car.transform.position.z + Time.deltaTime * carSpeed);
                if (Car.transform.position.z >= WallTarget.transform.position.z)
                {
                    if (CurrentGameState == GameState.gameOverState)
                    {
                        return;
                    }
                    move = false;
                    shouldCameraPanOnCar = false;
                    NextLevel();
                }
            }
            else if (CurrentWall.Direction == 270f)
            {
                Car.transform.position = new Vector3(Car.transform.position.x + Time.deltaTime * carSpeed, Car.transform.position.y, Car.transform.position.z);
                if (Car.transform.position.x >= WallTarget.transform.position.x)
                {
                    if (CurrentGameState == GameState.gameOverState)
                    {
                        return;
                    }
                    move = false;
                    shouldCameraPanOnCar = false;
                    NextLevel();
                }
            }
        }

        if (GameOver || !GameStart)
        {
            return;
        }

        // A tap stops the bridge's sweep and hands it to physics. It also checks whether it landed
        // outside the bar, and hides or moves the hand prompt on the first level.
        if (Input.GetMouseButtonDown(0) && EnableTouch && !MainMenuScreen && Bridge != null)
        {
            EnableTouch = false;
            Bridge.transform.DOKill(false);
            Bridge.GetComponent<Rigidbody>().isKinematic = false;
            Bridge.GetComponent<BridgeController>().PlayHitParticle();

            bool fallOutsideBar = Bridge.GetComponent<BridgeController>().CheckIfBridgeFallOutsideBar();

            if (CurrentGameState == GameState.tutorialState)
            {
                if (CurrentLevel == 1)
                {
                    if (BridgeScore < 2)
                    {
                        handTutorial.transform.DOBlendableMoveBy(Vector3.back, 0.2f);
                    } else
                    {
                        handTutorial.gameObject.SetActive(false);
                    }
                }
            } else if (CurrentGameState == GameState.playState)
            {
                if (CurrentLevel == 1 && BridgeScore == 0)
                {
                    if ( handTutorial != null )
                    {
                        handTutorial.gameObject.SetActive(false);
                    }
                }
            }




        // The placed bridge is counted before anything else. On the last bridge, taps stay off and
        // a moving bar recentres. Otherwise the next bridge spawns, unless this one missed the
        // bar.
        AddBridgeScore();
            if (BridgeScore == CurrentWall.NumberOfBridges)
            {
                EnableTouch = false;
                player.ResetPlayerToLookAt();
                if (isBarMoving)
                {
                    Bar.GetComponent<BarController>().MoveBarToMiddle(CurrentWall.Direction);
                }
            } else
            {
                if (fallOutsideBar)
                {
                    return;
                }
                CreateBridgeForLevel(CurrentLevel, CurrentWall.Direction, CurrentWall.NumberOfBridges);
            }
        }

        // Once every bridge is placed, it checks each frame until all of them are asleep, and then
        // starts the camera pan once.
        if (BridgeScore == CurrentWall.NumberOfBridges && BridgeScore > 0)
        {

            if (CheckIfAllBridgesSleep() && !isPanningOnCamera)
            {
                PanCameraOnCar();
            }
            else
            {
                Debug.Log("not yet sleep");
            }
        }
    }

    void SendAnalyticsData(string EventName)
    {
        Analytics.CustomEvent(EventName, new Dictionary<string, object>{});
    }

    /// <summary>
    /// CrossPromote To DashUp 2
    /// </summary>
    public void OpenCrossPromoteDashUp2()
    {
        Application.OpenURL(CrossPromoteURLLink);
        int clickCrossPromote = PlayerPrefs.GetInt(wwwWhichGame.text);
        clickCrossPromote += 1;
        PlayerPrefs.SetInt(wwwWhichGame.text, clickCrossPromote);
        Canvas.HideCrossPromoImage();
    }

    /// <summary>
    /// Plays the tap sound and opens the external follow page.
    /// </summary>
    public void FollowUs()
    {
        Canvas.PlayTapSFX();
        Application.OpenURL("https://twitter.com/LorbeTro");
    }

    public void LikeUs()
    {
        Canvas.PlayTapSFX();
        Application.OpenURL("fb://profile/000000000000000");
    }

    public void RateUs()
    {
        Canvas.PlayTapSFX();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.lorbetro.bridgerider");
    }

    public void ShowLeaderboard()
    {
        Canvas.PlayTapSFX();
        Debug.Log("show Leaderboard");
        UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
        Debug.Log("showing Leaderboard");
    }

    public bool GetHasVideoPlayed()
    {
        return flowInstance.HasClickedOnVideo;
    }

    public void TimeToResetHasVideoPlayed()
    {
        flowInstance.HasClickedOnVideo = false;
    }

    public int GetNumberOfGamesPlayed()
    {
        return flowInstance.NumberOfGamePlayed;
    }

    /// <summary>
    /// Waits 0.15 s and then shows the interstitial that SetupInterstitialAd loaded.
    /// </summary>
    public IEnumerator ShowInterstitialAd()
    {
        Debug.Log("trying to show interstitial ad with id ");
        yield return new WaitForSeconds(0.15f);
        UM_AdManager.ShowInterstitialAd();
    }

    /// <summary>
    /// Matches each product's Android id to a character, car or coin pack by exact string
    /// comparison. Index 0 means no match, so unmatched products are ignored. Characters and cars
    /// store the localised price through new class instances, and coin packs store it in
    /// PlayerPrefs under the product id.
    /// </summary>
    void SetProductPricing()
    {
        for (int i = 0; i < UM_InAppPurchaseManager.InAppProducts.Count; i++)
        {
            string productSKU = UM_InAppPurchaseManager.InAppProducts[i].AndroidId;
            int characterIndex = 0;
            int carIndex = 0;
            int buyCoinIndex = 0;
            if (productSKU == "com.lorbetro.bridgerider.character2")
            {
                characterIndex = 1;
            }
            else if (productSKU == "com.lorbetro.bridgerider.character3")
            {
                characterIndex = 2;
            }
            else if (productSKU == "com.lorbetro.bridgerider.character4")
            {
                characterIndex = 3;
            }
            else if (productSKU == "com.lorbetro.bridgerider.character5")
            {
                characterIndex = 4;
            }
            else if (productSKU == "com.lorbetro.bridgerider.character6")
            {
                characterIndex = 5;
            }
            else if (productSKU == "com.lorbetro.bridgerider.character7")
            {
                characterIndex = 6;
            }
            else if (productSKU == "com.lorbetro.bridgerider.character8")
            {
                characterIndex = 7;
            }
            else if (productSKU == "com.lorbetro.bridgerider.character9")
            {
                characterIndex = 8;
            }
            else if (productSKU == "com.lorbetro.bridgerider.character10")
            {
                characterIndex = 9;
            }
            else if (productSKU == "com.lorbetro.bridgerider.character11")
            {
                characterIndex = 10;
            }
            else if (productSKU == "com.lorbetro.bridgerider.character12")
            {
                characterIndex = 11;
            }
            else if (productSKU == "com.lorbetro.bridgerider.character13")
            {
                characterIndex = 12;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car2")
            {
                carIndex = 1;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car3")
            {
                carIndex = 2;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car4")
            {
                carIndex = 3;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car5")
            {
                carIndex = 4;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car6")
            {
                carIndex = 5;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car7")
            {
                carIndex = 6;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car8")
            {
                carIndex = 7;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car9")
            {
                carIndex = 8;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car10")
            {
                carIndex = 9;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car11")
            {
                carIndex = 10;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car12")
            {
                carIndex = 11;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car13")
            {
                carIndex = 12;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car14")
            {
                carIndex = 13;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car15")
            {
                carIndex = 14;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car16")
            {
                carIndex = 15;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car17")
            {
                carIndex = 16;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car18")
            {
                carIndex = 17;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car19")
            {
                carIndex = 18;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car20")
            {
                carIndex = 19;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car21")
            {
                carIndex = 20;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car22")
            {
                carIndex = 21;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car23")
            {
                carIndex = 22;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car24")
            {
                carIndex = 23;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car25")
            {
                carIndex = 24;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car26")
            {
                carIndex = 25;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car27")
            {
                carIndex = 26;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car28")
            {
                carIndex = 27;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car29")
            {
                carIndex = 28;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car30")
            {
                carIndex = 29;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car31")
            {
                carIndex = 30;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car32")
            {
                carIndex = 31;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car33")
            {
                carIndex = 32;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car34")
            {
                carIndex = 33;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car35")
            {
                carIndex = 34;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car36")
            {
                carIndex = 35;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car37")
            {
                carIndex = 36;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car38")
            {
                carIndex = 37;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car39")
            {
                carIndex = 38;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car40")
            {
                carIndex = 39;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car41")
            {
                carIndex = 40;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car42")
            {
                carIndex = 41;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car43")
            {
                carIndex = 42;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car44")
            {
                carIndex = 43;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car45")
            {
                carIndex = 44;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car46")
            {
                carIndex = 45;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car47")
            {
                carIndex = 46;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car48")
            {
                carIndex = 47;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car49")
            {
                carIndex = 48;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car50")
            {
                carIndex = 49;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car51")
            {
                carIndex = 50;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car52")
            {
                carIndex = 51;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car53")
            {
                carIndex = 52;
            }
            else if (productSKU == "com.lorbetro.bridgerider.car54")
            {
                carIndex = 53;
            } else if (productSKU == "com.lorbetro.bridgerider.buycoin1a")
            {
                buyCoinIndex = 1;
            } else if (productSKU == "com.lorbetro.bridgerider.buycoin2")
            {
                buyCoinIndex = 2;
            } else if (productSKU == "com.lorbetro.bridgerider.buycoin3")
            {
                buyCoinIndex = 3;
            } else if (productSKU == "com.lorbetro.bridgerider.buycoin4")
            {
                buyCoinIndex = 4;
            } else if (productSKU == "com.lorbetro.bridgerider.buycoin5")
            {
                buyCoinIndex = 5;
            }

            if (characterIndex > 0)
            {
                CharacterClass thisCharacter = new CharacterClass();
                thisCharacter.CreateNewCharacter((CharacterClass.CharacterType)characterIndex);
                thisCharacter.SetLocalisedPrice(UM_InAppPurchaseManager.InAppProducts[i].LocalizedPrice);
            }
            if (carIndex > 0)
            {
                CarClass thisCar = new CarClass();
                thisCar.CreateNewCar((CarClass.CarType)carIndex);
                thisCar.SetLocalisedPrice(UM_InAppPurchaseManager.InAppProducts[i].LocalizedPrice);
            }
            if (buyCoinIndex > 0)
            {
                string thisLocalisedPrice = UM_InAppPurchaseManager.InAppProducts[i].LocalizedPrice;
                Debug.Log("set localise price for Buy Coin " + buyCoinIndex + thisLocalisedPrice);
                PlayerPrefs.SetString(productSKU, thisLocalisedPrice);
            }
        }
    }

    /// <summary>
    /// Subscribes before asking for the restore and shows a small busy indicator. The handler
    /// removes itself and stops the indicator whether or not the restore succeeds.
    /// </summary>
    public void RestorePurchases()
    {
        Canvas.PlayTapSFX();
        UM_InAppPurchaseManager.Client.OnRestoreFinished += OnPurchasesRestoreFinishedAction;
        UM_InAppPurchaseManager.Client.RestorePurchases();
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();
    }

    void OnPurchasesRestoreFinishedAction(UM_BaseResult result)
    {
        UM_InAppPurchaseManager.Client.OnRestoreFinished -= OnPurchasesRestoreFinishedAction;

        if (result.IsSucceeded)
        {
            UnityEngine.Debug.Log("Restore Product test me " + result.ToString() + " restore Success");
            RestoreAllPurchasedProducts();
        }
        else
        {
            UnityEngine.Debug.Log("Restore Product " + result.IsFailed + " purchase Failed");
        }
        Handheld.StopActivityIndicator();
    }

    /// <summary>
    /// Checks each product's iOS id. For a purchased product, an id longer than 37 characters is
    /// treated as a character and any other id as a car. The number after the prefix, minus one, is
    /// the index to unlock, so a suffix of "5" unlocks index 4. A suffix that is not a number makes
    /// int.Parse throw and stops the loop.
    /// </summary>
    private void RestoreAllPurchasedProducts()
    {
        for (int i = 0; i < UM_InAppPurchaseManager.InAppProducts.Count; i++)
        {
            string productId = UM_InAppPurchaseManager.InAppProducts[i].IOSId;

            bool hasProduct = UM_InAppPurchaseManager.Client.IsProductPurchased(productId);
            if (hasProduct)
            {
                if (productId.Length > 37)
                {
                    int index = int.Parse(productId.Substring(37)) - 1;
                    Debug.Log("restoring character " + index);
                    UnlockCharacterAndSave(index);
                }
                else
                {
                    int index = int.Parse(productId.Substring(31)) - 1;
                    Debug.Log("restoring car " + index);
                    UnlockCarAndSave(index);
                }
            }
        }
    }
}
