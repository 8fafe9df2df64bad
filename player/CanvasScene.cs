// The canvas of the Theme scene, as the Unity editor would have saved it: the title screen, the
// HUD, the continue offer, the game over menu, the banners, the unlocking page and the pages. UI
// positions are screen pixels of a 1080 by 1920 screen.
using System.Collections.Generic;
using TextFx;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
	public static class CanvasScene
	{
		public static void Create(GameManager game)
		{
			GameObject root = UI("Canvas", null);
			Transform t = root.transform;
			CanvasController canvas = Add<CanvasController>(root);
			Audio(root);
			canvas.tapSFX = Clip("Tap");
			canvas.countingScoreAudio = Audio(Obj("CountingScoreAudio", t), Clip("CountingScore"), true);
			canvas.countingScoreAudio.playOnAwake = false;
			game.Canvas = canvas;

			// title screen
			canvas.MainTitle = UI("MainTitle", t, new Vector2(540, 1300), false);
			TextFxUGUI title = Add<TextFxUGUI>(UI("Title", canvas.MainTitle.transform));
			title.text = "TAP TO PLAY";
			Add<MyTextFXController>(title.gameObject);
			canvas.TitleButtons = UI("TitleButtons", t, new Vector2(540, 300), false);
			canvas.CarButton = Button("CarButton", t, null, new Vector2(900, 300), false).gameObject;
			game.PlayButtonOpeningScene = Button("PlayButtonOpeningScene", t, game.PlayOpeningScene, new Vector2(540, 500), false).gameObject;
			canvas.PlayButtonOpeningScene = game.PlayButtonOpeningScene;
			game.FastForwardButtonOpeningScene = Button("FastForwardButtonOpeningScene", t, game.Restart, new Vector2(980, 1820), false).gameObject;

			// HUD
			canvas.ScoreHUD = UI("ScoreHUD", t, new Vector2(540, 1700));
			TextMeshProUGUI score = Tmp("ScoreLabel", canvas.ScoreHUD.transform, "0");
			score.color = new Color(1, 1, 1, 0);
			game.ScoreLabel = score.gameObject;
			game.BestScoreLabel = Tmp("BestScoreLabel", canvas.ScoreHUD.transform, "BEST: 0", new Vector2(0, -100)).gameObject;
			canvas.CoinHUD = UI("CoinHUD", t, new Vector2(980, 1820));
			canvas.CoinLabel = Tmp("CoinLabel", canvas.CoinHUD.transform, "0");
			canvas.MultiplierHUD = UI("MultiplierHUD", t, new Vector2(100, 1820), false);
			canvas.MultiplierLabel = Tmp("MultiplierLabel", canvas.MultiplierHUD.transform, "x1");
			canvas.MultiplierProgress = Image("MultiplierProgress", canvas.MultiplierHUD.transform);
			canvas.MultiplierProgress.fillAmount = 0;
			game.DialogTextFX = UI("DialogTextFX", t, new Vector2(540, 1400), false);
			Add<TextFxUGUI>(game.DialogTextFX).text = "PERFECT";
			game.CheckpointTextFX = UI("CheckpointTextFX", t, new Vector2(540, 1500));
			Add<TextFxUGUI>(game.CheckpointTextFX).text = "CHECKPOINT";

			// continue offer, game over
			canvas.ContinueUI = UI("ContinueUI", t, new Vector2(540, 960), false);
			Text("ContinueTitle", canvas.ContinueUI.transform, "CONTINUE?", new Vector2(0, 300));
			Button coinContinue = Button("ContinueCoinButton", canvas.ContinueUI.transform, game.ContinueUsingCoin, new Vector2(0, 100));
			canvas.ContinuePriceLabel = Tmp("ContinuePriceLabel", coinContinue.transform, "30");
			Button("ContinueVideoButton", canvas.ContinueUI.transform, game.ShowRewardedAdForContinue, new Vector2(0, -100));
			Button("NoThanksButton", canvas.ContinueUI.transform, game.DeclineOfferToContinue, new Vector2(0, -300));
			canvas.ContinueUIForTutorial = UI("ContinueUIForTutorial", t, new Vector2(540, 960), false);
			Button("FreeContinueButton", canvas.ContinueUIForTutorial.transform, game.FreeContinueForTutorial);
			canvas.RealGameOver = Text("RealGameOver", t, "GAME OVER", new Vector2(540, 1200), false).gameObject;
			canvas.SmallScoreHUD = UI("SmallScoreHUD", t, new Vector2(540, 1600), false);
			canvas.SmallScoreLabel = Tmp("SmallScoreLabel", canvas.SmallScoreHUD.transform, "0");
			canvas.SmallBestScoreLabel = Tmp("SmallBestScoreLabel", canvas.SmallScoreHUD.transform, "BEST: 0", new Vector2(0, -80));
			canvas.Blur = Image("Blur", t, new Vector2(540, 960), false).gameObject;
			canvas.GameOverMenu = UI("GameOverMenu", t, new Vector2(540, 400), false);
			Transform menu = canvas.GameOverMenu.transform;
			Button("RestartButton", menu, game.Restart, new Vector2(0, 0));
			Button("HomeButton", menu, game.GoToMainMenu, new Vector2(-300, 0));
			Button("ShareButton", menu, game.ShareButtonGameOver, new Vector2(300, 0));
			Button("LeaderboardButton", menu, game.ShowLeaderboard, new Vector2(-300, -150));
			Button("FollowUsButton", menu, game.FollowUs, new Vector2(-100, -150));
			Button("LikeUsButton", menu, game.LikeUs, new Vector2(100, -150));
			Button("RateUsButton", menu, game.RateUs, new Vector2(300, -150));
			game.skipButton = Button("skipButton", t, () => game.Skip(true), new Vector2(980, 1700), false).gameObject;
			game.snapshotButton = Button("snapshotButton", t, game.TakeSnapshotFromButton, new Vector2(980, 1550), false).gameObject;

			// polaroid, screenshot, cross promotion
			game.PolaroidButton = Button("PolaroidButton", t, game.ShareButtonGameOver, new Vector2(540, 1100), false);
			canvas.Polaroid = game.PolaroidButton.gameObject;
			canvas.PolaroidText = Text("PolaroidText", game.PolaroidButton.transform, "", new Vector2(0, -200));
			game.ScreenshotCanvas = UI("ScreenshotCanvas", t, null, false);
			game.scoreScreenshot = Tmp("scoreScreenshot", game.ScreenshotCanvas.transform, "0");
			game.bestScoreScreenshot = Tmp("bestScoreScreenshot", game.ScreenshotCanvas.transform, "Best: 0");
			game.leftBottomTitle = Image("leftBottomTitle", game.ScreenshotCanvas.transform).gameObject;
			game.rightBottomTitle = Image("rightBottomTitle", game.ScreenshotCanvas.transform).gameObject;
			game.CrossPromoteButton = Button("CrossPromoteButton", t, game.OpenCrossPromoteDashUp2, new Vector2(100, 300), false);
			canvas.CrossPromoteButton = game.CrossPromoteButton.gameObject;
			game.SplashScreen = Image("SplashScreen", t, new Vector2(540, 960), false).gameObject;
			((RectTransform)game.SplashScreen.transform).sizeDelta = new Vector2(1080, 1920);

			CreateBanners(game, canvas, t);
			CreateUnlockingPage(game, canvas, t);
			CreateSettingsAndShop(game, canvas, t);
		}

		static GameObject Banner(string name, Transform parent, bool active = false) => UI(name, parent, null, active);

		static void CreateBanners(GameManager game, CanvasController canvas, Transform t)
		{
			GameObject go = UI("Banners", t, new Vector2(540, 900));
			BannerProgressController progress = Add<BannerProgressController>(go);
			BannerController b = Add<BannerController>(go);
			canvas.Banner = b;
			canvas.BannerProgress = progress;

			b.bannerCarProgress = Banner("bannerCarProgress", go.transform);
			b.bannerCarProgress.transform.localPosition = new Vector3(0, 500, 0);
			progress.carProgressLayer = Image("carProgressLayer", b.bannerCarProgress.transform);
			((RectTransform)progress.carProgressLayer.transform).sizeDelta = new Vector2(400, 40);
			progress.carImage = Image("carImage", b.bannerCarProgress.transform);
			progress.carTargetImage = Image("carTargetImage", b.bannerCarProgress.transform, new Vector2(450, 0));
			progress.carProgressLabel = Text("carProgressLabel", b.bannerCarProgress.transform, "", new Vector2(0, -50));
			b.bannerCharacterProgress = Banner("bannerCharacterProgress", go.transform);
			b.bannerCharacterProgress.transform.localPosition = new Vector3(0, 350, 0);
			progress.crownProgressLayer = Image("crownProgressLayer", b.bannerCharacterProgress.transform);
			((RectTransform)progress.crownProgressLayer.transform).sizeDelta = new Vector2(400, 40);
			progress.characterImage = Image("characterImage", b.bannerCharacterProgress.transform);
			progress.crownImage = Image("crownImage", b.bannerCharacterProgress.transform, new Vector2(450, 0));
			progress.crownProgressLabel = Text("crownProgressLabel", b.bannerCharacterProgress.transform, "", new Vector2(0, -50));
			progress.crownList = new List<Sprite>();
			foreach (string crown in new[] { "CrownNone", "CrownWood", "CrownBronze", "CrownSilver", "CrownGold" }) progress.crownList.Add(new Sprite { name = crown });

			b.bannerCoinFrenzy = Banner("bannerCoinFrenzy", go.transform);
			b.bannerCoinFrenzyImage = Image("bannerCoinFrenzyImage", b.bannerCoinFrenzy.transform).gameObject;
			b.bannerCoinFrenzyText = Text("bannerCoinFrenzyText", b.bannerCoinFrenzy.transform, "");
			b.coinFrenzyButton = Button("bannerCoinFrenzyButton", b.bannerCoinFrenzy.transform, () => { b.SetCoinFrenzyStarted(); b.AddCoinFrenzy(); canvas.GiveCoins(1); });
			b.bannerCoinFrenzyButton = b.coinFrenzyButton.gameObject;
			Add<ButtonBlinkingController>(b.bannerCoinFrenzyButton);
			b.bannerEarnCoins = Banner("bannerEarnCoins", go.transform);
			Text("bannerEarnCoinsText", b.bannerEarnCoins.transform, "WATCH A VIDEO FOR 30 COINS");
			Button("bannerEarnCoinsButton", b.bannerEarnCoins.transform, game.ShowRewardedAdForCoins);
			b.bannerUnlockChest = Banner("bannerUnlockChest", go.transform);
			Text("bannerUnlockChestText", b.bannerUnlockChest.transform, "UNLOCK A CHEST FOR 200 COINS");
			Button("bannerUnlockChestButton", b.bannerUnlockChest.transform, canvas.OpenUnlockChest);
			b.bannerCoinFrenzyTimer = Banner("bannerCoinFrenzyTimer", go.transform);
			b.bannerCoinFrenzyTimerText = Text("bannerCoinFrenzyTimerText", b.bannerCoinFrenzyTimer.transform, "");
			b.bannerCoinsToGo = Banner("bannerCoinsToGo", go.transform);
			b.bannerCoinsToGoText = Text("bannerCoinsToGoText", b.bannerCoinsToGo.transform, "");
			b.bannerEarnedCoins = Banner("bannerEarnedCoins", go.transform);
			b.bannerEarnedCoinsText = Text("bannerEarnedCoinsText", b.bannerEarnedCoins.transform, "");
			b.bannerFreeGiftCoins = Banner("bannerFreeGiftCoins", go.transform, true);
			b.bannerFreeGiftCoins.transform.localPosition = new Vector3(0, -600, 0);
			Text("bannerFreeGiftCoinsText", b.bannerFreeGiftCoins.transform, "FREE GIFT: 30 COINS");
			Button("bannerFreeGiftCoinsButton", b.bannerFreeGiftCoins.transform, game.FreeGiveCoins);
		}

		static void CreateUnlockingPage(GameManager game, CanvasController canvas, Transform t)
		{
			canvas.UnlockingPage = UI("UnlockingPage", t, null, false);
			Transform page = canvas.UnlockingPage.transform;
			UnlockingController u = Add<UnlockingController>(canvas.UnlockingPage);
			Audio(canvas.UnlockingPage);
			canvas.Unlocking = u;
			game.UnlockingCamera = Add<Camera>(Obj("UnlockingCamera", page, new Vector3(0, 1, -6)));
			u.character = Obj("UnlockingCharacter", page);
			u.chest = Obj("Chest", page);
			ChestController chest = Add<ChestController>(u.chest);
			Audio(u.chest);
			chest.lid = Box("Lid", u.chest.transform, new Vector3(0, 0.5f, 0), new Vector3(1, 0.2f, 1));
			Box("ChestBox", u.chest.transform, Vector3.zero, new Vector3(1, 0.8f, 1));
			u.scoreMultiplier = UI("scoreMultiplier", page, new Vector2(540, 1400), false);
			u.scoreMultiplierLabel = Tmp("scoreMultiplierLabel", u.scoreMultiplier.transform, "x3");
			u.crownParticle = Particles("crownParticle", page);
			u.confettiBlast = Particles("confettiBlast", page);
			u.highlightUnlockingItems = Particles("highlightUnlockingItems", page);
			u.Row1Title = Tmp("Row1Title", page, "", new Vector2(540, 1500));
			u.Row2Title = Tmp("Row2Title", page, "", new Vector2(540, 1420));
			u.Comments = Tmp("Comments", page, "", new Vector2(540, 1340));
			u.categoryColorList = new List<Color> { Color.white, new Color(0.2f, 0.5f, 1f), new Color(0.7f, 0.2f, 1f) };
			u.raySFX = Clip("Ray");
			u.newCrownDone = Clip("NewCrownDone");
			u.confettiSFX = Clip("Confetti");
			u.appearSFX = Clip("Appear");
			u.newUnlock = Clip("NewUnlock");
			u.duplicateUnlock = Clip("DuplicateUnlock");
			Button chestButton = Button("ChestButton", page, null, new Vector2(540, 800), false);
			chestButton.onClick.AddListener(() => u.OpenTheChest(true));
			chestButton.onClick.AddListener(() => chestButton.gameObject.SetActive(false));
			canvas.ChestButton = chestButton.gameObject;
			canvas.UnlockingPlayButton = Button("UnlockingPlayButton", page, u.PlayWithNewUnlockedObject, new Vector2(340, 300), false).gameObject;
			canvas.UnlockingCloseButton = Button("UnlockingCloseButton", page, game.HideUnlockingPage, new Vector2(740, 300), false).gameObject;
			canvas.UnlockingContinueButton = Button("UnlockingContinueButton", page, game.HideUnlockingPage, new Vector2(540, 300), false).gameObject;
		}

		static void CreateSettingsAndShop(GameManager game, CanvasController canvas, Transform t)
		{
			GameObject settings = UI("SettingPage", t, new Vector2(540, 960), false);
			SettingPageController s = Add<SettingPageController>(settings);
			canvas.SettingPage = s;
			s.soundLabel = Text("soundLabel", settings.transform, "", new Vector2(0, 200)).gameObject;
			s.soundOnButton = Button("SoundOnButton", settings.transform, s.SetSoundToOff);
			s.soundOffButton = Button("SoundOffButton", settings.transform, s.SetSoundToOn);
			Button("RestorePurchasesButton", settings.transform, game.RestorePurchases, new Vector2(0, -200));
			Button("CloseSettingPageButton", settings.transform, () => settings.SetActive(false), new Vector2(0, -400));
			Button("SettingsButton", canvas.TitleButtons.transform, () => settings.SetActive(true), new Vector2(-300, 0));

			GameObject shop = UI("BuyCoinPage", t, new Vector2(540, 960), false);
			BuyCoinPageController c = Add<BuyCoinPageController>(shop);
			canvas.BuyCoinPage = c;
			c.BuyCoin1 = Text("BuyCoin1", Button("BuyCoin1Button", shop.transform, () => c.PurchaseCoins(1), new Vector2(0, 400)).transform, "");
			c.BuyCoin2 = Text("BuyCoin2", Button("BuyCoin2Button", shop.transform, () => c.PurchaseCoins(2), new Vector2(0, 200)).transform, "");
			c.BuyCoin3 = Text("BuyCoin3", Button("BuyCoin3Button", shop.transform, () => c.PurchaseCoins(3), new Vector2(0, 0)).transform, "");
			c.BuyCoin4 = Text("BuyCoin4", Button("BuyCoin4Button", shop.transform, () => c.PurchaseCoins(4), new Vector2(0, -200)).transform, "");
			c.BuyCoin5 = Text("BuyCoin5", Button("BuyCoin5Button", shop.transform, () => c.PurchaseCoins(5), new Vector2(0, -400)).transform, "");
			Button("CloseBuyCoinPageButton", shop.transform, () => shop.SetActive(false), new Vector2(0, -600));
			Button("ShopButton", canvas.TitleButtons.transform, () => shop.SetActive(true), new Vector2(0, 0));
			Button("ShopButton", canvas.GameOverMenu.transform, () => shop.SetActive(true), new Vector2(0, -300));
			Button("LeaderboardButton", canvas.TitleButtons.transform, game.ShowLeaderboard, new Vector2(300, 0));
		}
	}
}
