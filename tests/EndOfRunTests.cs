/*
 * Drives whole runs to the continue offer that follows a missed bridge and checks each way out of
 * it: paying coins, a coin shortage that opens the shop, the rewarded video, the tutorial's free
 * continue, and declining. Each test builds a fresh Session, usually through Session.AtSecondWall,
 * forces the miss with Miss, then presses named buttons and reads the text dump from Show. Results
 * are checked against saved PlayerPrefs keys, the GameManager state and progress records loaded
 * back through CarClass and CharacterClass.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class EndOfRunTests
	{
		[Fact]
		public void ContinueWithCoinsPaysThePriceAndPlaysOnAtTheSameWall()
		{
			// With 100 coins the player can pay the first continue price of 30 that the offer
			// shows.
			Session s = Session.AtSecondWall(100);
			int coins = s.Coins;
			s.Miss();
			Assert.Contains("button ContinueCoinButton", s.Show());
			Assert.Contains("text   30", s.Show());
			s.Press("ContinueCoinButton");
			Assert.Equal(coins - 30, PlayerPrefs.GetInt("CoinsCollected"));
			s.Wait(2);
			Assert.Equal(GameState.playState, s.Game.CurrentGameState);
			// Level 2 means the run resumes at the wall that was missed.
			Assert.Equal(2, s.Game.GetCurrentLevel());
			s.CrossWall();
			s.Wait(3);
			s.Miss();
			// The second offer in the same run costs 60, twice the first.
			Assert.Contains("text   60", s.Show());
		}

		[Fact]
		public void ContinueWithTooFewCoinsOpensTheCoinShop()
		{
			// Zero coins cannot cover the 30-coin price, so the press opens the coin shop and the
			// game stays in the offer state.
			Session s = Session.AtSecondWall(0);
			s.Miss();
			s.Press("ContinueCoinButton");
			Assert.Contains("button BuyCoin1Button", s.Show());
			Assert.Equal(GameState.offerContinueState, s.Game.CurrentGameState);
		}

		[Fact]
		public void ContinueWithTheVideoPlaysOnAndDoublesThePrice()
		{
			Session s = Session.AtSecondWall(0);
			s.Miss();
			s.Press("ContinueVideoButton");
			s.Wait(2);
			Assert.Equal(GameState.playState, s.Game.CurrentGameState);
			// The video continue still doubles the price for the next offer, 30 becoming 60, read
			// from the static CurrentContinuePayCoin.
			Assert.Equal(60, (int)GameManager.CurrentContinuePayCoin);
		}

		[Fact]
		public void TutorialMissGetsAFreeContinue()
		{
			var s = new Session().ToTitle();
			// ToTitle without skipping is a first launch, so this tap starts the tutorial; one
			// wall is crossed before the miss.
			s.Run("tap", "wait 3");
			s.CrossWall();
			s.Wait(3);
			s.Miss();
			Assert.Equal(GameState.offerContinueState, s.Game.CurrentGameState);
			s.Press("FreeContinueButton");
			s.Wait(2);
			// After the free continue the game returns to the tutorial state, not to normal play.
			Assert.Equal(GameState.tutorialState, s.Game.CurrentGameState);
			s.CrossWall();
		}

		[Fact]
		public void DeclineCountsTheScoreIntoProgressAndEndsOnTheGameOverMenu()
		{
			Session s = Session.AtSecondWall(0);
			// Score is read by reflection before the miss, as the value the declined run is
			// counted with.
			int score = s.Field<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt>(s.Game, "Score");
			s.Miss();
			s.Press("NoThanksButton");
			Assert.Contains("button skipButton", s.Show());
			s.Wait(15);
			var car = new CarClass();
			car.CreateNewCar(CarClass.CarType.car1Type);
			var character = new CharacterClass();
			character.CreateNewCharacter(CharacterClass.CharacterType.dadCharacter);
			// Fresh CarClass and CharacterClass objects load the saved car1 and dad records, whose
			// progress must now equal the run's score.
			Assert.Equal(score, car.carScoreProgress);
			Assert.Equal(score, character.charScoreProgress);
			string screen = s.Show();
			Assert.Contains("button RestartButton", screen);
			Assert.Contains("UNTIL SILVER EDITION", screen);
		}

		[Fact]
		public void DeclinedRunShowsTheCrossPromotionWhoseButtonOpensItsLinkAndCountsTheClick()
		{
			// Walks up from the test binaries' folder until stubs/CrossPromote exists, then points
			// CROSSPROMOTE_SERVER at it as a file URI.
			string folder = System.AppContext.BaseDirectory;
			while (!System.IO.Directory.Exists(System.IO.Path.Combine(folder, "stubs", "CrossPromote"))) folder = System.IO.Path.GetDirectoryName(folder);
			System.Environment.SetEnvironmentVariable("CROSSPROMOTE_SERVER", new System.Uri(System.IO.Path.Combine(folder, "stubs", "CrossPromote")).AbsoluteUri);
			try
			{
				Session s = Session.PastTutorial().Declined();
				Assert.Contains("button CrossPromoteButton", s.Show());
				s.Press("CrossPromoteButton");
				Assert.True(s.Logged("Application.OpenURL: https://store.example/app/promoted-game"));
				Assert.DoesNotContain("CrossPromoteButton", s.Show());
				// After one press the button is gone and the PromotedGame key holds 2.
				Assert.Equal(2, PlayerPrefs.GetInt("PromotedGame"));
			}
			finally { System.Environment.SetEnvironmentVariable("CROSSPROMOTE_SERVER", null); }
		}

		[Fact]
		public void RestartReloadsTheThemeAndCountsTheGame()
		{
			Session s = Session.AtSecondWall(0);
			s.Miss();
			s.Press("NoThanksButton");
			s.Press("skipButton");
			s.Wait(5);
			s.Press("RestartButton");
			s.Wait(1);
			// Restart counts one played game and reloads into the main menu state.
			Assert.Equal(1, FlowSingleton.flowInstance.NumberOfGamePlayed);
			Assert.Equal(GameState.mainMenuState, s.Game.CurrentGameState);
			Assert.Contains("TAP TO PLAY", s.Show());
		}
	}
}
