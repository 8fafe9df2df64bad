/*
 * Fills five price labels from saved PlayerPrefs strings and starts a store purchase for a chosen
 * coin pack. When the store reports back, it credits coins through the CanvasController and logs
 * an analytics event. SetCanvasInstance must be called before PurchaseCoins, since both methods
 * use that reference.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class BuyCoinPageController : MonoBehaviour {

	CanvasController canvasInstance;
	public Text BuyCoin1;
	public Text BuyCoin2;
	public Text BuyCoin3;
	public Text BuyCoin4;
	public Text BuyCoin5;

	// Use this for initialization
	void Awake () {
		BuyCoin1.text = PlayerPrefs.GetString("com.lorbetro.bridgerider.buycoin1a");
		BuyCoin2.text = PlayerPrefs.GetString("com.lorbetro.bridgerider.buycoin2");
		BuyCoin3.text = PlayerPrefs.GetString("com.lorbetro.bridgerider.buycoin3");
		BuyCoin4.text = PlayerPrefs.GetString("com.lorbetro.bridgerider.buycoin4");
		BuyCoin5.text = PlayerPrefs.GetString("com.lorbetro.bridgerider.buycoin5");
	}

	public void SetCanvasInstance(CanvasController instance) {
		canvasInstance = instance;
	}

	public void PurchaseCoins(int buyCoinIndex) {
			
		canvasInstance.PlayTapSFX();
		// The handler is subscribed on each purchase and unsubscribes itself when the flow
		// finishes.
		UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
		// For example, index 3 gives the id ending in buycoin3, which the handler turns into 1000
		// coins.
		string productId = "com.lorbetro.bridgerider.buycoin" + buyCoinIndex;
		UM_InAppPurchaseManager.Client.Purchase(productId);
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
	}

	//All store operations are complete
	void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;

		// A successful id that matches none of the five branches grants no coins but is still sent
		// to analytics.
		if(result.isSuccess) {
			if(result.product.id == "com.lorbetro.bridgerider.buycoin1") {
				canvasInstance.GiveCoins(250);
			}
			else if(result.product.id == "com.lorbetro.bridgerider.buycoin2") {
				canvasInstance.GiveCoins(500);
			}
			else if(result.product.id == "com.lorbetro.bridgerider.buycoin3") {
				canvasInstance.GiveCoins(1000);
			}
			else if(result.product.id == "com.lorbetro.bridgerider.buycoin4") {
				canvasInstance.GiveCoins(2500);
			}
			else if(result.product.id == "com.lorbetro.bridgerider.buycoin5") {
				canvasInstance.GiveCoins(5000);
			}

			//Analytics event goes Here
			string myEvent = "BuyMoreCoin";
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("CoinPurchased is ", result.product.id);
			Analytics.CustomEvent(myEvent, parameters);

			Debug.Log("Product test me "+result.product.id);
		} else {
			Debug.Log("Product "+result.product.id+" purchase Failed");
		}

		// Runs on success and failure alike, ending the spinner started in PurchaseCoins.
		Handheld.StopActivityIndicator();
	}
}
