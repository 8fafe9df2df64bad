/*
 * Covers menu and title paths around a run: endless mode's separate save keys, a splash shown
 * once, music fading at a run's end, the opening scene, wall setup, effect cleanup and the escape
 * key. Tests inspect live scene objects through Engine.LiveObjects and static singletons such as
 * FlowSingleton and MusicManager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuTests
	{
		[Fact]
		public void EndlessChoiceKeepsTheRunUnderTheEndlessKeys()
		{
			var s = new Session();
			// A new Session has already logged a rewarded video being shown before any button
			// press.
			Assert.True(s.Logged("Advertisement.Show rewardedVideo"));
			PlayerPrefs.SetInt("FinishTutorial", 1);
			PlayerPrefs.SetInt("DistanceTravelled", 0);
			s.ToTitle("EndlessButton");
			Assert.True(s.Logged("endless selected"));
			s.Run("tap", "wait 3");
			s.CrossWall();
			Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevelEndless"));
			Assert.Equal(2, PlayerPrefs.GetInt("LevelAchievedEndless"));
			// Endless mode writes only the Endless-suffixed level keys; the plain CurrentLevel key
			// is never created.
			Assert.False(PlayerPrefs.HasKey("CurrentLevel"));
			s.Game.GoToMainMenu();
			s.Wait(0.1f);
			Assert.Contains("button EndlessButton", s.Show());
			// Going back to the menu must leave exactly one live MusicManager.
			Assert.Single(Engine.LiveObjects, g => g.GetComponent<MusicManager>() != null);
		}

		[Fact]
		public void SplashShowsOnlyOnceASession()
		{
			Session s = Session.PastTutorial();
			Assert.True(FlowSingleton.flowInstance.hasShownSplashScreen);
			s.Game.Restart();
			s.Wait(0.5f);
			Assert.Contains("TAP TO PLAY", s.Show());
			// With hasShownSplashScreen set, Restart shows the title while the SplashScreen object
			// stays inactive.
			Assert.False(Engine.LiveObjects.Single(g => g.name == "SplashScreen").activeSelf);
		}

		[Fact]
		public void MusicFadesOutWhenARunEndsAndComesBack()
		{
			Session s = Session.AtSecondWall();
			AudioSource music = MusicManager.Instance.DefaultMusicAudioSource;
			Assert.True(music.isPlaying);
			s.Miss();
			s.Press("NoThanksButton");
			s.Wait(3);
			Assert.False(music.isPlaying);
			// Three seconds after declining, the music has faded to volume 0 and stopped; ten
			// seconds later it plays again at volume 1.
			Assert.Equal(0, music.volume);
			s.Wait(10);
			Assert.True(music.isPlaying);
			Assert.Equal(1, music.volume);
		}

		[Fact]
		public void OpeningSceneDrivesOffTheWallAndRestarts()
		{
			Session s = Session.PastTutorial();
			s.Press("PlayButtonOpeningScene");
			Assert.Equal(GameState.openingSceneState, s.Game.CurrentGameState);
			Assert.Contains("button FastForwardButtonOpeningScene", s.Show());
			// Fifteen seconds covers the whole opening scene, which counts one played game and
			// ends with its play button gone.
			s.Wait(15);
			Assert.Equal(1, FlowSingleton.flowInstance.NumberOfGamePlayed);
			Assert.DoesNotContain("PlayButtonOpeningScene", s.Show());
		}

		[Fact]
		public void HandPlacedWallsGetTheirBridgeCountsAndFirstIndexes()
		{
			Session s = Session.PastTutorial();
			var walls = Engine.LiveObjects.Single(g => g.name == "ThemeManager").GetComponent<ThemeManager>().Wall;
			Assert.Equal(new[] { 7, 7 }, walls.Take(2).Select(w => w.NumberOfBridges));
			// The first two walls hold 7 bridges each, so starting indexes run 0, 7, 14: each wall
			// begins where the previous one's bridges end.
			Assert.Equal(new[] { 0, 7, 14 }, walls.Select(w => w.StartingBridgeIndex));
		}

		[Fact]
		public void SpentEffectIsDestroyedAndTheKunaiTurns()
		{
			var s = new Session();
			PlayerPrefs.SetInt("SelectedCharacter", (int)CharacterClass.CharacterType.ninjaCharacter);
			s.ToTitleSkippingTutorial();
			// With the ninja selected, the one-shot StartBurst and Spark effects are already
			// destroyed by the time the title shows.
			Assert.DoesNotContain(Engine.LiveObjects, g => g.name == "StartBurst" || g.name == "Spark");
			Transform character = s.Game.player.GetCharacter().transform;
			Transform kunai = Enumerable.Range(0, character.childCount).Select(character.GetChild).Single(c => c.name == "Kunai");
			float before = kunai.localEulerAngles.z;
			s.Wait(0.1f);
			// The kunai's z rotation changes within 0.1 seconds, so it keeps turning.
			Assert.NotEqual(before, kunai.localEulerAngles.z);
		}

		[Fact]
		public void EscapeQuits()
		{
			Session s = Session.PastTutorial();
			s.Run("key escape");
			Assert.True(Engine.QuitRequested);
		}
	}
}
