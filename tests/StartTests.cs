/*
 * Walks from the main menu to a theme's title and checks that a second start on the same data
 * folder shows the saved best score and coins.
 */
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void MenuChoosesThemeAndShowsTheTitleWithSavedBestAndCoins()
		{
			var s = new Session();
			s.Press("LevelButton");
			Assert.True(s.Logged("theme selected"));
			Assert.Contains("button TronButton", s.Show());
			s.Press("OriginalButton");
			Assert.True(s.Logged("Choice is 0"));
			s.Run("wait 3");
			Assert.Contains("BEST: 0", s.Show());
			UnityEngine.PlayerPrefs.SetInt("BestScore", 42);
			UnityEngine.PlayerPrefs.SetInt("CoinsCollected", 17);
			// Save writes the keys out so the second Session, reading the same folder, shows 42
			// and 17.
			UnityEngine.PlayerPrefs.Save();

			var again = new Session(s.DataPath).ToTitle();
			string screen = again.Show();
			Assert.Contains("BEST: 42", screen);
			Assert.Contains("text   17", screen);
			Assert.DoesNotContain("SplashScreen", screen);
		}
	}
}
