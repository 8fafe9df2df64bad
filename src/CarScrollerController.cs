/*
 * Reacts to a car item in the selection carousel touching a trigger. On entry it scales the item
 * up to 1.55 over 0.25 seconds with DOTween and sends the car's details and the right action
 * button to CarPageManager. On exit it scales the item back to 1.
 */
using UnityEngine;
using DG.Tweening;

public class CarScrollerController : MonoBehaviour
{

	private CarPageManager CarPageInstance;
	
	/// <summary>
	/// Must be called before OnTriggerEnter runs, which uses the manager without a null check.
	/// </summary>
	public void SetCarPageManager(CarPageManager instance)
	{
		CarPageInstance = instance;
	}
	
	void OnTriggerEnter(Collider other)
	{
		transform.DOScale(new Vector3(1.55f,1.55f,1.55f),0.25f);
		if(gameObject.name == "Random")
		{
			CarPageInstance.SetCarName("RANDOM");
			CarPageInstance.SetCategoryName(string.Empty);
			CarPageInstance.SetEditionName(CarClass.CarLevel.carBasic);
			CarPageInstance.ActivatePlayButton();
			// -1 marks the random choice; real cars use (int)carType, which is 0 or more.
			CarPageInstance.CurrentlySelectedCar = -1;
			CarPageInstance.SetMaterialButton();
			
		}else
		{
			CarPageInstance.SetCarName(gameObject.GetComponent<CarClass>().carName);
			CarPageInstance.SetEditionName(gameObject.GetComponent<CarClass>().selectedCarLevel);
			CarPageInstance.SetCategoryName(gameObject.GetComponent<CarClass>().category);
			CarPageInstance.SetCurrentCarObject(gameObject);
			CarPageInstance.CurrentlySelectedCar = (int)GetComponent<CarClass>().carType;
			CarPageInstance.currentSelectedCarClass = gameObject.GetComponent<CarClass>();
			if(GetComponent<CarClass>().unlocked)
			{
				CarPageInstance.ActivatePlayButton();
			}else
			{
				// A locked car shows the Facebook button first, then the Twitter button, and
				// otherwise a buy button with its stored price.
				if(GetComponent<CarClass>().facebook)
				{
					CarPageInstance.ActivateFacebookButton();
				}else if(GetComponent<CarClass>().twitter)
				{
					CarPageInstance.ActivateTwitterButton();
				}else
				{
					CarPageInstance.ActivateBuyButtonWithPrice(GetComponent<CarClass>().carPrice);
				}
			} 
			CarPageInstance.SetMaterialButton();
		}
		Debug.Log("got into collideee");
	}
	
	void OnTriggerExit(Collider other)
	{
		transform.DOScale(new Vector3(1f,1f,1f),0.25f);
		Debug.Log("got into collideee");
	}

}
