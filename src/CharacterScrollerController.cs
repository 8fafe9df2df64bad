using UnityEngine;
using DG.Tweening;

public class CharacterScrollerController : MonoBehaviour
{

	private CharacterPageManager CharacterPageInstance;

	public void SetCharacterPageManager(CharacterPageManager instance)
	{
		CharacterPageInstance = instance;
	}

	/// <summary>
	/// Fires when a character enters the page's centre trigger: it grows the character and points
	/// the page at it. The tile named "Random" plays a random character, -1.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		transform.DOScale(new Vector3(2.2f, 2.2f, 2.2f), 0.25f);
		if (gameObject.name == "Random")
		{
			CharacterPageInstance.SetCharacterName("RANDOM");
			CharacterPageInstance.SetCategoryName(string.Empty);
			CharacterPageInstance.ActivatePlayButton();
			CharacterPageInstance.CurrentlySelectedCharacter = -1;
		}
		else
		{
			CharacterClass characterClass = GetComponent<CharacterClass>();
			CharacterPageInstance.SetCharacterName(characterClass.charName);
			CharacterPageInstance.SetCategoryName(characterClass.category);
			CharacterPageInstance.CurrentlySelectedCharacter = (int)characterClass.charType;
			CharacterPageInstance.currentSelectedCharacterClass = characterClass;
			if (characterClass.unlocked)
			{
				CharacterPageInstance.ActivatePlayButton();
			}
			else
			{
				CharacterPageInstance.ActivateBuyButtonWithPrice(characterClass.charPrice);
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		transform.DOScale(Vector3.one, 0.25f);
	}
}
