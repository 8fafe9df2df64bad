/*
 * Checks end-of-run unlocks: the 200-coin chest, chests opened in turn on the UnlockingController,
 * the silver edition and wood crown reached when a saved bar fills, and random car choice. Records
 * are saved one point short of the next level before the title loads, so the run's score fills the
 * bar.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class UnlockTests
	{
		[Fact]
		public void ChestTakesTwoHundredCoinsAndUnlocksAndSavesARandomItem()
		{
			Session s = Session.PastTutorial(250).Declined();
			int coins = s.Coins;
			// The count of items still locked must drop by one once the chest opens.
			int locked = s.Game.GetNumberOfUnlockedAvailable();
			s.Press("bannerUnlockChestButton");
			Assert.Equal(coins - 200, PlayerPrefs.GetInt("CoinsCollected"));
			s.Press("ChestButton");
			s.Wait(5);
			string screen = s.Show();
			Assert.Contains("NEW!", screen);
			Assert.Equal(locked - 1, s.Game.GetNumberOfUnlockedAvailable());
			s.Press("UnlockingPlayButton");
			s.Wait(1);
			// Playing the unlocked item moves a saved selection away from 0.
			Assert.True(PlayerPrefs.GetInt("SelectedCar") != 0 || PlayerPrefs.GetInt("SelectedCharacter") != 0);
		}

		[Fact]
		public void CarChestAfterACharacterChestUnlocksAndSavesTheCar()
		{
			Session s = Session.PastTutorial(250).Declined();
			s.Press("bannerUnlockChestButton");
			UnlockingController unlocking = s.Game.Canvas.Unlocking;
			GameObject character = Object.Instantiate(s.Game.player.CharacterList[1]);
			character.AddComponent<CharacterClass>().CreateNewCharacter(CharacterClass.CharacterType.momCharacter);
			// A character chest is opened first, then a car chest on the same controller, to check
			// the car is still saved afterwards.
			unlocking.StartUnlockingChestForCharacter(character);
			unlocking.OpenTheChest(true);
			GameObject car = Object.Instantiate(s.Game.player.CarList[1]);
			car.AddComponent<CarClass>().CreateNewCar(CarClass.CarType.car2Type);
			unlocking.StartAnimatingChest(false, car);
			unlocking.OpenTheChest(true);
			var saved = new CarClass();
			saved.CreateNewCar(CarClass.CarType.car2Type);
			Assert.True(saved.unlocked);
		}

		[Fact]
		public void FullCarBarShowsTheSilverEditionThenTheGameOverMenu()
		{
			var s = new Session();
			var car = new CarClass();
			car.CreateNewCar(CarClass.CarType.car1Type);
			// 499 is one short of silver's 500, so the declined run's points fill the bar.
			car.carScoreProgress = 499;
			car.SaveCar();
			s.ToTitleSkippingTutorial().Declined();
			s.Wait(3);
			string screen = s.Show();
			Assert.Contains("Silver Edition", screen);
			Assert.Contains("SILVER EDITION UNLOCKED", screen);
			s.Press("UnlockingCloseButton");
			Assert.Contains("button RestartButton", s.Show());
		}

		[Fact]
		public void FullCrownBarPlaysTheWoodCrown()
		{
			var s = new Session();
			var character = new CharacterClass();
			character.CreateNewCharacter(CharacterClass.CharacterType.dadCharacter);
			// 249 is one short of the wood crown's 250.
			character.charScoreProgress = 249;
			character.SaveCharacter();
			s.ToTitleSkippingTutorial().Declined();
			s.Wait(8);
			string screen = s.Show();
			Assert.Contains("WOOD CROWN", screen);
			Assert.Contains("CROWN REACHED", screen);
			Assert.Contains("x4", screen);
			s.Press("UnlockingContinueButton");
			Assert.Contains("button RestartButton", s.Show());
		}

		[Fact]
		public void RandomPlaysAnUnlockedCar()
		{
			var s = new Session();
			var car = new CarClass();
			car.CreateNewCar(CarClass.CarType.carDuckCarType);
			car.unlocked = true;
			car.SaveCar();
			PlayerPrefs.SetInt("IsCarRandom", 1);
			s.ToTitleSkippingTutorial();
			int chosen = PlayerPrefs.GetInt("SelectedCar");
			// With random on, the chosen car is either the default 0 or the unlocked duck car, and
			// the driven car must match it.
			Assert.True(chosen == 0 || chosen == (int)CarClass.CarType.carDuckCarType);
			Assert.Equal(chosen, (int)s.Game.player.GetCarObject().GetComponent<CarClass>().carType);
		}
	}
}
