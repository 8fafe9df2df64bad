/*
 * Builds the player's car and character from prefab lists indexed by type enums, seats the
 * character inside the car and saves both, then fronts their stats and movement components for
 * other code. CreateNew must run first, since the other members read the fields it sets. The fall
 * methods return their tween duration so callers can wait that long.
 */
using UnityEngine;
using System.Runtime.Remoting;
using System.Collections.Generic;
using DG.Tweening;

using UnityEngine.Advertisements;

public class PlayerController : MonoBehaviour {

	CharacterClass characterStats;
	CharacterMovement characterMovement;

	CarClass carStats;
	CarMovement carMovement;

	GameObject carObject;
	GameObject characterObject;


	ParticleSystem carParticle;

	public Camera cameraAssist;


	public Material blackAndWhite;
	public Material carGameMaterial;
	public List<GameObject> CharacterList;
	public List<GameObject> CarList;
	public List<GameObject> CarParticleList;

	public List<Sprite> CharacterColorUIList;
	public List<Sprite> CarBasicUIList;
	public List<Sprite> CarSilverUIList;
	public List<Sprite> CarGoldUIList;

	public List<Color> categoryColorList;

	private string savedCharacterString;
	private string savedCarString;

	/// <summary>
	/// Crown levels map from none at 3 up to gold at 7; any other value also gives 3.
	/// </summary>
	public int GetMaxScoreMultiplier(){
		
		switch (characterStats.crownLevel) {
		case CharacterClass.CrownLevel.crownNone:
			return 3;
		case CharacterClass.CrownLevel.crownWood:
			return 4;
		case CharacterClass.CrownLevel.crownBronze:
			return 5;
		case CharacterClass.CrownLevel.crownSilver:
			return 6;
		case CharacterClass.CrownLevel.crownGold:
			return 7;
		}

		return 3;

	}

	public void SetCarMaterial(SceneContainer sceneContainer){

		// The material list is indexed by the selected car level, so its order must follow that
		// enum.
		carMovement.SetCarMaterial (sceneContainer.CarMaterialList [(int)carStats.selectedCarLevel]);
	}

	public CarClass.CarLevel GetSelectedCarLevel(){
		return carStats.selectedCarLevel;
	}

	public CarClass.CarLevel GetCarLevel(){
		return carStats.carLevel;
	}

	public void ResetPlayerToLookAt(){
		characterMovement.ResetSetLookingAt ();
	}

	public void SetPlayerToLookAndPanTo(GameObject objectToLookAt){
		characterMovement.SetLookingAt (objectToLookAt);
	}

	public void CreateNew( CharacterClass.CharacterType characterType, CarClass.CarType carType ){
		
		// The prefab lists are indexed by enum value, so their order must match CarType and
		// CharacterType.
		carObject = Instantiate (CarList[(int)carType].gameObject);
		carObject.AddComponent<CarClass>();
		carStats = carObject.GetComponent<CarClass> ();
		carMovement = carObject.GetComponent <CarMovement> ();


		carObject.AddComponent<Rigidbody>();
		carObject.GetComponent<Rigidbody>().mass = 100;


		// CarClass is added to the fresh copy before CreateNewCar fills in its stats.
		carStats.CreateNewCar(carType);


		characterObject = Instantiate (CharacterList[(int)characterType].gameObject);
		characterObject.AddComponent<CharacterClass> ();
		characterStats = characterObject.GetComponent<CharacterClass> ();
		characterStats.CreateNewCharacter (characterType);
		characterStats.gameObject.layer = 10;
		characterMovement = characterObject.GetComponent<CharacterMovement> ();
		// Parented to the car so it moves with it; the offset combines the character's seat origin
		// with the car's offset for the character.
		characterObject.transform.parent = carObject.transform;
		characterObject.transform.localPosition = characterStats.originInCar + carStats.originOffsetForCharacter;



		// Saved only after both objects are fully set up.
		characterStats.SaveCharacter ();
		carStats.SaveCar ();

		characterMovement.SetCharacterStatInstance(characterStats);
		characterMovement.ShowCrown ();


	}

	public int GetCurrentCarScore(){
		
		return carStats.carScoreProgress;
		
	}

	public int GetCurrentCharacterScore(){
		
		return characterStats.charScoreProgress;
		
	}

	public bool IsCarUpgraded(){
		
		return carStats.IsCarUpgraded();
		
	}

	public bool IsCharacterUpgraded(){
		
		return characterStats.IsCharacterUpgraded();
		
	}

	public bool IncrementCharacterScoreBy( int extraScore ){
		
		Debug.Log ("Player got into increment char score by " + extraScore); 
		return characterStats.IncrementCharacterScoreBy(extraScore);
		
	}

	public GameObject GetCharacter(){

		return characterObject;

	}

	public bool IncrementCarScoreBy( int extraScore ){
		
		return carStats.IncrementCarScoreBy(extraScore);
		
	}

	public GameObject GetCarObject(){

		return carObject;

	}

	public CharacterClass GetCharacterClass(){

		// Looks the component up again instead of using the cached characterStats field.
		return characterObject.GetComponent<CharacterClass> ();

	}

	public void SetAllowHorn(bool allowHorn){
		carMovement.SetAllowHorn (allowHorn);
	}

	public void MovePlayerForward(){
		carMovement.Drive ();
	}

	/// <summary>
	/// Also resets the character's expression to normal.
	/// </summary>
	public void StopPlayer(){
		carMovement.StopDriving ();
		characterMovement.ShowNormal ();
	}

	public void ShowCharacterCrying(){

		characterMovement.ShowCrying ();

	}

	public void ShowCharacterHappyFromContinue(bool shouldPlaySFX){

		characterMovement.ShowHappyFromContinue (shouldPlaySFX);

	}

	public void ShowCharacterIdleForEndGame(){

		characterMovement.ShowIdleForEndGame ();

	}

	public void Fail(){
	}

	public void ShowPlayerPanic(){
		characterMovement.ShowPanic ();
	}

	public void ShowHappy(){
		characterMovement.ShowHappy ();
	}

	public void Rotate(float Rotation){
		carMovement.RotateCar (Rotation);
	}

	/// <summary>
	/// The character is unparented first so the car drops 10 units on its own; driving stops only
	/// when the tween completes.
	/// </summary>
	public float MakeCarFall(){

		float duration = 0.5f;

		characterObject.transform.parent = null;



		// Blendable, so this move combines with other blendable tweens on the car.
		carObject.transform.DOBlendableMoveBy (new Vector3 (0f, -10f, 0f), duration).OnComplete (delegate() {
			
			carMovement.StopDriving();
			
		});

		return duration;
	}

	/// <summary>
	/// Drops only the character 10 units over 0.5 s and plays its falling sound.
	/// </summary>
	public float MakeCharacterFall(){

		float duration = 0.5f;

		characterMovement.playFallingSFX ();
		characterObject.transform.DOBlendableMoveBy (new Vector3 (0f, -10f, 0f), duration);

		return duration;
	}

	public void HornCar(){
		carMovement.Horn ();
	}
		
		
	/// <summary>
	/// Starts the panic pose and returns a fixed 0.5 s for callers to wait; no tween is tied to
	/// this value.
	/// </summary>
	public float MakeCharacterArmAndLegPanic(){
		
		float duration = 0.5f;

		characterMovement.MakeArmAndLegPanic ();

		return duration;
		
	}


}
