/*
 * Holds the catalogue data and saved progress of one playable character. CreateNewCharacter fills
 * fixed data per type, builds an ES2 tag from characterFileIndex and overlays any saved progress,
 * lock state, crown and price. Points go through IncrementCharacterScoreBy, which promotes the
 * crown through IsCharacterUpgraded and then saves. The class also keeps a reference to the
 * character's scene object, set and read through SetGameObject and GetGameObject.
 */
using UnityEngine;


public class CharacterClass : MonoBehaviour {
	
	
	/// <summary>
	/// Each member's ordinal matches the characterFileIndex that CreateNewCharacter gives it, and
	/// that index forms the save tag, so the order here decides which saved record a character
	/// reads.
	/// </summary>
	public enum CharacterType
	{
		dadCharacter,
		momCharacter,
		girlCharacter,
		boyCharacter,
		dogCharacter,
		dinoCharacter,
		ninjaCharacter,
		punkBoyCharacter,
		diceManCharacter,
		robotCharacter,
		turtleCharacter,
		kingKongCharacter,
		duckCharacter
	}; 
	
	
	/// <summary>
	/// Crowns rise in declared order, because IsCharacterUpgraded promotes by adding one to the
	/// underlying int.
	/// </summary>
	public enum CrownLevel
	{
		crownNone,
		crownWood,	
		crownBronze, 
		crownSilver, 
		crownGold
	};
	
	
	public CharacterType charType;
	public CrownLevel crownLevel;
	/// <summary>
	/// Thresholds are 250 with no crown, 500 at wood, 1000 at bronze, 2000 at silver and 100000 at
	/// gold.
	/// </summary>
	public int nextCrownRequirement;
	public string charName;
	public bool unlocked;
	public Vector3 originInCar; //This is used for offset calcualtions
	public int charScoreProgress;
	
	/// <summary>
	/// Scene object for this character, set from outside; CreateNewCharacter neither sets nor
	/// restores it.
	/// </summary>
	GameObject CharacterObject;
	string savedCharacterString;
	public string charPrice;
	public string category;
	public int characterFileIndex;
	public float fileVersion;
	
	public void CreateNewCharacter(CharacterType characterType)
	{
		charType = characterType;
		charScoreProgress = 0;
		unlocked = false;
		crownLevel = CrownLevel.crownNone;
		fileVersion=1f;
		// Default price, which dadCharacter keeps because its case sets none.
		charPrice = "$0.99";
		
		nextCrownRequirement = 250;
		
		switch(charType)
		{
		// The only character unlocked without a saved record.
		case CharacterType.dadCharacter: charName="CALM GARY"; unlocked = true; originInCar = new Vector3(0f, 0.42f, -0.023f); characterFileIndex =0; category="Common";
			break;
		case CharacterType.momCharacter: charName="PRETTY JULIE"; charPrice = "$0.99"; originInCar = new Vector3(0f, 0.42f, -0.023f); characterFileIndex =1; category="Common";
			break;
		case CharacterType.girlCharacter: charName="FUNNY SOPHIE"; charPrice = "$1.99"; originInCar = new Vector3(0f, 0.42f, -0.023f); characterFileIndex =2; category="Rare";
			break;
		case CharacterType.boyCharacter: charName="BRAVE SAMSON"; charPrice = "$1.99";  originInCar = new Vector3(0f, 0.42f, -0.023f); characterFileIndex =3; category="Rare";
			break;
		case CharacterType.dogCharacter: charName="CHEEKY BANDIT"; charPrice = "$2.99";  originInCar = new Vector3(0f, 0.42f, -0.023f); characterFileIndex =4; category="Epic";
			break;
		case CharacterType.dinoCharacter : charName="CUTE DINO"; charPrice = "$2.99"; originInCar = new Vector3(0f, 0.42f, 0.045f);  characterFileIndex =5; category="Common";
			break;
		case CharacterType.ninjaCharacter: charName="NINJA HERO"; charPrice = "$2.99"; originInCar = new Vector3(0f, 0.42f, 0.036f);  characterFileIndex =6; category="Rare";
			break;
		case CharacterType.punkBoyCharacter: charName="FUNKY BOY"; charPrice = "$2.99";  originInCar = new Vector3(0f, 0.42f, -0.023f); characterFileIndex =7; category="Rare";
			break;
		case CharacterType.diceManCharacter: charName="DICE MAN"; charPrice = "$2.99";  originInCar = new Vector3(0f, 0.42f, -0.023f); characterFileIndex =8; category="Epic";
			break;
		case CharacterType.robotCharacter: charName="HAPPY ROBOT"; charPrice = "$2.99";  originInCar = new Vector3(0f, 0.42f, 0.026f); characterFileIndex =9; category="Rare";
			break;
		case CharacterType.turtleCharacter: charName="PILOT TURTLE"; charPrice = "$2.99";  originInCar = new Vector3(0f, 0.42f, 0.026f); characterFileIndex =10; category="Rare";
			break;
		case CharacterType.kingKongCharacter: charName="ROYAL KONG"; charPrice = "$2.99";  originInCar = new Vector3(0f, 0.42f, 0.01f); characterFileIndex =11; category="Rare";
			break;
		case CharacterType.duckCharacter: charName="DANCING DUCK"; charPrice = "$2.99";  originInCar = new Vector3(0f, 0.42f, 0.01f); characterFileIndex =12; category="Epic";
			break;
		}
		
		savedCharacterString= "Char"+characterFileIndex+"?savelocation=playerprefs";
		
		if(ES2.Exists(savedCharacterString))
		{
			CharacterClass loadedCharacter = ES2.Load<CharacterClass>(savedCharacterString);
			
			charScoreProgress = loadedCharacter.charScoreProgress;
			unlocked = loadedCharacter.unlocked;
			crownLevel = loadedCharacter.crownLevel;
			charPrice = loadedCharacter.charPrice;
			
			// There is no case for crownNone, so that crown keeps the 250 set earlier; the other
			// cases give the same values that the doubling in IsCharacterUpgraded reaches.
			switch(crownLevel)
			{
			case CrownLevel.crownWood: nextCrownRequirement = 500; break;
			case CrownLevel.crownBronze: nextCrownRequirement = 1000; break;
			case CrownLevel.crownSilver: nextCrownRequirement = 2000; break;
			case CrownLevel.crownGold: nextCrownRequirement = 100000; break;
			}
		}
	}
	
	public void SaveCharacter()
	{
		ES2.Save (this, savedCharacterString);
	}
	
	/// <summary>
	/// Unlike IsCarUpgraded, this does not save; the caller saves. The threshold doubles for the
	/// new crown, as CreateNewCharacter sets it, and gold's is out of reach.
	/// </summary>
	public bool IsCharacterUpgraded()
	{
		if(charScoreProgress>=nextCrownRequirement)
		{
			crownLevel = (CrownLevel)((int)crownLevel+1);
			nextCrownRequirement = crownLevel == CrownLevel.crownGold ? 100000 : nextCrownRequirement * 2;
			charScoreProgress = 0;
			Debug.Log("increase crown got to "+crownLevel);
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// Saves the new price, so CreateNewCharacter restores it from the save instead of the
	/// hard-coded one.
	/// </summary>
	public void SetLocalisedPrice(string localisedPrice)
	{
		charPrice = localisedPrice;
		SaveCharacter();
	}
	
	/// <summary>
	/// Adds points unless the crown is gold, then promotes and saves. Example: bronze with 900 of
	/// 1000 plus 150 gives 1050, so the crown becomes silver with progress 0 and threshold 2000,
	/// one save follows, and true is returned; plus 50 instead gives 950 and returns false.
	/// </summary>
	public bool IncrementCharacterScoreBy(int extraScore)
	{
		
		if(crownLevel == CrownLevel.crownGold)
			return false;
		
		Debug.Log("char got into increment char score by "+extraScore);
		charScoreProgress +=extraScore;
		bool isUpgraded = IsCharacterUpgraded();
		SaveCharacter();
		
		return isUpgraded;
	}
	
	
	
	public GameObject GetGameObject()
	{
		return CharacterObject;
	}
	
	public void SetGameObject(GameObject characterGameObject)
	{
		CharacterObject = characterGameObject;
	}
	
	
}
