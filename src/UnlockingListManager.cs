using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps which cars and characters are locked and which unlocked, from their saved records.
/// </summary>
public class UnlockingListManager : MonoBehaviour {

	PlayerController player;

	List<int> lockedCars = new List<int>();
	List<int> unlockedCars = new List<int>();
	List<int> lockedCharacters = new List<int>();
	List<int> unlockedCharacters = new List<int>();

	public void SetPlayerInstance (PlayerController inputPlayer) {
		player = inputPlayer;
	}

	public void UpdateUnlockingList () {
		lockedCars.Clear();
		unlockedCars.Clear();
		lockedCharacters.Clear();
		unlockedCharacters.Clear();
		for (int i = 0; i < player.CarList.Count; i++) {
			CarClass car = new CarClass();
			car.CreateNewCar((CarClass.CarType)i);
			if (car.unlocked) {
				unlockedCars.Add(i);
			} else {
				lockedCars.Add(i);
			}
		}
		for (int i = 0; i < player.CharacterList.Count; i++) {
			CharacterClass character = new CharacterClass();
			character.CreateNewCharacter((CharacterClass.CharacterType)i);
			if (character.unlocked) {
				unlockedCharacters.Add(i);
			} else {
				lockedCharacters.Add(i);
			}
		}
	}

	/// <summary>
	/// How many cars and characters are still locked, so a chest can unlock one.
	/// </summary>
	public int GetNumberOfUnlockedAvailable () {
		return lockedCars.Count + lockedCharacters.Count;
	}

	/// <summary>
	/// Draws a random locked car or character and makes it, with its record, out of the player's
	/// lists; it starts on layer 15, seen only by the unlocking camera.
	/// </summary>
	public GameObject GetRandomiseObject () {
		int pick = Random.Range(0, lockedCars.Count + lockedCharacters.Count);
		GameObject drawn;
		if (pick < lockedCars.Count) {
			drawn = Instantiate(player.CarList[lockedCars[pick]]);
			drawn.AddComponent<CarClass>().CreateNewCar((CarClass.CarType)lockedCars[pick]);
		} else {
			int index = lockedCharacters[pick - lockedCars.Count];
			drawn = Instantiate(player.CharacterList[index]);
			CharacterClass characterClass = drawn.AddComponent<CharacterClass>();
			characterClass.CreateNewCharacter((CharacterClass.CharacterType)index);
			drawn.GetComponent<CharacterMovement>().SetCharacterStatInstance(characterClass);
		}
		drawn.layer = 15;
		for (int i = 0; i < drawn.transform.childCount; i++) {
			drawn.transform.GetChild(i).gameObject.layer = 15;
		}
		return drawn;
	}

	public int GetRandomCarToPlay () {
		return unlockedCars[Random.Range(0, unlockedCars.Count)];
	}

	public int GetRandomCharacterToPlay () {
		return unlockedCharacters[Random.Range(0, unlockedCharacters.Count)];
	}

	public void UnlockCarAndSave (int index) {
		lockedCars.Remove(index);
		if (!unlockedCars.Contains(index)) {
			unlockedCars.Add(index);
		}
	}

	public void UnlockCharacterAndSave (int index) {
		lockedCharacters.Remove(index);
		if (!unlockedCharacters.Contains(index)) {
			unlockedCharacters.Add(index);
		}
	}
}
