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
		/// <summary>
		/// The main body builds the title, HUD, continue and game over parts and stores their
		/// references on both the game and the canvas controller. The helpers run only afterwards
		/// because they use them: CreateSettingsAndShop places buttons in TitleButtons and
		/// GameOverMenu, and CreatePages adds a listener to CarButton.
		/// </summary>
		public static void Create(GameManager game)
		{
			// The canvas has no parent, so it is a scene root and its children's positions are
			// read as screen pixels.
			GameObject root = UI("Canvas", null);
			Transform t = root.transform;
			CanvasController canvas = Add<CanvasController>(root);
			// No clip and no loop, so this source does not play on awake.
			Audio(root);
			canvas.tapSFX = Clip("Tap");
			canvas.countingScoreAudio = Audio(Obj("CountingScoreAudio", t), Clip("CountingScore"), true);
			// Audio made this source play on awake because it loops; turning that off leaves the
			// counting sound looping but waiting to be started.
			canvas.countingScoreAudio.playOnAwake = false;
			game.Canvas = canvas;

			// title screen
			canvas.MainTitle = UI("MainTitle", t, new Vector2(540, 1300), false);
			// With no position the title sits at MainTitle's origin, which is (540, 1300) on
			// screen.
			TextFxUGUI title = Add<TextFxUGUI>(UI("Title", canvas.MainTitle.transform));
			title.text = "TAP TO PLAY";
			Add<MyTextFXController>(title.gameObject);
			canvas.TitleButtons = UI("TitleButtons", t, new Vector2(540, 300), false);
			// Built with no listener; CreatePages adds the one that opens the car page.
			canvas.CarButton = Button("CarButton", t, null, new Vector2(900, 300), false).gameObject;
			game.PlayButtonOpeningScene = Button("PlayButtonOpeningScene", t, game.PlayOpeningScene, new Vector2(540, 500), false).gameObject;
			canvas.PlayButtonOpeningScene = game.PlayButtonOpeningScene;
			game.FastForwardButtonOpeningScene = Button("FastForwardButtonOpeningScene", t, game.Restart, new Vector2(980, 1820), false).gameObject;

			// HUD
			canvas.ScoreHUD = UI("ScoreHUD", t, new Vector2(540, 1700));
			TextMeshProUGUI score = Tmp("ScoreLabel", canvas.ScoreHUD.transform, "0");
			// The score starts with alpha 0, fully transparent, so show leaves it out until
			// something raises its alpha.
			score.color = new Color(1, 1, 1, 0);
			game.ScoreLabel = score.gameObject;
			// The position is local to ScoreHUD, so the best score sits 100 pixels under the
			// score, at screen y 1600.
			game.BestScoreLabel = Tmp("BestScoreLabel", canvas.ScoreHUD.transform, "BEST: 0", new Vector2(0, -100)).gameObject;
			canvas.CoinHUD = UI("CoinHUD", t, new Vector2(980, 1820));
			canvas.CoinLabel = Tmp("CoinLabel", canvas.CoinHUD.transform, "0");
			canvas.MultiplierHUD = UI("MultiplierHUD", t, new Vector2(100, 1820), false);
			canvas.MultiplierLabel = Tmp("MultiplierLabel", canvas.MultiplierHUD.transform, "x1");
			canvas.MultiplierProgress = Image("MultiplierProgress", canvas.MultiplierHUD.transform);
			// A fill of 0 starts the multiplier's progress image empty.
			canvas.MultiplierProgress.fillAmount = 0;
			game.DialogTextFX = UI("DialogTextFX", t, new Vector2(540, 1400), false);
			Add<TextFxUGUI>(game.DialogTextFX).text = "PERFECT";
			// Unlike DialogTextFX, this effect starts active.
			game.CheckpointTextFX = UI("CheckpointTextFX", t, new Vector2(540, 1500));
			Add<TextFxUGUI>(game.CheckpointTextFX).text = "CHECKPOINT";

			// continue offer, game over
			canvas.ContinueUI = UI("ContinueUI", t, new Vector2(540, 960), false);
			Text("ContinueTitle", canvas.ContinueUI.transform, "CONTINUE?", new Vector2(0, 300));
			Button coinContinue = Button("ContinueCoinButton", canvas.ContinueUI.transform, game.ContinueUsingCoin, new Vector2(0, 100));
			// As a child of the coin button, the price moves and hides with it.
			canvas.ContinuePriceLabel = Tmp("ContinuePriceLabel", coinContinue.transform, "30");
			Button("ContinueVideoButton", canvas.ContinueUI.transform, game.ShowRewardedAdForContinue, new Vector2(0, -100));
			Button("NoThanksButton", canvas.ContinueUI.transform, game.DeclineOfferToContinue, new Vector2(0, -300));
			// The tutorial offer sits at the same spot as ContinueUI; both start hidden.
			canvas.ContinueUIForTutorial = UI("ContinueUIForTutorial", t, new Vector2(540, 960), false);
			Button("FreeContinueButton", canvas.ContinueUIForTutorial.transform, game.FreeContinueForTutorial);
			canvas.RealGameOver = Text("RealGameOver", t, "GAME OVER", new Vector2(540, 1200), false).gameObject;
			canvas.SmallScoreHUD = UI("SmallScoreHUD", t, new Vector2(540, 1600), false);
			canvas.SmallScoreLabel = Tmp("SmallScoreLabel", canvas.SmallScoreHUD.transform, "0");
			canvas.SmallBestScoreLabel = Tmp("SmallBestScoreLabel", canvas.SmallScoreHUD.transform, "BEST: 0", new Vector2(0, -80));
			canvas.Blur = Image("Blur", t, new Vector2(540, 960), false).gameObject;
			canvas.GameOverMenu = UI("GameOverMenu", t, new Vector2(540, 400), false);
			Transform menu = canvas.GameOverMenu.transform;
			// Offsets are local to the menu at (540, 400): Restart sits at (540, 400), Home at
			// (240, 400) and Share at (840, 400).
			Button("RestartButton", menu, game.Restart, new Vector2(0, 0));
			Button("HomeButton", menu, game.GoToMainMenu, new Vector2(-300, 0));
			Button("ShareButton", menu, game.ShareButtonGameOver, new Vector2(300, 0));
			// The lower row sits at screen y 250, with buttons 200 pixels apart at x 240, 440, 640
			// and 840.
			Button("LeaderboardButton", menu, game.ShowLeaderboard, new Vector2(-300, -150));
			Button("FollowUsButton", menu, game.FollowUs, new Vector2(-100, -150));
			Button("LikeUsButton", menu, game.LikeUs, new Vector2(100, -150));
			Button("RateUsButton", menu, game.RateUs, new Vector2(300, -150));
			// A Button takes an action with no arguments, so the lambda supplies the true that
			// Skip needs.
			game.skipButton = Button("skipButton", t, () => game.Skip(true), new Vector2(980, 1700), false).gameObject;
			game.snapshotButton = Button("snapshotButton", t, game.TakeSnapshotFromButton, new Vector2(980, 1550), false).gameObject;

			// polaroid, screenshot, cross promotion
			game.PolaroidButton = Button("PolaroidButton", t, game.ShareButtonGameOver, new Vector2(540, 1100), false);
			// One object is both the share trigger on the game and the canvas's Polaroid.
			canvas.Polaroid = game.PolaroidButton.gameObject;
			canvas.PolaroidText = Text("PolaroidText", game.PolaroidButton.transform, "", new Vector2(0, -200));
			// With no position, the screenshot canvas sits at the canvas origin.
			game.ScreenshotCanvas = UI("ScreenshotCanvas", t, null, false);
			game.scoreScreenshot = Tmp("scoreScreenshot", game.ScreenshotCanvas.transform, "0");
			game.bestScoreScreenshot = Tmp("bestScoreScreenshot", game.ScreenshotCanvas.transform, "Best: 0");
			game.leftBottomTitle = Image("leftBottomTitle", game.ScreenshotCanvas.transform).gameObject;
			game.rightBottomTitle = Image("rightBottomTitle", game.ScreenshotCanvas.transform).gameObject;
			game.CrossPromoteButton = Button("CrossPromoteButton", t, game.OpenCrossPromoteDashUp2, new Vector2(100, 300), false);
			canvas.CrossPromoteButton = game.CrossPromoteButton.gameObject;
			// Its size is set to 1080 by 1920 at the screen's centre, so the splash covers the
			// whole screen.
			game.SplashScreen = Image("SplashScreen", t, new Vector2(540, 960), false).gameObject;
			((RectTransform)game.SplashScreen.transform).sizeDelta = new Vector2(1080, 1920);

			CreateBanners(game, canvas, t);
			CreateUnlockingPage(game, canvas, t);
			CreateSettingsAndShop(game, canvas, t);
			CreatePages(game, canvas, t);
		}

		/// <summary>
		/// Banners take no position: each starts at its parent's origin and, unless told otherwise,
		/// hidden.
		/// </summary>
		static GameObject Banner(string name, Transform parent, bool active = false) => UI(name, parent, null, active);

		static void CreateBanners(GameManager game, CanvasController canvas, Transform t)
		{
			GameObject go = UI("Banners", t, new Vector2(540, 900));
			// Both controllers share one object, and the canvas keeps a reference to each.
			BannerProgressController progress = Add<BannerProgressController>(go);
			BannerController b = Add<BannerController>(go);
			canvas.Banner = b;
			canvas.BannerProgress = progress;

			b.bannerCarProgress = Banner("bannerCarProgress", go.transform);
			// Banner takes no position, so it is set here; 500 above Banners at (540, 900) puts
			// this banner at screen y 1400.
			b.bannerCarProgress.transform.localPosition = new Vector3(0, 500, 0);
			// The progress layer is a bar 400 wide and 40 high, centred on the banner.
			progress.carProgressLayer = Image("carProgressLayer", b.bannerCarProgress.transform);
			((RectTransform)progress.carProgressLayer.transform).sizeDelta = new Vector2(400, 40);
			progress.carImage = Image("carImage", b.bannerCarProgress.transform);
			// The bar's right end is at x 200, so the target image at 450 sits 250 pixels beyond
			// it.
			progress.carTargetImage = Image("carTargetImage", b.bannerCarProgress.transform, new Vector2(450, 0));
			progress.carProgressLabel = Text("carProgressLabel", b.bannerCarProgress.transform, "", new Vector2(0, -50));
			b.bannerCharacterProgress = Banner("bannerCharacterProgress", go.transform);
			// 150 pixels under the car banner, at screen y 1250.
			b.bannerCharacterProgress.transform.localPosition = new Vector3(0, 350, 0);
			progress.crownProgressLayer = Image("crownProgressLayer", b.bannerCharacterProgress.transform);
			((RectTransform)progress.crownProgressLayer.transform).sizeDelta = new Vector2(400, 40);
			progress.characterImage = Image("characterImage", b.bannerCharacterProgress.transform);
			progress.crownImage = Image("crownImage", b.bannerCharacterProgress.transform, new Vector2(450, 0));
			progress.crownProgressLabel = Text("crownProgressLabel", b.bannerCharacterProgress.transform, "", new Vector2(0, -50));
			progress.crownList = new List<Sprite>();
			// List order fixes each sprite's index, from CrownNone at 0 to CrownGold at 4.
			foreach (string crown in new[] { "CrownNone", "CrownWood", "CrownBronze", "CrownSilver", "CrownGold" }) progress.crownList.Add(new Sprite { name = crown });

			b.bannerCoinFrenzy = Banner("bannerCoinFrenzy", go.transform);
			b.bannerCoinFrenzyImage = Image("bannerCoinFrenzyImage", b.bannerCoinFrenzy.transform).gameObject;
			b.bannerCoinFrenzyText = Text("bannerCoinFrenzyText", b.bannerCoinFrenzy.transform, "");
			// The listeners run in the order written: mark the frenzy started, add one to it, then
			// give one coin, so each tap pays a single coin.
			b.coinFrenzyButton = Button("bannerCoinFrenzyButton", b.bannerCoinFrenzy.transform, () => { b.SetCoinFrenzyStarted(); b.AddCoinFrenzy(); canvas.GiveCoins(1); });
			// This is the same GameObject as coinFrenzyButton's; the blinking controller goes on
			// it.
			b.bannerCoinFrenzyButton = b.coinFrenzyButton.gameObject;
			Add<ButtonBlinkingController>(b.bannerCoinFrenzyButton);
			// This banner and the ones after it stay at the Banners origin and start hidden, so
			// they overlap on screen.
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
			// The free gift banner alone starts shown; at (0, -600) it sits at screen y 300.
			b.bannerFreeGiftCoins = Banner("bannerFreeGiftCoins", go.transform, true);
			b.bannerFreeGiftCoins.transform.localPosition = new Vector3(0, -600, 0);
			Text("bannerFreeGiftCoinsText", b.bannerFreeGiftCoins.transform, "FREE GIFT: 30 COINS");
			Button("bannerFreeGiftCoinsButton", b.bannerFreeGiftCoins.transform, game.FreeGiveCoins);
		}

		static void CreateUnlockingPage(GameManager game, CanvasController canvas, Transform t)
		{
			// The page has no position, so it sits at the canvas origin, and it starts hidden.
			canvas.UnlockingPage = UI("UnlockingPage", t, null, false);
			Transform page = canvas.UnlockingPage.transform;
			UnlockingController u = Add<UnlockingController>(canvas.UnlockingPage);
			Audio(canvas.UnlockingPage);
			canvas.Unlocking = u;
			// The camera is a child of the page, placed 1 unit up and 6 units back.
			game.UnlockingCamera = Add<Camera>(Obj("UnlockingCamera", page, new Vector3(0, 1, -6)));
			// The rotation centre is created inside the setup, as a new stage object under the
			// page at (0, 0, -1), with a speed of 10.
			Add<CFX_Demo_RotateCamera>(game.UnlockingCamera.gameObject, r => { r.rotationCenter = Obj("UnlockingStage", page, new Vector3(0, 0, -1)).transform; r.speed = 10; });
			u.character = Obj("UnlockingCharacter", page);
			u.chest = Obj("Chest", page);
			ChestController chest = Add<ChestController>(u.chest);
			Audio(u.chest);
			// The body is 0.8 tall at the origin, so it spans y -0.4 to 0.4; the lid is 0.2 thick
			// at y 0.5, so it spans 0.4 to 0.6 and rests on the body's top.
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
			// The colours are picked by index: white at 0, blue at 1, purple at 2.
			u.categoryColorList = new List<Color> { Color.white, new Color(0.2f, 0.5f, 1f), new Color(0.7f, 0.2f, 1f) };
			u.raySFX = Clip("Ray");
			u.newCrownDone = Clip("NewCrownDone");
			u.confettiSFX = Clip("Confetti");
			u.appearSFX = Clip("Appear");
			u.newUnlock = Clip("NewUnlock");
			u.duplicateUnlock = Clip("DuplicateUnlock");
			// Built without a listener so two can be added in order: open the chest with true,
			// then hide the button, which leaves no active button for a second press.
			Button chestButton = Button("ChestButton", page, null, new Vector2(540, 800), false);
			chestButton.onClick.AddListener(() => u.OpenTheChest(true));
			chestButton.onClick.AddListener(() => chestButton.gameObject.SetActive(false));
			canvas.ChestButton = chestButton.gameObject;
			canvas.UnlockingPlayButton = Button("UnlockingPlayButton", page, u.PlayWithNewUnlockedObject, new Vector2(340, 300), false).gameObject;
			// The close and continue buttons both call HideUnlockingPage; they differ only in
			// where they sit.
			canvas.UnlockingCloseButton = Button("UnlockingCloseButton", page, game.HideUnlockingPage, new Vector2(740, 300), false).gameObject;
			canvas.UnlockingContinueButton = Button("UnlockingContinueButton", page, game.HideUnlockingPage, new Vector2(540, 300), false).gameObject;
		}

		static void CreateSettingsAndShop(GameManager game, CanvasController canvas, Transform t)
		{
			GameObject settings = UI("SettingPage", t, new Vector2(540, 960), false);
			SettingPageController s = Add<SettingPageController>(settings);
			canvas.SettingPage = s;
			s.soundLabel = Text("soundLabel", settings.transform, "", new Vector2(0, 200)).gameObject;
			// The on button calls SetSoundToOff and the off button calls SetSoundToOn; both sit at
			// the page's centre.
			s.soundOnButton = Button("SoundOnButton", settings.transform, s.SetSoundToOff);
			s.soundOffButton = Button("SoundOffButton", settings.transform, s.SetSoundToOn);
			Button("RestorePurchasesButton", settings.transform, game.RestorePurchases, new Vector2(0, -200));
			// Closing hides the page directly, while the Settings button in TitleButtons shows it
			// again.
			Button("CloseSettingPageButton", settings.transform, () => settings.SetActive(false), new Vector2(0, -400));
			Button("SettingsButton", canvas.TitleButtons.transform, () => settings.SetActive(true), new Vector2(-300, 0));

			GameObject shop = UI("BuyCoinPage", t, new Vector2(540, 960), false);
			BuyCoinPageController c = Add<BuyCoinPageController>(shop);
			canvas.BuyCoinPage = c;
			// Each price text is a child of its buy button; packs 1 to 5 step down 200 pixels
			// apart, from y 400 to -400.
			c.BuyCoin1 = Text("BuyCoin1", Button("BuyCoin1Button", shop.transform, () => c.PurchaseCoins(1), new Vector2(0, 400)).transform, "");
			c.BuyCoin2 = Text("BuyCoin2", Button("BuyCoin2Button", shop.transform, () => c.PurchaseCoins(2), new Vector2(0, 200)).transform, "");
			c.BuyCoin3 = Text("BuyCoin3", Button("BuyCoin3Button", shop.transform, () => c.PurchaseCoins(3), new Vector2(0, 0)).transform, "");
			c.BuyCoin4 = Text("BuyCoin4", Button("BuyCoin4Button", shop.transform, () => c.PurchaseCoins(4), new Vector2(0, -200)).transform, "");
			c.BuyCoin5 = Text("BuyCoin5", Button("BuyCoin5Button", shop.transform, () => c.PurchaseCoins(5), new Vector2(0, -400)).transform, "");
			Button("CloseBuyCoinPageButton", shop.transform, () => shop.SetActive(false), new Vector2(0, -600));
			// Two buttons are named ShopButton, one in TitleButtons and one in GameOverMenu; press
			// picks the first active one in scene order.
			Button("ShopButton", canvas.TitleButtons.transform, () => shop.SetActive(true), new Vector2(0, 0));
			Button("ShopButton", canvas.GameOverMenu.transform, () => shop.SetActive(true), new Vector2(0, -300));
			// The game over menu also has a LeaderboardButton, so this name is shared as well.
			Button("LeaderboardButton", canvas.TitleButtons.transform, game.ShowLeaderboard, new Vector2(300, 0));
		}
		/// <summary>A row of 3D items under a scroll view, with a centre trigger that tells a page what is in the middle.</summary>
		static GameObject ScrollView(string name, Transform parent, Vector3 position, string content, float contentX, out GameObject centre)
		{
			// The world position is set rather than the local one, because the row holds 3D items
			// at a depth.
			GameObject view = UI(name, parent);
			view.transform.position = position;
			((RectTransform)view.transform).sizeDelta = new Vector2(10, 4);
			ScrollRect scroll = Add<ScrollRect>(view);
			// The content is shifted contentX along the row from the view's centre.
			scroll.content = (RectTransform)UI(content, view.transform, new Vector2(contentX, 0)).transform;
			// The centre trigger sits at the view's origin as a 1 by 3 by 3 trigger box; the
			// content comes back as the result and the trigger through out.
			centre = Obj(name + "Centre", view.transform, Vector3.zero);
			Add<BoxCollider>(centre, b => { b.isTrigger = true; b.size = new Vector3(1, 3, 3); });
			return scroll.content.gameObject;
		}

		/// <summary>
		/// Each call builds a separate prefab, so the car row and the character row each get their
		/// own.
		/// </summary>
		static GameObject RandomTile() => Prefab("RandomTile", tile =>
		{
			Box("QuestionMark", tile.transform, new Vector3(0, 0.5f, 0), new Vector3(0.8f, 0.8f, 0.2f));
			// The unit collider is centred at y 0.5, so its bottom rests at the tile's origin.
			Add<BoxCollider>(tile, b => { b.center = new Vector3(0, 0.5f, 0); b.size = Vector3.one; });
			Add<Rigidbody>(tile, r => r.isKinematic = true);
		});

		static void CreatePages(GameManager game, CanvasController canvas, Transform t)
		{
			// the car page: Random sits at x -92.5 of its row, so the row starts 92.5 to the right
			GameObject carPage = UI("CarPage", t, null, false);
			Transform cp = carPage.transform;
			CarPageManager cars = Add<CarPageManager>(carPage);
			// The car page and its generator below share the container component taken from
			// game.sceneContainer.
			cars.sceneContainer = game.sceneContainer.GetComponent<SceneContainer>();
			// The centre trigger is discarded, since this page keeps no reference to it.
			GameObject carRow = ScrollView("CarScrollView", cp, new Vector3(0, 0, 50), "CarRow", 92.5f, out _);
			// No loop is set, so the Unlock clip waits to be played.
			Audio(carRow, Clip("Unlock"));
			ScrollContentGenerator carGenerator = Add<ScrollContentGenerator>(carRow);
			carGenerator.CarPage = cars;
			carGenerator.playerController = game.player;
			carGenerator.CarScrollList = new List<GameObject>();
			carGenerator.randomPrefab = RandomTile();
			carGenerator.sceneContainer = cars.sceneContainer;
			cars.scrollContentGenerator = carGenerator;
			cars.CarName = Text("CarName", cp, "", new Vector2(540, 1500));
			cars.EditionName = Text("EditionName", cp, "", new Vector2(540, 1420));
			cars.CategoryName = Text("CategoryName", cp, "", new Vector2(540, 1340));
			// The play, two share and buy buttons all sit at (540, 500), hidden, so they overlap.
			cars.PlayButton = Button("PlayCarButton", cp, cars.PlayWithSelectedCar, new Vector2(540, 500), false).gameObject;
			cars.FacebookButton = Button("FacebookButton", cp, cars.ShareToFacebook, new Vector2(540, 500), false).gameObject;
			cars.TwitterButton = Button("TwitterButton", cp, cars.ShareToTwitter, new Vector2(540, 500), false).gameObject;
			cars.BuyButton = Button("BuyCarButton", cp, cars.BuyCar, new Vector2(540, 500), false).gameObject;
			cars.PriceLabel = Text("CarPriceLabel", cars.BuyButton.transform, "");
			// The editions pass 0, 1 and 2, with buttons 200 pixels apart.
			cars.BasicEditionButton = Button("BasicEditionButton", cp, () => cars.SetCarEdition(0), new Vector2(340, 700), false).gameObject;
			cars.SilverEditionButton = Button("SilverEditionButton", cp, () => cars.SetCarEdition(1), new Vector2(540, 700), false).gameObject;
			cars.GoldEditionButton = Button("GoldEditionButton", cp, () => cars.SetCarEdition(2), new Vector2(740, 700), false).gameObject;
			Button("CloseCarPageButton", cp, () => carPage.SetActive(false), new Vector2(100, 1820));
			// This is the listener the button was built without in Create.
			canvas.CarButton.GetComponent<Button>().onClick.AddListener(() => carPage.SetActive(true));

			// the character page: Random sits at x -2 of its row
			GameObject characterPage = UI("CharacterPage", t, null, false);
			Transform chp = characterPage.transform;
			CharacterPageManager characters = Add<CharacterPageManager>(characterPage);
			// With contentX 2 the row's content starts 2 from the view's centre.
			GameObject characterRow = ScrollView("CharacterScrollView", chp, new Vector3(0, 0, 60), "CharacterRow", 2f, out _);
			Audio(characterRow, Clip("Unlock"));
			ScrollCharacterGenerator characterGenerator = Add<ScrollCharacterGenerator>(characterRow);
			characterGenerator.CharacterPage = characters;
			characterGenerator.playerController = game.player;
			characterGenerator.CharacterScrollList = new List<GameObject>();
			characterGenerator.randomPrefab = RandomTile();
			characters.scrollCharacterGenerator = characterGenerator;
			characters.CharacterName = Text("CharacterName", chp, "", new Vector2(540, 1500));
			characters.CategoryName = Text("CharacterCategoryName", chp, "", new Vector2(540, 1340));
			characters.PlayButton = Button("PlayCharacterButton", chp, characters.PlayWithSelectedCharacter, new Vector2(540, 500), false).gameObject;
			characters.BuyButton = Button("BuyCharacterButton", chp, characters.BuyCharacter, new Vector2(540, 500), false).gameObject;
			characters.PriceLabel = Text("CharacterPriceLabel", characters.BuyButton.transform, "");
			Button("CloseCharacterPageButton", chp, () => characterPage.SetActive(false), new Vector2(100, 1820));
			Button("CharacterButton", canvas.TitleButtons.transform, () => characterPage.SetActive(true), new Vector2(-300, 150));

			// the older character page: its own root, since it hides the whole canvas while it shows
			GameObject old = UI("OldCharacterPage", null, null, false);
			CharacterPageController oldPage = Add<CharacterPageController>(old);
			oldPage.CharacterPage = old;
			// The old page holds the main canvas root as its HUD canvas.
			oldPage.HUDCanvas = t.gameObject;
			oldPage.MainCoinHUD = Text("MainCoinHUD", old.transform, "", new Vector2(980, 1820));
			oldPage.Coin = Image("Coin", old.transform, new Vector2(900, 1820)).gameObject;
			GameObject view = UI("OldCharacterScrollView", old.transform);
			// The view sits in world space at (0, 50, 70).
			view.transform.position = new Vector3(0, 50, 70);
			((RectTransform)view.transform).sizeDelta = new Vector2(10, 4);
			ScrollRect scroll = Add<ScrollRect>(view);
			GameObject panel = UI("CharacterPanel", view.transform);
			scroll.content = (RectTransform)panel.transform;
			// thirteen steps of 4 can scroll, so the normalized position n/13 puts car n at the trigger
			scroll.content.sizeDelta = new Vector2(10 + 13 * 4, 4);
			// The snap controller is added first so the event entries below can point at its
			// methods.
			ScrollRectSnapCharacter snap = Add<ScrollRectSnapCharacter>(view);
			EventTrigger(view, snap);
			oldPage.CharacterPanel = Add<PanelObjectController>(panel);
			oldPage.CharacterPanel.player = game.player;
			// The trigger starts hidden, at the view's depth of 70 and 3.1 to the right, as a 1 by
			// 3 by 3 trigger box.
			GameObject trigger = Obj("CharacterPageTrigger", old.transform, new Vector3(3.1f, 0, 70), false);
			Add<BoxCollider>(trigger, b => { b.isTrigger = true; b.size = new Vector3(1, 3, 3); });
			Audio(trigger, Clip("Select"));
			CharacterPageCanvasController canvasTrigger = Add<CharacterPageCanvasController>(trigger);
			oldPage.Collider = canvasTrigger;
			canvasTrigger.CharacterName = Text("OldCharacterName", old.transform, "", new Vector2(540, 1500));
			canvasTrigger.PlayButton = Button("PlayWithCharacterButton", old.transform, oldPage.PlayWithCharacter, new Vector2(540, 500)).gameObject;
			canvasTrigger.BuyButton = Button("PurchaseCharacterButton", old.transform, oldPage.PurchaseCharacter, new Vector2(340, 350)).gameObject;
			canvasTrigger.BuyUsingCoinButton = Button("PurchaseCharacterUsingCoinButton", old.transform, oldPage.PurchaseCharacterUsingCoin, new Vector2(740, 350));
			canvasTrigger.CharacterPriceText = Text("CharacterPriceText", old.transform, "", new Vector2(540, 250));
			oldPage.BuyButton = canvasTrigger.CharacterPriceText;
			Button("BackButton", old.transform, oldPage.setActiveOff, new Vector2(100, 1820));
			Button("OldCharacterPageButton", canvas.TitleButtons.transform, oldPage.setActiveOn, new Vector2(300, 150));
		}

		/// <summary>The scroll view's pointer events, wired as the inspector would to the snapping row.</summary>
		static void EventTrigger(GameObject view, ScrollRectSnapCharacter snap)
		{
			// Each entry calls one snap method with no arguments; Drag in Program fires these
			// three in order: down, each move, then up.
			var trigger = Add<UnityEngine.EventSystems.EventTrigger>(view);
			void Wire(UnityEngine.EventSystems.EventTriggerType type, System.Action call)
			{
				var entry = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = type };
				entry.callback.AddListener(() => call());
				trigger.triggers.Add(entry);
			}
			Wire(UnityEngine.EventSystems.EventTriggerType.PointerDown, snap.OnTouchedScreen);
			Wire(UnityEngine.EventSystems.EventTriggerType.Drag, snap.OnDrag);
			Wire(UnityEngine.EventSystems.EventTriggerType.PointerUp, snap.Lifted);
		}
	}
}
