/*
 * Plays runs frame by frame to check the tutorial, scoring, bridge placement, character
 * expressions, failing a wall, road turns and moving bars. FinishTutorial, used by several tests
 * here, starts a first launch and crosses the tutorial's three walls. Private fields such as
 * Score, ScoreMultiplier, CurrentWall and isBarMoving are read by reflection through
 * Session.Field.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PlayTests
	{
		/// <summary>A first launch: the tutorial's three walls, then its checkpoint ends it.</summary>
		public static Session FinishTutorial(Session s = null)
		{
			// With no session given, a new first-launch session at the title is used, so the tap
			// begins the tutorial.
			s = s ?? new Session().ToTitle();
			s.Run("tap", "wait 3");
			for (int wall = 0; wall < 3; wall++) s.CrossWall();
			return s;
		}

		[Fact]
		public void TutorialRunsItsThreeCardsToTheFirstCheckpoint()
		{
			var s = new Session().ToTitle();
			Assert.Equal(0, PlayerPrefs.GetInt("FinishTutorial"));
			s.Run("tap", "wait 3");
			Assert.Equal(GameState.tutorialState, s.Game.CurrentGameState);
			Assert.True(s.Field<GameObject>(s.Game, "firstTutorial").activeSelf);
			s.CrossWall();
			s.CrossWall();
			// The first card, active at the start, has been destroyed after two walls, so the
			// field compares equal to null.
			Assert.True(s.Field<GameObject>(s.Game, "firstTutorial") == null);
			s.CrossWall();
			Assert.Equal(1, PlayerPrefs.GetInt("FinishTutorial"));
			Assert.Equal(GameState.playState, s.Game.CurrentGameState);
			// The tutorial walls save no coins.
			Assert.Equal(0, PlayerPrefs.GetInt("CoinsCollected"));
			s.Wait(1);
			string screen = s.Show();
			Assert.Contains("x1", screen);
			Assert.Contains("CHECKPOINT", screen);
		}

		[Fact]
		public void PerfectWallScoresRaisesTheMultiplierAndSavesItsCoins()
		{
			Session s = FinishTutorial();
			s.Wait(3);
			// A perfect wall scores one point per bridge and saves the same number of coins, so
			// both must equal this count.
			int bridges = s.Field<WallController>(s.Game, "CurrentWall").NumberOfBridges;
			s.CrossWall();
			s.Wait(2);
			Assert.Equal(bridges, (int)s.Field<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt>(s.Game, "Score"));
			// A perfect wall lifts the multiplier from x1 to x2.
			Assert.Equal(2, (int)s.Field<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt>(s.Game, "ScoreMultiplier"));
			Assert.Equal(bridges, PlayerPrefs.GetInt("CoinsCollected"));
			Assert.Equal(2, PlayerPrefs.GetInt("LevelAchieved"));
			Assert.Contains("x2", s.Show());
		}

		[Fact]
		public void ShowTellsWhereTheSlidingBridgeIsSoATapLandsItOnTheBar()
		{
			Session s = Session.PastTutorial();
			Assert.DoesNotContain("from the bar's middle", s.Show());
			s.Run("tap", "wait 3");
			// Polls up to 200 times, 0.05 seconds apart, until Show puts the bridge within 0.2 of
			// the bar's middle; the invariant culture keeps the decimal point parsing the same
			// everywhere.
			for (int i = 0; i < 200; i++)
			{
				var line = System.Text.RegularExpressions.Regex.Match(s.Show(), @"bridge (-?[0-9.]+) from the bar's middle \(the bar reaches [0-9.]+ each side\)");
				Assert.True(line.Success, "no bridge line");
				if (System.Math.Abs(float.Parse(line.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)) < 0.2f) break;
				s.Run("wait 0.05");
			}
			s.Run("tap");
			Assert.DoesNotContain("from the bar's middle", s.Show());
			s.Wait(1);
			// The single landed bridge scores 1 and no FailToPlaceBridge is logged.
			Assert.Equal(1, (int)s.Field<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt>(s.Game, "Score"));
			Assert.False(s.Logged("FailToPlaceBridge"));
		}

		[Fact]
		public void AHiddenFaceStopsBobbingAndAResetStopsAHeadTurnUnderWay()
		{
			Session s = Session.PastTutorial();
			CharacterMovement character = s.Field<CharacterMovement>(s.Game.player, "characterMovement");
			GameObject happy = character.expressionList[(int)CharacterMovement.CharacterExpression.expressionHappy];
			s.Game.player.ShowHappy();
			s.Wait(0.5f);
			s.Game.player.ShowCharacterCrying();
			s.Wait(1);
			// Switching to crying must stop the tween on the happy face.
			Assert.False(DG.Tweening.DOTween.IsTweening(happy.transform));
			s.Game.player.SetPlayerToLookAndPanTo(happy);
			s.Wait(0.1f);
			s.Game.player.ResetPlayerToLookAt();
			s.Wait(0.5f);
			// ResetPlayerToLookAt stops the head turn begun 0.1 seconds earlier, clearing
			// shouldLookAt.
			Assert.False(s.Field<bool>(character, "shouldLookAt"));
		}

		[Fact]
		public void BridgeOffTheBarFallsToTheGroundAndEndsTheRun()
		{
			Session s = FinishTutorial();
			s.Wait(3);
			// An offset of 1.2 from the bar's middle puts the bridge off the bar.
			s.DropBridge(1.2f);
			s.Wait(3);
			Assert.True(s.Logged("Game Over"));
			Assert.Equal(GameState.offerContinueState, s.Game.CurrentGameState);
		}

		[Fact]
		public void CarFollowsTheRoadWhenItTurns()
		{
			Session s = Session.PastTutorial();
			s.Run("tap", "wait 3");
			var directions = new System.Collections.Generic.HashSet<float>();
			// Crosses up to 8 walls, stopping once two different wall directions have been seen.
			for (int wall = 0; wall < 8 && directions.Count < 2; wall++)
			{
				directions.Add(s.Field<WallController>(s.Game, "CurrentWall").Direction);
				s.CrossWall();
				s.Wait(3);
			}
			Assert.True(directions.Count > 1, "the road never turned");
		}

		[Fact]
		public void MovingBarsFromFiftyMetresAreCrossed()
		{
			var s = new Session();
			PlayerPrefs.SetInt("FinishTutorial", 1);
			PlayerPrefs.SetInt("DistanceTravelled", 60);
			s.ToTitle();
			s.Run("tap", "wait 3");
			bool moved = false;
			// Starting with 60 saved as distance travelled, up to 6 walls are crossed, each
			// checked for isBarMoving before crossing.
			for (int wall = 0; wall < 6 && !moved; wall++)
			{
				moved = s.Field<bool>(s.Game, "isBarMoving");
				s.CrossWall();
				s.Wait(3);
			}
			Assert.True(moved, "no bar moved");
		}
	}
}
