/*
 * Checks the car and character pages: a choice made there is what the next run drives, a car
 * unlocks only after the store reports payment, and the older page scales and selects the car in
 * its centre. The Car helper reloads a car's saved record into a fresh CarClass, so assertions
 * read what was saved rather than what is on screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PageTests
	{
		static CarClass Car(CarClass.CarType type)
		{
			var car = new CarClass();
			car.CreateNewCar(type);
			return car;
		}

		[Fact]
		public void ChosenCarAndEditionAreWhatTheNextRunDrives()
		{
			var s = new Session();
			CarClass city = Car(CarClass.CarType.car2Type);
			// The city car is saved unlocked at silver before the title loads, so its silver
			// edition button is available.
			city.unlocked = true;
			city.carLevel = CarClass.CarLevel.carSilver;
			city.SaveCar();
			s.ToTitleSkippingTutorial();
			s.Press("CarButton");
			s.Run("drag CarScrollView -5", "wait 1");
			Assert.Contains("CITY CAR", s.Show());
			s.Press("SilverEditionButton");
			// The edition choice is saved at the press, before play begins.
			Assert.Equal(CarClass.CarLevel.carSilver, Car(CarClass.CarType.car2Type).selectedCarLevel);
			s.Press("PlayCarButton");
			s.Wait(1);
			// The driven car is read from the player's car object, not from saved data.
			CarClass driven = s.Game.player.GetCarObject().GetComponent<CarClass>();
			Assert.Equal(CarClass.CarType.car2Type, driven.carType);
			Assert.Equal(CarClass.CarLevel.carSilver, driven.selectedCarLevel);
		}

		[Fact]
		public void CarPurchaseUnlocksOnlyWhenTheStorePays()
		{
			Session s = Session.PastTutorial();
			s.Press("CarButton");
			s.Run("drag CarScrollView -5", "wait 1");
			s.Press("BuyCarButton");
			// The client does not pay by default, so the first press leaves the car locked;
			// setting AnswerPaid makes the second press unlock it.
			Assert.False(Car(CarClass.CarType.car2Type).unlocked);
			Assert.Contains("button BuyCarButton", s.Show());
			UM_InAppPurchaseManager.Client.AnswerPaid = true;
			s.Press("BuyCarButton");
			Assert.True(s.Logged("purchase com.lorbetro.bridgerider.car2 paid"));
			Assert.True(Car(CarClass.CarType.car2Type).unlocked);
			Assert.Contains("button PlayCarButton", s.Show());
		}

		[Fact]
		public void ChosenCharacterIsWhoTheNextRunDrives()
		{
			var s = new Session();
			var julie = new CharacterClass();
			julie.CreateNewCharacter(CharacterClass.CharacterType.momCharacter);
			julie.unlocked = true;
			julie.SaveCharacter();
			s.ToTitleSkippingTutorial();
			s.Press("CharacterButton");
			s.Run("drag CharacterScrollView -4", "wait 1");
			Assert.Contains("PRETTY JULIE", s.Show());
			s.Press("PlayCharacterButton");
			s.Wait(1);
			Assert.Equal(CharacterClass.CharacterType.momCharacter, s.Game.player.GetCharacterClass().charType);
		}

		[Fact]
		public void OlderPageSwipeSelectsTheCarInTheCentre()
		{
			Session s = Session.PastTutorial();
			s.Press("OldCharacterPageButton");
			s.Wait(1);
			Assert.Contains("CITY CAR", s.Show());
			s.Run("drag OldCharacterScrollView -4", "wait 2");
			Assert.Contains("MUSCLE CAR", s.Show());
			// Swiping by -4 centres the muscle car, which also becomes the saved SelectedCar.
			Assert.Equal((int)CarClass.CarType.car3Type, PlayerPrefs.GetInt("SelectedCar"));
			float Scale(string name) => Engine.LiveObjects.Single(g => g.name == name && g.GetComponent<ScrollCharacterController>() != null).transform.localScale.x;
			// The centred entry is scaled to 2.25 and its neighbour stays at 1.5, to two decimal
			// places.
			Assert.Equal(2.25f, Scale("MUSCLE CAR"), 2);
			Assert.Equal(1.5f, Scale("CITY CAR"), 2);
			s.Press("BackButton");
			Assert.Contains("TAP TO PLAY", s.Show());
		}
	}
}
