using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

/// <summary>
/// The HUD of the Theme scene: title screen, score, coins and multiplier, the continue offer, the
/// game over menu, the banners, the polaroid and the pages. It hands itself and the GameManager to
/// the pages and banners that need them.
/// </summary>
public class CanvasController : MonoBehaviour
{
	public GameObject MainTitle;
	public GameObject TitleButtons;
	public GameObject CarButton;
	public GameObject PlayButtonOpeningScene;

	public GameObject ScoreHUD;
	public GameObject CoinHUD;
	public TextMeshProUGUI CoinLabel;
	public GameObject MultiplierHUD;
	public TextMeshProUGUI MultiplierLabel;
	public Image MultiplierProgress;

	public GameObject ContinueUI;
	public TextMeshProUGUI ContinuePriceLabel;
	public GameObject ContinueUIForTutorial;
	public GameObject RealGameOver;
	public GameObject GameOverMenu;
	public GameObject SmallScoreHUD;
	public TextMeshProUGUI SmallScoreLabel;
	public TextMeshProUGUI SmallBestScoreLabel;
	public GameObject Blur;

	public BannerController Banner;
	public BannerProgressController BannerProgress;
	public GameObject Polaroid;
	public Text PolaroidText;
	public GameObject CrossPromoteButton;

	public BuyCoinPageController BuyCoinPage;
	public SettingPageController SettingPage;

	public GameObject UnlockingPage;
	public UnlockingController Unlocking;
	public GameObject ChestButton;
	public GameObject UnlockingPlayButton;
	public GameObject UnlockingCloseButton;
	public GameObject UnlockingContinueButton;

	public AudioClip tapSFX;
	public AudioSource countingScoreAudio;

	private GameManager gameInstance;
	private AudioSource audioSource;
	private int coinLabelTarget;
	private int carLevel;
	private int crownLevel;
	private bool pendingCrown;

	void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	public void SetGameManagerInstance(GameManager game)
	{
		gameInstance = game;
		Banner.SetCanvasController(this);
		Banner.SetGameManager(game);
		BannerProgress.canvasInstance = this;
		BannerProgress.player = game.player;
		SettingPage.SetCanvasInstance(this);
		BuyCoinPage.SetCanvasInstance(this);
		Unlocking.SetCanvas(this);
	}

	public void PlayTapSFX()
	{
		audioSource.PlayOneShot(tapSFX);
	}

	// ---- title screen ----

	public void DisplayMainTitle(float delay)
	{
		PopIn(MainTitle, delay);
		PopIn(TitleButtons, delay);
		CoinHUD.SetActive(true);
		// The opening scene is offered until it has been played or skipped once this session.
		if (FlowSingleton.flowInstance.GetPlayOpeningScene())
		{
			PopIn(PlayButtonOpeningScene, delay);
		}
	}

	public void DisplayCarButton(float delay)
	{
		PopIn(CarButton, delay);
	}

	public void HideMainMenu()
	{
		MainTitle.SetActive(false);
		TitleButtons.SetActive(false);
		CarButton.SetActive(false);
		CoinHUD.SetActive(false);
		PlayButtonOpeningScene.SetActive(false);
	}

	void PopIn(GameObject item, float delay)
	{
		item.SetActive(true);
		item.transform.localScale = new Vector3(1f, 0f, 1f);
		item.transform.DOScale(Vector3.one, 0.25f).SetDelay(delay);
	}

	// ---- score, coins and multiplier ----

	public void ShowScore()
	{
		ScoreHUD.SetActive(true);
	}

	public void HideScoreHUD()
	{
		ScoreHUD.SetActive(false);
	}

	public void ShowCoin()
	{
		CoinHUD.SetActive(true);
	}

	public void ShowMultiplierScore(float delay)
	{
		PopIn(MultiplierHUD, delay);
	}

	public void SetScoreMultiplier(int multiplier, int maxMultiplier)
	{
		MultiplierLabel.text = "x" + multiplier;
		MultiplierHUD.transform.DOKill(true);
		MultiplierHUD.transform.DOPunchScale(Vector3.one * 0.2f, 0.3f, 2, 1f);
	}

	public void SetScoreMultiplierProgress(float progress)
	{
		MultiplierProgress.DOFillAmount(progress, 0.2f);
	}

	public Vector3 GetScoreMultiplierHUD()
	{
		return MultiplierHUD.transform.position;
	}

	/// <summary>
	/// Screen position of the coin HUD, 10 units in front of the camera, for the coins that fly to it.
	/// </summary>
	public Vector3 GetCoinHUDPosition(float direction)
	{
		Vector3 position = CoinHUD.transform.position;
		return new Vector3(position.x, position.y, 10f);
	}

	public void SetLabelCoinForAnimationTo(int coins)
	{
		coinLabelTarget = coins;
	}

	public void UpdateCoinLabel()
	{
		CoinLabel.text = coinLabelTarget.ToString();
	}

	/// <summary>
	/// A coin that reached the HUD: it is counted and saved, and the HUD gives a nudge.
	/// </summary>
	public void NudgeCoinHUD(bool shouldAddCoin, int amountPerNudge)
	{
		if (shouldAddCoin)
		{
			for (int i = 0; i < amountPerNudge; i++)
			{
				GameManager.AddCoin();
			}
		}
		CoinHUD.transform.DOKill(true);
		CoinHUD.transform.DOPunchScale(Vector3.one * 0.2f, 0.2f, 2, 1f);
	}

	public void GiveCoins(int coins)
	{
		gameInstance.IncrementCoinWithoutUpdatingLabelBy(coins);
		SetLabelCoinForAnimationTo(gameInstance.GetCoinCollected());
		UpdateCoinLabel();
		NudgeCoinHUD(false, coins);
	}

	// ---- continue offer and game over ----

	public void DisplayContinueUI()
	{
		ContinuePriceLabel.text = GameManager.CurrentContinuePayCoin.ToString();
		PopIn(ContinueUI, 0f);
	}

	public void HideContinue()
	{
		ContinueUI.SetActive(false);
		RealGameOver.SetActive(false);
	}

	public void DisplayContinueUIForTutorial()
	{
		PopIn(ContinueUIForTutorial, 0f);
	}

	public void HideContinueUIForTutorial()
	{
		ContinueUIForTutorial.SetActive(false);
	}

	public void DisplayRealGameOver()
	{
		PopIn(RealGameOver, 0f);
	}

	public void DisplayGameOverMenu()
	{
		RealGameOver.SetActive(false);
		PopIn(GameOverMenu, 0f);
		CoinHUD.SetActive(true);
	}

	public void ActivateSmallScoreHUD(int score, int bestScore)
	{
		SmallScoreLabel.text = score.ToString();
		SmallBestScoreLabel.text = "BEST: " + bestScore;
		PopIn(SmallScoreHUD, 0f);
	}

	public void ScaleSmallScoreTo(float scale)
	{
		SmallScoreHUD.transform.DOScale(Vector3.one * scale, 0.2f);
	}

	public void PlayCountingScoreSFX()
	{
		countingScoreAudio.Play();
	}

	public void StopCountingScoreSFX()
	{
		countingScoreAudio.Stop();
	}

	public void EnableBlur()
	{
		Blur.SetActive(true);
	}

	// ---- banners, polaroid and pages ----

	public void SetCharacterAndCarToBanner(CharacterClass character, CarClass car, int score)
	{
		Banner.SetCharacter(character);
		Banner.SetCar(car);
		Banner.SetScore(score);
	}

	public void ShowBanner()
	{
		Banner.gameObject.SetActive(true);
		Banner.StartRandomiseBanners();
	}

	public void ShowBannerEarnedCoins()
	{
		Banner.ShowBannerEarnedCoins(30);
	}

	public void HideBannerVideoForCoins()
	{
		Banner.HideBannerVideoForCoins();
	}

	public void HideBannerFreeGiftCoins()
	{
		Banner.HideBannerFreeGiftCoins();
	}

	public void ShowPolaroid(bool shouldAnimate)
	{
		Polaroid.SetActive(true);
		if (shouldAnimate)
		{
			Polaroid.transform.localScale = Vector3.zero;
			Polaroid.transform.DOScale(Vector3.one, 0.3f);
		}
	}

	public void SetPolaroidTextTo(string text)
	{
		PolaroidText.text = text;
	}

	public void ShowCrossPromoImage()
	{
		CrossPromoteButton.SetActive(true);
	}

	public void HideCrossPromoImage()
	{
		CrossPromoteButton.SetActive(false);
	}

	public void ActivateBuyCoinPage()
	{
		BuyCoinPage.gameObject.SetActive(true);
	}

	// ---- unlocking page ----

	/// <summary>
	/// Levels after the run, handed over by GameManager.Skip; the unlocking page shows the step up to them.
	/// </summary>
	public void SetCarLevel(CarClass.CarLevel level)
	{
		carLevel = (int)level;
	}

	public void SetCrownLevel(CharacterClass.CrownLevel level)
	{
		crownLevel = (int)level;
	}

	/// <summary>
	/// A new car edition shows straight away; a new crown plays its animation, after the car when
	/// both were reached.
	/// </summary>
	public void ActivateUnlockingPageFor(bool crown, bool car)
	{
		gameInstance.SetActiveMainCamera(false);
		UnlockingPage.SetActive(true);
		EnableUnlockingButtons(false, false, false);
		if (car)
		{
			pendingCrown = crown;
			Unlocking.StartAnimatingChest(true, gameInstance.GetCloneCar());
		}
		else if (crown)
		{
			pendingCrown = false;
			// crownList index of a crown level is one less; -1 stands for no crown before.
			Unlocking.StartAnimatingCharacter(gameInstance.GetCloneCharacter(), crownLevel - 2, crownLevel - 1);
		}
	}

	/// <summary>
	/// After a chest: play with the item or close; after a crown: go on.
	/// </summary>
	public void EnableUnlockingUI(bool afterChest)
	{
		EnableUnlockingButtons(afterChest, afterChest, !afterChest);
	}

	void EnableUnlockingButtons(bool play, bool close, bool goOn)
	{
		UnlockingPlayButton.SetActive(play);
		UnlockingCloseButton.SetActive(close);
		UnlockingContinueButton.SetActive(goOn);
	}

	public void HideUnlockingPage()
	{
		Unlocking.HideCrown();
		UnlockingPage.SetActive(false);
		if (pendingCrown)
		{
			ActivateUnlockingPageFor(true, false);
			return;
		}
		DisplayGameOverMenu();
	}

	/// <summary>
	/// The unlock chest banner's button: 200 coins buy a random locked car or character.
	/// </summary>
	public void OpenUnlockChest()
	{
		if (gameInstance.GetCoinCollected() < 200 || gameInstance.GetNumberOfUnlockedAvailable() == 0)
		{
			return;
		}
		PlayTapSFX();
		gameInstance.ReduceCoinBy(200);
		GameObject item = gameInstance.GetRandomiseCarOrCharacter();
		gameInstance.SetActiveMainCamera(false);
		Banner.HideAllBanners();
		UnlockingPage.SetActive(true);
		EnableUnlockingButtons(false, false, false);
		ChestButton.SetActive(true);
		if (item.GetComponent<CharacterClass>() != null)
		{
			Unlocking.StartUnlockingChestForCharacter(item);
		}
		else
		{
			Unlocking.StartAnimatingChest(false, item);
		}
	}
}
