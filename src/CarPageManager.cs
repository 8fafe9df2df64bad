/*
 * Runs the car page for the car currently centred, which callers set through CurrentlySelectedCar,
 * currentSelectedCarClass and SetCurrentCarObject before the buttons act. Only one of the play,
 * share and buy buttons is active at a time, and the edition buttons follow the level the car has
 * reached. Unlocking, whether after a purchase or a share, saves through GameManager, brings the
 * car alive in the scroll list and switches the page to play.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The car page: what the car in the centre shows (name, edition, category, the button that fits
/// it and the editions it has reached) and the handlers of those buttons.
/// </summary>
public class CarPageManager : MonoBehaviour
{
	public Text CarName;
	public Text EditionName;
	public Text CategoryName;
	public GameObject PlayButton;
	public GameObject FacebookButton;
	public GameObject TwitterButton;
	public GameObject BuyButton;
	public Text PriceLabel;
	public GameObject BasicEditionButton;
	public GameObject SilverEditionButton;
	public GameObject GoldEditionButton;
	public ScrollContentGenerator scrollContentGenerator;
	public SceneContainer sceneContainer;

	public int CurrentlySelectedCar;
	public CarClass currentSelectedCarClass;
	private GameObject currentCarObject;

	public void SetCarName(string carName)
	{
		CarName.text = carName;
	}

	public void SetCategoryName(string category)
	{
		CategoryName.text = category;
	}

	public void SetEditionName(CarClass.CarLevel level)
	{
		switch (level)
		{
			case CarClass.CarLevel.carSilver:
				EditionName.text = "Silver Edition";
				break;
			case CarClass.CarLevel.carGold:
				EditionName.text = "Gold Edition";
				break;
			default:
				// The basic level, or any level other than silver and gold, shows no edition text.
				EditionName.text = string.Empty;
				break;
		}
	}

	public void SetCurrentCarObject(GameObject car)
	{
		currentCarObject = car;
	}

	/// <summary>
	/// Each button is active only when it is the one passed, so passing null hides all four.
	/// </summary>
	void ShowOnly(GameObject button)
	{
		PlayButton.SetActive(button == PlayButton);
		FacebookButton.SetActive(button == FacebookButton);
		TwitterButton.SetActive(button == TwitterButton);
		BuyButton.SetActive(button == BuyButton);
	}

	public void ActivatePlayButton()
	{
		ShowOnly(PlayButton);
	}

	public void ActivateFacebookButton()
	{
		ShowOnly(FacebookButton);
	}

	public void ActivateTwitterButton()
	{
		ShowOnly(TwitterButton);
	}

	public void ActivateBuyButtonWithPrice(string price)
	{
		PriceLabel.text = price;
		ShowOnly(BuyButton);
	}

	/// <summary>
	/// An edition button for each edition the car in the centre has reached; none for Random.
	/// </summary>
	public void SetMaterialButton()
	{
		// A negative index or a missing CarClass hides all three edition buttons. Otherwise, for
		// an unlocked car, the silver and gold buttons show only when carLevel's value reaches
		// theirs.
		bool isCar = CurrentlySelectedCar >= 0 && currentSelectedCarClass != null;
		int reached = isCar ? (int)currentSelectedCarClass.carLevel : -1;
		BasicEditionButton.SetActive(isCar && currentSelectedCarClass.unlocked);
		SilverEditionButton.SetActive(isCar && currentSelectedCarClass.unlocked && reached >= (int)CarClass.CarLevel.carSilver);
		GoldEditionButton.SetActive(isCar && currentSelectedCarClass.unlocked && reached >= (int)CarClass.CarLevel.carGold);
	}

	public void PlayWithSelectedCar()
	{
		GameManager.SetCarSelection(CurrentlySelectedCar);
		GameManager.StaticRestart();
	}

	/// <summary>
	/// Shows and saves an edition the car has reached.
	/// </summary>
	public void SetCarEdition(int level)
	{
		// A level above the one reached is ignored, as is a call with no car selected.
		if (currentSelectedCarClass == null || level > (int)currentSelectedCarClass.carLevel)
		{
			return;
		}
		currentSelectedCarClass.selectedCarLevel = (CarClass.CarLevel)level;
		currentSelectedCarClass.SaveCar();
		// The level also serves as an index into CarMaterialList, whose order must follow the
		// CarLevel values.
		currentCarObject.GetComponent<CarMovement>().SetCarMaterial(sceneContainer.CarMaterialList[level]);
		SetEditionName((CarClass.CarLevel)level);
	}

	public void BuyCar()
	{
		UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFinished;
		// The product id ends with the file index plus one: for example, carFileIndex 0 gives the
		// suffix car1.
		UM_InAppPurchaseManager.Client.Purchase("com.lorbetro.bridgerider.car" + (currentSelectedCarClass.carFileIndex + 1));
	}

	void OnPurchaseFinished(UM_PurchaseResult result)
	{
		// The handler unsubscribes first, so it answers only the purchase that subscribed it.
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFinished;
		if (result.isSuccess)
		{
			UnlockCurrentCar();
		}
		else
		{
			Debug.Log("Product " + result.product.id + " purchase Failed");
		}
	}

	public void ShareToFacebook()
	{
		UM_ShareUtility.ShareMedia(currentSelectedCarClass.carName, "I unlocked the " + currentSelectedCarClass.carName, null);
		UnlockCurrentCar();
	}

	public void ShareToTwitter()
	{
		UM_ShareUtility.ShareMedia(currentSelectedCarClass.carName, "I unlocked the " + currentSelectedCarClass.carName, null);
		UnlockCurrentCar();
	}

	void UnlockCurrentCar()
	{
		// The car is saved as unlocked before the scroll list and buttons are refreshed, since
		// SetMaterialButton reads currentSelectedCarClass.unlocked.
		GameManager.UnlockCarAndSave(currentSelectedCarClass.carFileIndex);
		scrollContentGenerator.MakeCarAlive(currentSelectedCarClass.carFileIndex);
		ActivatePlayButton();
		SetMaterialButton();
	}
}
