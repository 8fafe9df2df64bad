/*
 * Covers settings, store purchases and the end-of-run coin banners. Purchases go through the
 * UM_InAppPurchaseManager client, which pays only once AnswerPaid is set, and prices come from
 * InAppProducts entries added before the session reaches the title. AtBanners seeds the frenzy
 * counter and WaitUntilTime, then plays a run to its declined end so the banners show.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ShopTests
	{
		[Fact]
		public void SoundOffIsKeptForTheNextStart()
		{
			Session s = Session.PastTutorial();
			s.Press("SettingsButton");
			Assert.Contains("SOUND IS ON", s.Show());
			s.Press("SoundOnButton");
			Assert.Equal(0, AudioListener.volume);
			Assert.Contains("SOUND IS OFF", s.Show());

			// A second Session on the same data folder acts as the next start: volume starts at 1
			// and is 0 again once the settings page opens.
			var again = new Session(s.DataPath).ToTitle();
			Assert.Equal(1, AudioListener.volume);
			again.Press("SettingsButton");
			Assert.Contains("SOUND IS OFF", again.Show());
			Assert.Equal(0, AudioListener.volume);
		}

		[Fact]
		public void CoinPackGivesItsCoinsOnlyWhenTheStorePays()
		{
			Session s = Session.PastTutorial(10);
			s.Press("ShopButton");
			s.Press("BuyCoin1Button");
			// The unpaid purchase leaves the 10 coins unchanged and the activity indicator hidden.
			Assert.Equal(10, s.Coins);
			Assert.False(Handheld.activityIndicatorShowing);
			UM_InAppPurchaseManager.Client.AnswerPaid = true;
			s.Press("BuyCoin3Button");
			// The paid third pack adds 1000 coins: 10 becomes 1010.
			Assert.Equal(1010, PlayerPrefs.GetInt("CoinsCollected"));
			Assert.True(s.Logged("Analytics event BuyMoreCoin"));
			Assert.Contains("text   1010", s.Show());
		}

		[Fact]
		public void StorePricesLandInTheRecordsAndRestoreFindsNothing()
		{
			var s = new Session();
			UM_InAppPurchaseManager.InAppProducts.Add(new UM_InAppProduct { AndroidId = "com.lorbetro.bridgerider.car2", LocalizedPrice = "1,09 €" });
			UM_InAppPurchaseManager.InAppProducts.Add(new UM_InAppProduct { AndroidId = "com.lorbetro.bridgerider.character3", LocalizedPrice = "2,19 €" });
			// Prices are matched by product id, so the car, the character and the coin pack each
			// take their localized string.
			UM_InAppPurchaseManager.InAppProducts.Add(new UM_InAppProduct { AndroidId = "com.lorbetro.bridgerider.buycoin2", IOSId = "com.lorbetro.bridgerider.buycoin2", LocalizedPrice = "0,99 €" });
			s.ToTitleSkippingTutorial();
			var car = new CarClass();
			car.CreateNewCar(CarClass.CarType.car2Type);
			Assert.Equal("1,09 €", car.carPrice);
			var girl = new CharacterClass();
			girl.CreateNewCharacter(CharacterClass.CharacterType.girlCharacter);
			Assert.Equal("2,19 €", girl.charPrice);
			s.Press("ShopButton");
			Assert.Contains("0,99 €", s.Show());
			s.Press("SettingsButton");
			s.Press("RestorePurchasesButton");
			Assert.True(s.Logged("restore Success"));
			Assert.False(Handheld.activityIndicatorShowing);
		}

		static Session AtBanners(Session s, int frenzies = 0, bool frenzyReady = true)
		{
			PlayerPrefs.SetInt("HowManyFrenzy", frenzies);
			// WaitUntilTime holds a file-time string; an hour in the past makes the frenzy
			// available, an hour ahead keeps it waiting.
			PlayerPrefs.SetString("WaitUntilTime", DateTime.Now.AddHours(frenzyReady ? -1 : 1).ToFileTime().ToString());
			return s.ToTitleSkippingTutorial().Declined();
		}

		[Fact]
		public void EarnCoinsVideoAndFreeGiftGiveThirtyCoinsEach()
		{
			Session s = AtBanners(new Session(), 0, false);
			int coins = s.Coins;
			// With no frenzy ready, the video and the free gift each add 30, and the gift button
			// then disappears.
			s.Press("bannerEarnCoinsButton");
			Assert.Equal(coins + 30, s.Coins);
			Assert.True(FlowSingleton.flowInstance.HasClickedOnVideo);
			s.Wait(3);
			Assert.Contains("30 COINS EARNED", s.Show());
			s.Press("bannerFreeGiftCoinsButton");
			Assert.Equal(coins + 60, PlayerPrefs.GetInt("CoinsCollected"));
			Assert.DoesNotContain("bannerFreeGiftCoinsButton", s.Show());
		}

		[Theory]
		[InlineData(0, 5 * 60 + 10)]
		[InlineData(1, 10 * 60 + 10)]
		[InlineData(2, 50 * 60 + 59)]
		[InlineData(3, 5 * 3600 + 59)]
		public void FrenzyCountsThePressesThenSetsTheNextWait(int frenziesBefore, int nextWaitSeconds)
		{
			Session s = AtBanners(new Session(), frenziesBefore);
			int coins = s.Coins;
			// Each frenzy press adds one coin, so three presses add 3.
			for (int i = 0; i < 3; i++) s.Press("bannerCoinFrenzyButton");
			Assert.Equal(coins + 3, s.Coins);
			s.Wait(12);
			Assert.Contains("3 COINS EARNED", s.Show());
			Assert.Contains("COIN FRENZY IN", s.Show());
			// The next wait, read back from WaitUntilTime, must lie in the minute below the
			// expected value: after no earlier frenzy, 310 seconds, so between 250 and 310.
			double wait = (DateTime.FromFileTime(Convert.ToInt64(PlayerPrefs.GetString("WaitUntilTime"))) - DateTime.Now).TotalSeconds;
			Assert.InRange(wait, nextWaitSeconds - 60, nextWaitSeconds);
			// The notification is logged only after two or more earlier frenzies.
			Assert.Equal(frenziesBefore >= 2, s.Logged("Notifications: \"Coin Frenzy is here\""));
		}
	}
}
