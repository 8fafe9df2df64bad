/*
 * Runs the character page. CharacterScrollerController fills in the name, category,
 * CurrentlySelectedCharacter and currentSelectedCharacterClass, and picks the play button or the
 * buy button with its price. Play hands the index to GameManager and restarts, with -1 meaning
 * random. Buy listens for the store's purchase answer and asks for a product. The answer handler
 * always unsubscribes, and only on success unlocks and saves the character, calls
 * MakeCharacterAlive and shows Play.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The character page: what the character in the centre shows (name, category, play or buy) and
/// the handlers of those buttons.
/// </summary>
public class CharacterPageManager : MonoBehaviour
{
	public Text CharacterName;
	public Text CategoryName;
	public GameObject PlayButton;
	public GameObject BuyButton;
	public Text PriceLabel;
	public ScrollCharacterGenerator scrollCharacterGenerator;

	public int CurrentlySelectedCharacter;
	public CharacterClass currentSelectedCharacterClass;

	public void SetCharacterName(string characterName)
	{
		CharacterName.text = characterName;
	}

	public void SetCategoryName(string category)
	{
		CategoryName.text = category;
	}

	public void ActivatePlayButton()
	{
		PlayButton.SetActive(true);
		BuyButton.SetActive(false);
	}

	public void ActivateBuyButtonWithPrice(string price)
	{
		PriceLabel.text = price;
		PlayButton.SetActive(false);
		BuyButton.SetActive(true);
	}

	public void PlayWithSelectedCharacter()
	{
		GameManager.SetCharacterSelection(CurrentlySelectedCharacter);
		GameManager.StaticRestart();
	}

	public void BuyCharacter()
	{
		UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFinished;
		// Only a non-random tile sets currentSelectedCharacterClass. Product numbers count from 1,
		// so characterFileIndex 0 buys the product ending in "character1".
		UM_InAppPurchaseManager.Client.Purchase("com.lorbetro.bridgerider.character" + (currentSelectedCharacterClass.characterFileIndex + 1));
	}

	void OnPurchaseFinished(UM_PurchaseResult result)
	{
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFinished;
		if (result.isSuccess)
		{
			int index = currentSelectedCharacterClass.characterFileIndex;
			GameManager.UnlockCharacterAndSave(index);
			scrollCharacterGenerator.MakeCharacterAlive(index);
			ActivatePlayButton();
		}
		else
		{
			Debug.Log("Product " + result.product.id + " purchase Failed");
		}
	}
}
