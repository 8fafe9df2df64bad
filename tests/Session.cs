// A fresh game for each test: its own data folder, the player's scene builders and command loop,
// and the log lines it printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Session
	{
		public readonly List<string> Log = new List<string>();
		public readonly string DataPath;

		public Session(string dataPath = null)
		{
			DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
			Engine.Log = Log.Add;
			UnityEngine.Random.InitState(7);
			UM_InAppPurchaseManager.Client = new UM_InAppPurchaseClient();
			UM_InAppPurchaseManager.InAppProducts.Clear();
			Scenes.Register();
			Engine.Start("MainMenu");
			Engine.Frame();
		}

		public void Run(params string[] commands)
		{
			foreach (string c in commands) Assert.True(Commands.Run(c), c);
		}

		public void Press(string name) => Assert.True(Commands.Press(name), "press " + name);
		public string Show() => Commands.Show();
		public bool Logged(string line) => Log.Any(l => l.Contains(line));

		/// <summary>From the main menu to the title screen of the Theme scene, in level mode.</summary>
		public Session ToTitle(string mode = "LevelButton")
		{
			Press(mode);
			Press("OriginalButton");
			Run("wait 3");
			return this;
		}

		/// <summary>A player past the tutorial with the given coins, at the title screen.</summary>
		public static Session PastTutorial(int coins = 0)
		{
			var s = new Session();
			PlayerPrefs.SetInt("CoinsCollected", coins);
			return s.ToTitleSkippingTutorial();
		}

		public Session ToTitleSkippingTutorial()
		{
			PlayerPrefs.SetInt("FinishTutorial", 1);
			PlayerPrefs.SetInt("DistanceTravelled", 0);
			return ToTitle();
		}

		/// <summary>Past the tutorial, the first wall crossed: the second wall's first bridge slides.</summary>
		public static Session AtSecondWall(int coins = 0)
		{
			Session s = PastTutorial(coins);
			s.Run("tap", "wait 3");
			s.CrossWall();
			s.Wait(3);
			return s;
		}

		/// <summary>Drops the sliding bridge off the bar and waits for the offer.</summary>
		public void Miss()
		{
			DropBridge(1.2f);
			Wait(4);
		}

		public int Coins => Game.GetCoinCollected();

		/// <summary>From the title: one wall crossed, a miss on the second, the offer declined, on to the banners.</summary>
		public Session Declined()
		{
			Run("tap", "wait 3");
			CrossWall();
			Wait(3);
			Miss();
			Press("NoThanksButton");
			if (Show().Contains("skipButton")) Press("skipButton");
			Wait(4);
			return this;
		}

		public GameManager Game => GameManager.Instance;

		public T Field<T>(object o, string name) =>
			(T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

		public void Wait(float seconds) => Commands.Wait(seconds);

		/// <summary>Waits for the sliding bridge to cross the bar's middle (or to be off it by offset) and taps.</summary>
		public void DropBridge(float offset = 0f, float timeout = 10f)
		{
			for (int i = 0; i < timeout * 60; i++)
			{
				var slide = Commands.SlidingBridge();
				if (slide != null && Math.Abs(slide.Value.offset - offset) < 0.06f) { Run("tap"); return; }
				Engine.Frame();
			}
			Assert.Fail("no bridge to drop");
		}

		/// <summary>Drops every bridge of the wall on the middle of the bar and waits for the car to reach the next wall.</summary>
		public void CrossWall()
		{
			int level = Game.GetCurrentLevel();
			WallController wall = Field<WallController>(Game, "CurrentWall");
			int bridges = wall.NumberOfBridges;
			for (int i = 0; i < bridges; i++) DropBridge();
			for (int i = 0; i < 60 * 10 && Game.GetCurrentLevel() == level; i++) Engine.Frame();
			Assert.NotEqual(level, Game.GetCurrentLevel());
		}
	}
}
