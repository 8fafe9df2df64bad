/*
 * Tests the level rules of the saved car and character records without playing; each Session is
 * created only for its fresh data folder.
 */
using Xunit;

namespace Tests
{
	/// <summary>The rules of the saved progress that the banners and unlocks rest on.</summary>
	public class ProgressTests
	{
		[Fact]
		public void CarReachesSilverAtFiveHundredAndGoldIgnoresPoints()
		{
			new Session();
			var car = new CarClass();
			car.CreateNewCar(CarClass.CarType.car3Type);
			// 499 points stays below silver's 500; 150 more, 649 in all, reaches silver and sets
			// the next requirement to 1000.
			Assert.False(car.IncrementCarScoreBy(499));
			Assert.True(car.IncrementCarScoreBy(150));
			Assert.Equal(1000, car.nextCarLevelRequirement);
			var saved = new CarClass();
			saved.CreateNewCar(CarClass.CarType.car3Type);
			Assert.Equal(CarClass.CarLevel.carSilver, saved.carLevel);
			// The saved silver record restarts its progress at 0.
			Assert.Equal(0, saved.carScoreProgress);
			Assert.Equal(1000, saved.nextCarLevelRequirement);
			saved.carLevel = CarClass.CarLevel.carGold;
			// Once gold, even 100000 points report no level change.
			Assert.False(saved.IncrementCarScoreBy(100000));
			Assert.Equal(CarClass.CarLevel.carGold, saved.carLevel);
		}

		[Fact]
		public void CrownStepsUpFromNoneToWoodAndItsNextRequirementDoubles()
		{
			new Session();
			var character = new CharacterClass();
			character.CreateNewCharacter(CharacterClass.CharacterType.boyCharacter);
			// 250 points takes the crown from none to wood and doubles the next requirement to
			// 500, which 499 on the saved record does not reach.
			Assert.True(character.IncrementCharacterScoreBy(250));
			Assert.Equal(500, character.nextCrownRequirement);
			var saved = new CharacterClass();
			saved.CreateNewCharacter(CharacterClass.CharacterType.boyCharacter);
			Assert.Equal(CharacterClass.CrownLevel.crownWood, saved.crownLevel);
			Assert.Equal(500, saved.nextCrownRequirement);
			Assert.False(saved.IncrementCharacterScoreBy(499));
		}
	}
}
