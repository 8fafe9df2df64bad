/*
 * Holds the catalogue data and saved progress of one car in the selection screen. CreateNewCar
 * fills fixed per-type data from a switch, builds an ES2 tag from carFileIndex and, when a record
 * exists under that tag, overlays the saved progress, lock state, levels and price. Points go
 * through IncrementCarScoreBy into IsCarUpgraded, which can promote the car from basic to silver
 * to gold, and each change is written back with SaveCar under the same tag. CreateNewCar must run
 * before any save, because it is what sets the tag.
 */
using UnityEngine;

public class CarClass : MonoBehaviour {

	/// <summary>
	/// Each member's ordinal equals the carFileIndex that CreateNewCar gives it (car8Type is 6,
	/// carDuckCarType is 53), and that index forms the save tag. Inserting or reordering members
	/// would shift both the number other code gets by casting carType to int and the tag that
	/// existing saves are found under.
	/// </summary>
	public enum CarType
	{
		car1Type,
		car2Type,
		car3Type,
		car4Type,
		car5Type,
		car6Type,
		car8Type,
		car9Type,
		car10Type,
		car11Type,
		carLuxCar1Type,
		carLuxCar2Type,
		carLuxCar3Type,
		carLuxCar4Type,
		carLuxCar5Type,
		carCandyCar1Type,
		carCandyCar2Type,
		carCandyCar3Type,
		carCandyCar4Type,
		carCandyCar5Type,
		carBoyCar1Type,
		carBoyCar2Type,
		carBoyCar3Type,
		carBoyCar4Type,
		carBoyCar5Type,
		carDogCarType,
		carMonkeyCarType,
		carRabbitCarType,
		carCatCarType,
		carCowCarType,
		carBearCarType,
		carFrogCarType,
		carPigCarType,
		carDinoCar1Type,
		carDinoCar2Type,
		carDinoCar3Type,
		carDinoCar4Type,
		carKingKongCar1Type,
		carKingKongCar2Type,
		carKingKongCar3Type,
		carKingKongCar4Type,
		carMushroomCar1Type,
		carMushroomCar2Type,
		carMushroomCar3Type,
		carMushroomCar4Type,
		carNinjaCar1Type,
		carNinjaCar2Type,
		carNinjaCar3Type,
		carRobotCar1Type,
		carRobotCar2Type,
		carRobotCar3Type,
		carRobotCar4Type,
		carTurtleCarType,
		carDuckCarType
	};

	/// <summary>
	/// Levels rise in declared order, because IsCarUpgraded promotes by adding one to the
	/// underlying int, so the order here is the promotion order.
	/// </summary>
	public enum CarLevel
	{	carBasic,
		carSilver,
		carGold
	};

	public CarType carType;
	public int carFileIndex;
	public CarLevel carLevel;
	public CarLevel selectedCarLevel; //This is for the preview part
	public string carName;
	public bool unlocked;
	public string carPrice;
	/// <summary>
	/// Points earned at the current level, compared against nextCarLevelRequirement.
	/// </summary>
	public int carScoreProgress;
	/// <summary>
	/// Not restored from the save but rebuilt from carLevel: 500 at basic, 1000 at silver, 100000
	/// at gold.
	/// </summary>
	public int nextCarLevelRequirement;
	/// <summary>
	/// Where the driver sits relative to the car; the car1Type case sets no value, so for that car
	/// this keeps whatever it held before.
	/// </summary>
	public Vector3 originOffsetForCharacter;
	public float fileVersion;
	/// <summary>
	/// ES2 tag the car is loaded from and saved to; only CreateNewCar sets it.
	/// </summary>
	public string savedCarString;
	public string category;
	/// <summary>
	/// When set on a locked car, the selection screen offers a Facebook button instead of a price;
	/// only carBoyCar4Type turns it on, and carBoyCar2Type does the same with twitter.
	/// </summary>
	public bool facebook = false;
	public bool twitter = false;

	public void CreateNewCar(CarType inputCarType)
	{
		// Reset to first-play defaults before anything else, so a car with no saved record starts
		// locked at basic with no progress.
		carType = inputCarType;
		carScoreProgress = 0;
		unlocked = false;
		facebook = false;
		twitter = false;
		carLevel = CarLevel.carBasic;
		selectedCarLevel = CarLevel.carBasic;
		fileVersion = 1f;
		
		// Fixed per-type data. This switch must run before the save tag is built, because the tag
		// depends on carFileIndex; for example carLuxCar1Type gets index 10 and so reads and
		// writes the tag "Car10?savelocation=playerprefs".
		switch(carType)
		{
		// The only car unlocked without a saved record.
		case CarType.car1Type: carName = "ROYAL RED"; unlocked = true; carPrice = "$0.99"; carFileIndex =0; category = "Common";
			break;
		case CarType.car2Type: carName = "CITY CAR"; carPrice = "$0.99"; carFileIndex =1; originOffsetForCharacter =new Vector3(0.028f, -0.051f, 0f); category = "Common";
			break;
		case CarType.car3Type: carName = "MUSCLE CAR"; carPrice = "$0.99"; carFileIndex =2; originOffsetForCharacter =new Vector3(0.027f, -0.144f, 0f); category = "Common";
			break;
		case CarType.car4Type: carName = "SKY CAR"; carPrice = "$0.99"; carFileIndex =3; originOffsetForCharacter =new Vector3(0.024f, 0.038f, 0f); category = "Common";
			break;
		case CarType.car5Type: carName = "BROWNY CAR"; carPrice = "$0.99"; carFileIndex =4; originOffsetForCharacter =new Vector3(0.022f, -0.142f, 0f); category = "Common";
			break;
		case CarType.car6Type: carName = "RED SUV"; carPrice = "$0.99"; carFileIndex =5; originOffsetForCharacter =new Vector3(0.023f,0.037f ,0f); category = "Common";
			break;
		case CarType.car8Type: carName = "GREENY CAR"; carPrice = "$0.99"; carFileIndex =6; originOffsetForCharacter =new Vector3(0f,-0.144f ,0f); category = "Common";
			break;
		case CarType.car9Type: carName = "ARMY JEEP"; carPrice = "$0.99"; carFileIndex =7; originOffsetForCharacter =new Vector3(0.048f,-0.050f ,0f); category = "Common";
			break;
		case CarType.car10Type: carName = "YELLOW TAXI"; carPrice = "$0.99"; carFileIndex =8; originOffsetForCharacter =new Vector3(0.02f, 0.04f, 0f); category = "Common";
			break;
		case CarType.car11Type: carName = "JET CAR"; carPrice = "$6.99"; carFileIndex =9; originOffsetForCharacter =new Vector3(0.02f, 0.04f, 0f); category = "Common";
			break; 
		case CarType.carLuxCar1Type: carName = "LUXURY CAR"; carPrice = "$1.99"; carFileIndex =10; originOffsetForCharacter =new Vector3(0f, 0.044f, 0f); category = "Rare";
			break;
		case CarType.carLuxCar2Type: carName = "BOXY CAR"; carPrice = "$6.99"; carFileIndex =11; originOffsetForCharacter =new Vector3(0f, 0.041f, 0f); category = "Common";
			break;
		case CarType.carLuxCar3Type: carName = "PINKY DAISY"; carPrice = "$1.99"; carFileIndex =12; originOffsetForCharacter =new Vector3(0f, -0.143f, 0f); category = "Rare";
			break;
		case CarType.carLuxCar4Type: carName = "LOVELY CAR"; carPrice = "$1.99"; carFileIndex =13; originOffsetForCharacter =new Vector3(0f, -0.144f, 0f); category = "Rare";
			break;
		case CarType.carLuxCar5Type: carName = "BOXY JEEP"; carPrice = "$0.99"; carFileIndex =14; originOffsetForCharacter =new Vector3(0f, -0.007f, 0f); category = "Common";
			break;
		case CarType.carCandyCar1Type: carName = "CANDY CAR"; carPrice = "$1.99"; carFileIndex =15; originOffsetForCharacter =new Vector3(0f, -0.045f, -0.114f); category = "Rare";
			break;
		case CarType.carCandyCar2Type: carName = "CHOCOLATE CAR"; carPrice = "$1.99"; carFileIndex =16; originOffsetForCharacter =new Vector3(0.021f, -0.192f, -0.277f); category = "Rare";
			break;
		case CarType.carCandyCar3Type: carName = "ORANGE CAR"; carPrice = "$6.99"; carFileIndex =17; originOffsetForCharacter =new Vector3(-0.025f, 0.041f, -0.046f); category = "Rare";
			break;
		case CarType.carCandyCar4Type: carName = "STRAWBERRY CAR"; carPrice = "$6.99"; carFileIndex =18; originOffsetForCharacter =new Vector3(-0.022f, 0.042f, -0.045f); category = "Rare";
			break;
		case CarType.carCandyCar5Type: carName = "RAINBOW CAR"; carPrice = "$2.99"; carFileIndex =19; originOffsetForCharacter =new Vector3(0.02f, -0.184f, -0.273f); category = "Epic";
			break;
		case CarType.carBoyCar1Type: carName = "MINI SUV"; carPrice = "$1.99"; carFileIndex =20; originOffsetForCharacter =new Vector3(0.047f, -0.054f, -0.023f); category = "Rare";
			break;
		case CarType.carBoyCar2Type: carName = "CRUISING RIDER"; carPrice = "$0.99"; carFileIndex =21; originOffsetForCharacter =new Vector3(0f, -0.14f, 0.023f); category = "Common";
			twitter = true;
			break;
		case CarType.carBoyCar3Type: carName = "HOT CHILLY"; carPrice = "$0.99"; carFileIndex =22; originOffsetForCharacter =new Vector3(0f, 0.038f, 0f); category = "Common";
			break;
		case CarType.carBoyCar4Type: carName = "SMASHY CAR"; carPrice = "$0.99"; carFileIndex =23; originOffsetForCharacter =new Vector3(0f, 0.052f, 0f); category = "Common";
			facebook = true;
			break;
		case CarType.carBoyCar5Type: carName = "GREENY TOY"; carPrice = "$1.99"; carFileIndex =24; originOffsetForCharacter =new Vector3(0f, -0.078f, 0.0308f); category = "Rare";
			break;
		case CarType.carDogCarType: carName = "DOGGY CAR"; carPrice = "$2.99"; carFileIndex =25; originOffsetForCharacter =new Vector3(0f, 0.028f, 0f); category = "Epic";
			break;
		case CarType.carMonkeyCarType: carName = "MONKEY CAR"; carPrice = "$2.99"; carFileIndex =26; originOffsetForCharacter =new Vector3(0f, -0.240f, 0f); category = "Epic";
			break;
		case CarType.carRabbitCarType: carName = "BUNNY CAR"; carPrice = "$2.99"; carFileIndex =27; originOffsetForCharacter =new Vector3(0f, -0.144f, -0.019f); category = "Epic";
			break;
		case CarType.carCatCarType: carName = "KITTY CAR"; carPrice = "$2.99"; carFileIndex =28; originOffsetForCharacter =new Vector3(0f, 0.037f, 0f); category = "Epic";
			break;
		case CarType.carCowCarType: carName = "COW CAR"; carPrice = "$2.99"; carFileIndex =29; originOffsetForCharacter =new Vector3(0f, 0.041f, 0.068f); category = "Epic";
			break;
		case CarType.carBearCarType: carName = "BEAR CAR"; carPrice = "$1.99"; carFileIndex =30; originOffsetForCharacter =new Vector3(0f, 0f, 0f); category = "Rare";
			break;
		case CarType.carFrogCarType: carName = "FROG CAR"; carPrice = "$2.99"; carFileIndex =31; originOffsetForCharacter =new Vector3(0f, 0.04f, -0.022f); category = "Epic";
			break;
		case CarType.carPigCarType: carName = "PIGGY CAR"; carPrice = "$2.99"; carFileIndex =32; originOffsetForCharacter =new Vector3(-0.023f, 0.039f, -0.039f); category = "Epic";
			break;
		case CarType.carDinoCar1Type: carName = "DINO JEEP"; carPrice = "$1.99"; carFileIndex =33; originOffsetForCharacter =new Vector3(0f, -0.005f, -0.023f); category = "Common";
			break;
		case CarType.carDinoCar2Type: carName = "CUTE SUV"; carPrice = "$1.99"; carFileIndex =34; originOffsetForCharacter =new Vector3(0f, 0.041f, 0f); category = "Rare";
			break;
		case CarType.carDinoCar3Type: carName = "DINO RACER"; carPrice = "$1.99"; carFileIndex =35; originOffsetForCharacter =new Vector3(0f, -0.145f, -0.228f); category = "Rare";
			break;
		case CarType.carDinoCar4Type: carName = "DINO CAR"; carPrice = "$2.99"; carFileIndex =36; originOffsetForCharacter =new Vector3(0f, 0.04f, -0.023f); category = "Epic";
			break;
		case CarType.carKingKongCar1Type: carName = "ROYAL KONG SUV"; carPrice = "$1.99"; carFileIndex =37; originOffsetForCharacter =new Vector3(0f, -0.005f, 0.046f); category = "Common";
			break;
		case CarType.carKingKongCar2Type: carName = "ROYAL KONG JEEP"; carPrice = "$1.99"; carFileIndex =38; originOffsetForCharacter =new Vector3(0f, 0.085f, -0.23f); category = "Rare";
			break;
		case CarType.carKingKongCar3Type: carName = "ROYAL KONG RACER"; carPrice = "$1.99"; carFileIndex =39; originOffsetForCharacter =new Vector3(0f, -0.145f, -0.181f); category = "Rare";
			break;
		case CarType.carKingKongCar4Type: carName = "ROYAL KONG CAR"; carPrice = "$2.99"; carFileIndex =40; originOffsetForCharacter =new Vector3(0f, -0.008f, 0.095f); category = "Epic";
			break;
		case CarType.carMushroomCar1Type: carName = "BLUES SUV"; carPrice = "$1.99"; carFileIndex =41; originOffsetForCharacter =new Vector3(0f, 0.038f, -0.15f); category = "Common";
			break;
		case CarType.carMushroomCar2Type: carName = "RED JET"; carPrice = "$1.99"; carFileIndex =42; originOffsetForCharacter =new Vector3(0f, 0.007f, 0f); category = "Rare";
			break;
		case CarType.carMushroomCar3Type: carName = "BLUES SPORTY CAR"; carPrice = "$1.99"; carFileIndex =43; originOffsetForCharacter =new Vector3(0f, -0.19f, -0.09f); category = "Rare";
			break;
		case CarType.carMushroomCar4Type: carName = "POLKA DOT CAR"; carPrice = "$2.99"; carFileIndex =44; originOffsetForCharacter =new Vector3(0f, -0.055f, 0f); category = "Epic";
			break;
		case CarType.carNinjaCar1Type: carName = "NINJA BATTLE CAR"; carPrice = "$1.99"; carFileIndex =45; originOffsetForCharacter =new Vector3(0f, 0.042f, -0.234f); category = "Common";
			break;
		case CarType.carNinjaCar2Type: carName = "NINJA JEEP"; carPrice = "$1.99"; carFileIndex =46; originOffsetForCharacter =new Vector3(0f, -0.006f, 0f); category = "Rare";
			break;
		case CarType.carNinjaCar3Type: carName = "NINJA RACE CAR"; carPrice = "$2.99"; carFileIndex =47; originOffsetForCharacter =new Vector3(0f, 0.038f, -0.045f); category = "Epic";
			break;
		case CarType.carRobotCar1Type: carName = "ROBOT SUV"; carPrice = "$1.99"; carFileIndex =48; originOffsetForCharacter =new Vector3(0f, -0.042f, 0.050f); category = "Common";
			break;
		case CarType.carRobotCar2Type: carName = "ROBOT JEEP CAR"; carPrice = "$1.99"; carFileIndex =49; originOffsetForCharacter =new Vector3(0f, 0.096f, 0f); category = "Rare";
			break;
		case CarType.carRobotCar3Type: carName = "ROBOT SPORTY CAR"; carPrice = "$2.99"; carFileIndex =50; originOffsetForCharacter =new Vector3(0f, -0.085f, -0.181f); category = "Rare";
			break;
		case CarType.carRobotCar4Type: carName = "ROBOT CAR"; carPrice = "$2.99"; carFileIndex =51; originOffsetForCharacter =new Vector3(0f, -0.006f, 0.049f); category = "Epic";
			break;
		case CarType.carTurtleCarType: carName = "PILOT TURTLE CAR"; carPrice = "$2.99"; carFileIndex =52; originOffsetForCharacter =new Vector3(0f, 0.038f, 0f); category = "Epic";
			break;
		case CarType.carDuckCarType: carName = "DUCK CAR"; carPrice = "$2.99"; carFileIndex =53; originOffsetForCharacter =new Vector3(0f, 0.038f, 0f); category = "Epic";
			break;
		}
		
		savedCarString= "Car"+carFileIndex+"?savelocation=playerprefs";
		// Basic-level threshold for a car with no saved record; replaced below when one is found.
		nextCarLevelRequirement = 500;
		
		// Only progress, lock state, both levels and price come from the save; name, category,
		// offset and the social flags always come from the switch above. A stored price, such as
		// one set by SetLocalisedPrice, therefore wins over the hard-coded one.
		if(ES2.Exists(savedCarString))
		{
			CarClass loadedCar = ES2.Load<CarClass>(savedCarString);
			
			carScoreProgress = loadedCar.carScoreProgress;
			unlocked = loadedCar.unlocked;
			carLevel = loadedCar.carLevel;
			selectedCarLevel = loadedCar.selectedCarLevel;
			carPrice = loadedCar.carPrice;
			
			// The threshold is rebuilt from the loaded level with the same values IsCarUpgraded
			// assigns, so progress loaded at silver, say 700, is measured against 1000.
			switch(carLevel)
			{
			case CarLevel.carBasic: nextCarLevelRequirement = 500; break;
			case CarLevel.carSilver: nextCarLevelRequirement = 1000; break;
			case CarLevel.carGold: nextCarLevelRequirement = 100000; break;
			}
		}
	}

	public void SaveCar()
	{
		// Writes the whole component under the tag set in CreateNewCar.
		ES2.Save(this, savedCarString);

	}

	/// <summary>
	/// Moves up one level once progress reaches the threshold, sets the new level's threshold as
	/// CreateNewCar does, and saves. Leftover points above the threshold are dropped.
	/// </summary>
	public bool IsCarUpgraded()
	{
		if(carScoreProgress>=nextCarLevelRequirement)
		{
			// Promotes to the next enum ordinal; IncrementCarScoreBy returns before reaching here
			// when the car is already gold.
			carLevel = (CarLevel)((int)carLevel+1);
			// After basic the new level is silver and gets 1000; after silver it is gold and gets
			// 100000, the same values as the load switch.
			nextCarLevelRequirement = carLevel == CarLevel.carSilver ? 1000 : 100000;
			carScoreProgress = 0;
			SaveCar();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds points unless the car is gold, in which case nothing changes and false comes back.
	/// Example: basic with 450 plus 100 gives 550, which meets 500, so the car becomes silver with
	/// progress 0 and threshold 1000, and true is returned; plus 30 instead gives 480 and returns
	/// false.
	/// </summary>
	public bool IncrementCarScoreBy(int extraScore)
	{
		if(carLevel == CarLevel.carGold)
			return false;
		
		carScoreProgress+=extraScore;
		bool isUpgraded = IsCarUpgraded();
		// Saves even when no promotion happened; after a promotion the car is written twice, once
		// inside IsCarUpgraded and again here.
		SaveCar();


		return isUpgraded;
	}

	/// <summary>
	/// Replaces the shown price and saves it, so the next CreateNewCar restores it from the save
	/// instead of the hard-coded value.
	/// </summary>
	public void SetLocalisedPrice(string localisedPrice)
	{
		carPrice = localisedPrice;
		SaveCar();
	}
			
}
