// The Theme scene, as the Unity editor would have saved it: the GameManager with its prefabs, the
// player with its cars and characters, the cameras, the ground and the canvas with its pages.
// Placeholder boxes are sized so that the road works: a wall's top and a bridge's top lie 1.553
// above the wall's centre, a bridge lands on the bar's top at 1.353, and only what falls reaches
// the Ground below.
using System;
using System.Collections.Generic;
using TextFx;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
	/// <summary>
	/// Builds the Theme scene in code, in a fixed order. The player and prefabs must come before
	/// CreateWorld, because the hand-placed road instantiates game.WallTargetPrefab.
	/// </summary>
	public static class ThemeScene
	{
		/// <summary>
		/// The height of a wall's centre once it stands in place. The starting bridges, tutorial
		/// cards, start burst and main camera are all placed relative to it.
		/// </summary>
		public const float WallCentreY = 11.8f;
		/// <summary>
		/// Offset of a wall's top above its centre. The wall collider is centred at WallTop - 3 =
		/// -1.447 with height 6, so it spans -4.447 to 1.553, and its top is exactly WallTop
		/// (13.353 in the world).
		/// </summary>
		const float WallTop = 1.553f;

		public static void Create()
		{
			GameObject gm = Obj("GameManager");
			GameManager game = Add<GameManager>(gm);
			Add<UnlockingListManager>(gm);
			Audio(gm);

			SceneContainer container = Add<SceneContainer>(Obj("SceneContainer"));
			Add<MaterialContainer>(container.gameObject);
			// CarPageManager.SetCarEdition indexes this list by a CarLevel value, so the order
			// basic, silver, gold must follow that enum.
			container.CarMaterialList = new List<Material> { new Material("CarBasic"), new Material("CarSilver"), new Material("CarGold") };
			container.ThemeTextureList = new List<Texture>();
			// One texture per character type, named Theme0, Theme1 and so on. The count follows
			// the enum, so adding a character type adds a texture.
			for (int i = 0; i < Enum.GetValues(typeof(CharacterClass.CharacterType)).Length; i++) container.ThemeTextureList.Add(new Texture2D(2, 2) { name = "Theme" + i });
			game.sceneContainer = container.gameObject;

			// The player is built first, so that the world and canvas steps find game.player
			// already set.
			game.player = CreatePlayer();
			CreatePrefabs(game);
			CreateWorld(game);
			CreateCameras(game);
			CanvasScene.Create(game);
		}

		static PlayerController CreatePlayer()
		{
			GameObject go = Obj("Player");
			PlayerController player = Add<PlayerController>(go);
			player.blackAndWhite = new Material("BlackAndWhite");
			player.carGameMaterial = new Material("CarGame");
			player.CarList = new List<GameObject>();
			player.CharacterList = new List<GameObject>();
			player.CarParticleList = new List<GameObject>();
			player.CharacterColorUIList = new List<Sprite>();
			player.CarBasicUIList = new List<Sprite>();
			player.CarSilverUIList = new List<Sprite>();
			player.CarGoldUIList = new List<Sprite>();
			player.categoryColorList = new List<Color> { Color.white, new Color(0.2f, 0.5f, 1f), new Color(0.7f, 0.2f, 1f) };
			// Each car type adds one prefab and three sprites, so CarList and the three car sprite
			// lists stay index-aligned with CarType. The character loop below does the same for
			// CharacterList and CharacterColorUIList.
			foreach (CarClass.CarType type in Enum.GetValues(typeof(CarClass.CarType)))
			{
				player.CarList.Add(CarPrefab(type.ToString()));
				player.CarBasicUIList.Add(new Sprite { name = type + "Basic" });
				player.CarSilverUIList.Add(new Sprite { name = type + "Silver" });
				player.CarGoldUIList.Add(new Sprite { name = type + "Gold" });
			}
			foreach (CharacterClass.CharacterType type in Enum.GetValues(typeof(CharacterClass.CharacterType)))
			{
				player.CharacterList.Add(CharacterPrefab(type));
				player.CharacterColorUIList.Add(new Sprite { name = type.ToString() });
			}
			return player;
		}

		/// <summary>A car: its pivot on the road, a body and four wheels (CarMovement gives them colliders). It has a
		/// RectTransform, as the older character page lays cars out in its UI row.</summary>
		static GameObject CarPrefab(string name) => Prefab(name, car =>
		{
			// The wheels sit at x ±0.5 and z ±0.7, centred 0.3 high with height 0.6, so their
			// bottoms touch the pivot plane. The body spans heights 0.3 to 0.9 above them.
			CarMovement move = Add<CarMovement>(car);
			Audio(car, Clip("Horn"));
			move.Body = Box("Body", car.transform, new Vector3(0, 0.6f, 0), new Vector3(1, 0.6f, 2));
			move.Wheel1 = Box("Wheel1", car.transform, new Vector3(-0.5f, 0.3f, 0.7f), new Vector3(0.3f, 0.6f, 0.6f));
			move.Wheel2 = Box("Wheel2", car.transform, new Vector3(0.5f, 0.3f, 0.7f), new Vector3(0.3f, 0.6f, 0.6f));
			move.Wheel3 = Box("Wheel3", car.transform, new Vector3(-0.5f, 0.3f, -0.7f), new Vector3(0.3f, 0.6f, 0.6f));
			move.Wheel4 = Box("Wheel4", car.transform, new Vector3(0.5f, 0.3f, -0.7f), new Vector3(0.3f, 0.6f, 0.6f));
		}, true);

		/// <summary>
		/// The unlocking page passes a crown level minus one as an index into crownList, so the
		/// crowns array must stay in ascending crown order. expressionList follows the expressions
		/// array in the same way.
		/// </summary>
		static readonly string[] expressions = { "Happy", "Panic", "Idle", "Afraid", "Crying", "Shocked", "Angry", "Sad" };
		static readonly string[] crowns = { "CrownWood", "CrownBronze", "CrownSilver", "CrownGold" };

		/// <summary>A character: every part a direct child box, the crowns and faces hidden until shown.</summary>
		static GameObject CharacterPrefab(CharacterClass.CharacterType type) => Prefab(type.ToString(), ch =>
		{
			CharacterMovement move = Add<CharacterMovement>(ch);
			Audio(ch);
			Transform t = ch.transform;
			Box("Body", t, new Vector3(0, 0.25f, 0), new Vector3(0.4f, 0.5f, 0.3f));
			move.head = Box("Head", t, new Vector3(0, 0.65f, 0), new Vector3(0.35f, 0.35f, 0.35f));
			move.arm_Left = Box("arm_Left", t, new Vector3(-0.25f, 0.35f, 0), new Vector3(0.1f, 0.3f, 0.1f));
			move.arm_Right = Box("arm_Right", t, new Vector3(0.25f, 0.35f, 0), new Vector3(0.1f, 0.3f, 0.1f));
			move.foot_Left = Box("foot_Left", t, new Vector3(-0.1f, 0.05f, 0), new Vector3(0.1f, 0.1f, 0.2f));
			move.foot_Right = Box("foot_Right", t, new Vector3(0.1f, 0.05f, 0), new Vector3(0.1f, 0.1f, 0.2f));
			// Only the ninja gets a kunai, which KunaiRotation spins at a zSpeed of 720.
			if (type == CharacterClass.CharacterType.ninjaCharacter)
				Add<KunaiRotation>(Box("Kunai", t, new Vector3(0.3f, 0.35f, 0.1f), new Vector3(0.05f, 0.3f, 0.05f)), k => k.zSpeed = 720);
			// The dice man's hat sits at 0.9, the same spot as the crowns built below.
			if (type == CharacterClass.CharacterType.diceManCharacter) move.diceManHat = Box("diceManHat", t, new Vector3(0, 0.9f, 0), new Vector3(0.3f, 0.15f, 0.3f));
			move.crownList = new List<GameObject>();
			// Crowns share one position above the head, and faces share the head's position and
			// size, so showing one item covers the part beneath it.
			foreach (string c in crowns) move.crownList.Add(Box(c, t, new Vector3(0, 0.9f, 0), new Vector3(0.3f, 0.15f, 0.3f), false, false));
			move.expressionList = new List<GameObject>();
			foreach (string e in expressions) move.expressionList.Add(Box("expression" + e, t, new Vector3(0, 0.65f, 0), new Vector3(0.35f, 0.35f, 0.35f), false, false));
			// Each reaction gets two clips.
			move.happySFX = Clips("Happy", 2);
			move.sadSFX = Clips("Sad", 2);
			move.panicSFX = Clips("Panic", 2);
			move.superPanicSFX = Clips("SuperPanic", 2);
			move.fallingSFX = Clips("Falling", 2);
		});

		static void CreatePrefabs(GameManager game)
		{
			game.WallFirstPrefab = WallPrefab("WallFirst");
			game.WallTargetPrefab = WallPrefab("WallTarget");
			game.WallVPrefab = WallPrefab("WallV");

			// The coin is built before the bar, because the bar's controller copies
			// game.CoinPrefab while it is built.
			game.CoinPrefab = Prefab("Coin", coin =>
			{
				CoinController c = Add<CoinController>(coin);
				Audio(coin);
				c.soundAppear = Clip("CoinAppear");
				c.soundTake = Clip("CoinTake");
				Add<MeshFilter>(coin).sharedMesh = Mesh.Box();
				Add<MeshRenderer>(coin).sharedMaterial = BlankMaterial;
				// A trigger collider reports overlaps without pushing anything.
				Add<SphereCollider>(coin, s => s.isTrigger = true);
			});

			game.BarPrefab = Prefab("Bar", bar =>
			{
				BarController c = Add<BarController>(bar);
				c.CoinPrefab = game.CoinPrefab;
				// The inner bar hangs below its parent's pivot and runs along -z, so scaling the
				// parent's z to the bridge count makes it reach the next wall and its top stays put.
				c.Bar = Box("Bar", bar.transform, new Vector3(0, -0.05f, -0.5f), new Vector3(1, 0.1f, 1), true);
				Add<MyBarController>(c.Bar);
				// Kinematic: the bar is not moved by physics.
				Add<Rigidbody>(c.Bar, r => r.isKinematic = true);
			});

			game.BridgePrefab = Prefab("Bridge", bridge =>
			{
				BridgeController c = Add<BridgeController>(bridge);
				Add<MeshFilter>(bridge).sharedMesh = Mesh.Box();
				Add<MeshRenderer>(bridge).sharedMaterial = BlankMaterial;
				// The bridge collider is 3 by 0.2 by 1. Resting on the bar's top at 1.353 above
				// the wall centre, its centre is at 1.453 and its top at 1.553, level with the
				// wall top.
				Add<BoxCollider>(bridge, b => b.size = new Vector3(3, 0.2f, 1));
				Add<Rigidbody>(bridge, r => r.isKinematic = true);
				// BridgeController.CheckIfBridgeFallOutsideBar shows this sign, 1 above the
				// bridge, when the bridge misses the bar.
				c.WarningSign = Box("WarningSign", bridge.transform, new Vector3(0, 1, 0), new Vector3(0.5f, 0.5f, 0.1f), false, false);
				c.HitParticle = Particles("HitParticle", bridge.transform);
				c.SplashParticle = Particles("SplashParticle", bridge.transform);
			});

			// The three groups are built alike and differ only in name.
			game.StartingBridgesNormalPrefab = StartingBridges("StartingBridgesNormal");
			game.StartingBridgesSilverPrefab = StartingBridges("StartingBridgesSilver");
			game.StartingBridgesGoldPrefab = StartingBridges("StartingBridgesGold");

			// Each tutorial step's card stands one unit further along -z at height WallCentreY + 4
			// = 15.8: step 1 at z -4, step 2 at -5, step 3 at -6.
			game.FirstTutorialPrefab = Prefab("FirstTutorial", t => Card(t, 1));
			game.SecondTutorialPrefab = Prefab("SecondTutorial", t => Card(t, 2));
			game.ThirdTutorialPrefab = Prefab("ThirdTutorial", t => Card(t, 3));
			// A backup card is the same card plus a TutorialTextController whose backupText starts
			// empty.
			game.FirstTutorialTextBackup = Prefab("FirstTutorialTextBackup", t => BackupCard(t, 1));
			game.SecondTutorialTextBackup = Prefab("SecondTutorialTextBackup", t => BackupCard(t, 2));
			game.ThirdTutorialTextBackup = Prefab("ThirdTutorialTextBackup", t => BackupCard(t, 3));
		}

		/// <summary>A wall: 5 by 5 on the road, its top at 1.553 above its centre, rising 7.81 into place.</summary>
		static GameObject WallPrefab(string name) => Prefab(name, wall =>
		{
			// The prefab starts at 11.8 - 7.81 = 3.99, which is 7.81 below WallCentreY.
			wall.transform.position = new Vector3(0, WallCentreY - 7.81f, 0);
			WallController w = Add<WallController>(wall);
			Add<BoxCollider>(wall, b => { b.center = new Vector3(0, WallTop - 3, 0); b.size = new Vector3(5, 6, 5); });
			Add<MeshRenderer>(wall).sharedMaterial = BlankMaterial;
			// The fence rests on the wall top, since its centre is 0.25 up and it is 0.5 tall. At
			// z 2.4 with 0.1 thickness it spans 2.35 to 2.45, just inside the wall's far edge at
			// 2.5.
			w.Fence = Box("Fence", wall.transform, new Vector3(0, WallTop + 0.25f, 2.4f), new Vector3(5, 0.5f, 0.1f));
			w.DistanceObject = UI("DistanceObject", wall.transform, null, false);
			// The distance label floats 1 above the top and 2 to the side.
			w.DistanceObject.transform.localPosition = new Vector3(2, WallTop + 1, 0);
			w.DistanceText = Tmp("DistanceText", w.DistanceObject.transform, "0m");
			w.CheckPoint = Box("CheckPoint", wall.transform, new Vector3(0, WallTop + 1.5f, 0), new Vector3(5, 0.2f, 0.2f), false, false);
			// The lamp and tree are 1.5 tall and centred 0.75 above the top, so each stands on it.
			// They sit at x ±2.2 near the edges of the 5-wide wall.
			w.StreetDecorationList = new List<GameObject>
			{
				Box("StreetLamp", wall.transform, new Vector3(-2.2f, WallTop + 0.75f, 0), new Vector3(0.1f, 1.5f, 0.1f)),
				Box("StreetTree", wall.transform, new Vector3(2.2f, WallTop + 0.75f, 0), new Vector3(0.5f, 1.5f, 0.5f))
			};
		});

		static GameObject StartingBridges(string name) => Prefab(name, group =>
		{
			// The bridges lie at z 6, 7 and 8, each 1 deep, so they touch end to end. Their
			// centres at 11.8 + 1.453 put their 0.2-thick tops at 13.353, level with the wall top.
			for (int i = 0; i < 3; i++) Box("Bridge" + i, group.transform, new Vector3(0, WallCentreY + 1.453f, 6 + i), new Vector3(3, 0.2f, 1));
		});

		static void Card(GameObject card, int step)
		{
			card.transform.position = new Vector3(0, WallCentreY + 4, -3 - step);
			Box("Card", card.transform, Vector3.zero, new Vector3(3, 1.5f, 0.1f));
		}

		static void BackupCard(GameObject card, int step)
		{
			Card(card, step);
			Add<TutorialTextController>(card).backupText = Text("BackupText", card.transform, "");
		}

		static void CreateWorld(GameManager game)
		{
			// The ground's trigger box spans heights 6.5 to 7.5, far below the road top at 13.353.
			game.Ground = Obj("Ground", null, new Vector3(0, 7, 0));
			Add<GroundController>(game.Ground);
			Add<BoxCollider>(game.Ground, b => { b.isTrigger = true; b.size = new Vector3(200, 1, 200); });

			// The plane is 2000 square with its top at height 0.
			GameObject plane = Box("Plane", null, new Vector3(0, -0.5f, 0), new Vector3(2000, 1, 2000), true);
			Add<PlaneController>(plane);
			Add<CubeController>(plane);
			CreateHandPlacedRoad(game);
			CreateStartBurst();

			game.handTutorial = Obj("handTutorial", null, null, false);
			TutorialHandController hand = Add<TutorialHandController>(game.handTutorial);
			hand.tutorialFinger = Box("tutorialFinger", game.handTutorial.transform, Vector3.zero, new Vector3(0.2f, 0.5f, 0.2f));
			hand.tutorialFingerTap = Box("tutorialFingerTap", game.handTutorial.transform, Vector3.zero, new Vector3(0.2f, 0.4f, 0.2f), false, false);

			game.ConfettiParticle = Particles("ConfettiParticle", null, false);
			game.ConfettiParticle.duration = 2;
			// OnlyDeactivate keeps the confetti object once its 2-second run is spent, rather than
			// destroying it.
			Add<CFX_AutoDestructShuriken>(game.ConfettiParticle.gameObject).OnlyDeactivate = true;

			// Twenty-three perfect clips.
			game.perfectSFXList = Clips("Perfect", 23);
			game.dropCarSFX = Clip("DropCar");
			game.dropCharacterSFX = Clip("DropCharacter");
			game.confettiPerfectSFX = Clip("ConfettiPerfect");
			game.failSFX = Clip("Fail");
			game.gameOverSFX = Clip("GameOver");
			game.nudgeScoreSFX = Clip("NudgeScore");
			game.screenshotSFX = Clip("Screenshot");
			game.fallCarSFX = Clip("FallCar");
			game.palletteTextureList = new List<Texture> { new Texture2D(2, 2) };
		}

		/// <summary>A hand-placed stretch of road beside the play area: ThemeManager counts its bridges, and a
		/// target below it ends a run like the ground does.</summary>
		static void CreateHandPlacedRoad(GameManager game)
		{
			GameObject road = Obj("ThemeManager", null, new Vector3(100, 0, 0));
			ThemeManager theme = Add<ThemeManager>(road);
			theme.Wall = new List<WallController>();
			for (int i = 0; i < 3; i++)
			{
				// The walls stand at z 0, -10 and -20. SetParent with true keeps those world
				// positions under the road.
				GameObject wall = UnityEngine.Object.Instantiate(game.WallTargetPrefab, new Vector3(100, WallCentreY, -10 * i), Quaternion.identity);
				wall.name = "HandPlacedWall" + i;
				wall.transform.SetParent(road.transform, true);
				theme.Wall.Add(wall.GetComponent<WallController>());
			}
			GameObject target = Obj("Target", road.transform, new Vector3(100, 7, -10));
			Add<TargetController>(target);
			// The 40-long trigger covers a stretch as long as the three walls, which lie 10 apart.
			Add<BoxCollider>(target, b => { b.isTrigger = true; b.size = new Vector3(10, 1, 40); });
		}

		/// <summary>A one-shot effect at the start: its sparks fly off and go when spent, then the empty group goes.</summary>
		static void CreateStartBurst()
		{
			GameObject burst = Obj("StartBurst", null, new Vector3(0, WallCentreY + 3, 3));
			Add<CFX_AutodestructWhenNoChildren>(burst);
			Add<CFX_InspectorHelp>(burst, h => { h.Title = "StartBurst"; h.HelpText = "Sparks that fly off and go when spent."; });
			foreach (string name in new[] { "Spark", "Streak" })
			{
				GameObject part = Obj(name, burst.transform, Vector3.zero);
				// Each part runs for 1 second, with particles living 0.5 seconds.
				Add<ParticleSystem>(part, p => { p.duration = 1; p.startLifetime = 0.5f; });
				Add<CFX_AutoDestructShuriken>(part);
				// The spark moves in a random direction and the streak in a fixed one, both at
				// speed 3.
				if (name == "Spark") Add<CFX_Demo_RandomDirectionTranslate>(part, m => m.speed = 3);
				else Add<CFX_Demo_Translate>(part, m => m.speed = 3);
			}
		}

		static void CreateCameras(GameManager game)
		{
			// The camera sits at (-10, 21.973, -7). Its look direction (10, -8.62, 10) aims it at
			// (0, 13.353, 3), a point at wall-top height 3 ahead of the first wall.
			GameObject main = Obj("MainCamera", null, new Vector3(-10, WallCentreY + WallTop + 8.62f, -7));
			// The tag lets Camera.main find this camera.
			main.tag = "MainCamera";
			// The rotation is set before CameraController is added, because its Awake records the
			// rotation it finds as the one to return to.
			main.transform.rotation = Quaternion.LookRotation(new Vector3(10, -8.62f, 10));
			game.MainCamera = Add<Camera>(main);
			Add<CameraController>(main);

			game.secondCamera = Obj("secondCamera", null, null, false);
			Add<Camera>(game.secondCamera, c => c.orthographic = false);

			// The screenshot camera is a child of the main camera at zero offset, so it shares its
			// view. Being disabled, it does not render each frame.
			game.ScreenshotCamera = Add<Camera>(Obj("ScreenshotCamera", main.transform, Vector3.zero));
			game.ScreenshotCamera.enabled = false;
		}
	}
}
