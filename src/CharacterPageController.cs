/*
 * Controls a character selection page. It switches between the page and the HUD canvas, loads the
 * Theme scene to play, and gives feedback for coin and store purchases. It also maps character
 * names to numeric indexes. Showing the page turns on the canvas controller object that reports
 * which character is selected, and hiding it turns the HUD back on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class CharacterPageController : MonoBehaviour
{
	public Text MainCoinHUD;
	public GameObject Coin;
	public GameObject HUDCanvas;

	public CharacterPageCanvasController Collider;
	public PanelObjectController CharacterPanel;
	public Text BuyButton;
	public GameObject CharacterPage;
	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Turns on the selection collider object and this page while hiding the HUD; setActiveOff
	/// turns the HUD back on but switches off CharacterPage rather than this object.
	/// </summary>
	public void setActiveOn()
	{
		Collider.gameObject.SetActive (true);	
		gameObject.SetActive (true);
		HUDCanvas.SetActive (false);
	}


	public void PlayWithCharacter () {
		
		SceneManager.LoadScene ("Theme");
	}

	public void PurchaseCharacterUsingCoin()
	{
		// Two yoyo loops scale the coin up to 1.5 over 0.2 s and back down, a 0.4 s pulse that
		// changes no coin count.
		Coin.transform.DOScale (1.5f, 0.2f).SetLoops(2,LoopType.Yoyo);
	}

	public void PurchaseCharacter()
	{
		// Sets the small Android style before starting the device activity indicator, so the style
		// is already in place when it appears.
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator ();
	}
	private void MakeCharacterAlive(int CharacterToMakeAlive)
	{
	
	}

	/// <summary>
	/// Matches the name exactly and case-sensitively against 38 fixed names and returns 1 to 38 in
	/// listing order. Anything else, including null or a lowercase name, falls through to 0, so
	/// "Frog" gives 5 but "frog" gives 0.
	/// </summary>
	int GetCharacterIndex (string CharacterName)
	{
		// вернем соотв индекс
		if (CharacterName == "Monkey")
		{
			return 1;
		}

		if (CharacterName == "Turtle")
		{
			return 2;
		}

		if (CharacterName == "PinkBird")
		{
			return 3;
		}

		if (CharacterName == "Squirrel")
		{
			return 4;
		}
		if (CharacterName == "Frog")
		{
			return 5;
		}
		if (CharacterName == "Bear")
		{
			return 6;
		}
		if (CharacterName == "Bee")
		{
			return 7;
		}
		if (CharacterName == "Chicken")
		{
			return 8;
		}
		if (CharacterName == "RedBird")
		{
			return 9;
		}
		if (CharacterName == "Rabbit")
		{
			return 10;
		}
		if (CharacterName == "Santa")
		{
			return 11;
		}
		if (CharacterName == "PanicBoy")
		{
			return 12;
		}
		if (CharacterName == "Koala")
		{
			return 13;
		}
		if (CharacterName == "Panda")
		{
			return 14;
		}
		if (CharacterName == "Piggy")
		{
			return 15;
		}
		if (CharacterName == "Penguin")
		{
			return 16;
		}
		if (CharacterName == "Dog")
		{
			return 17;
		}
		if (CharacterName == "Cow")
		{
			return 18;
		}

		if (CharacterName == "Kitty")
		{
			return 19;
		}
		if (CharacterName == "Classic")
		{
			return 20;
		}
		if (CharacterName == "ChineseDragon")
		{
			return 21;
		}
		if (CharacterName == "ChineseMonkey")
		{
			return 22;
		}
		if (CharacterName == "Lampion")
		{
			return 23;
		}
		if (CharacterName == "MoneyMachine")
		{
			return 24;
		}
		if (CharacterName == "Perfume")
		{
			return 25;
		}
		if (CharacterName == "LuxuryGift")
		{
			return 26;
		}
		if (CharacterName == "LovelyGift") 
		{
			return 27;
		}
		if (CharacterName == "BlushingCupid") 
		{
			return 28;
		}
		if (CharacterName == "BeatingHeart") 
		{
			return 29;
		}
		if (CharacterName == "BerryCandy") 
		{
			return 30;
		}
		if (CharacterName == "ChewyCandy") 
		{
			return 31;
		}
		if (CharacterName == "Chocolate") 
		{
			return 32;
		}
		if (CharacterName == "DashDino") 
		{
			return 33;
		}
		if (CharacterName == "ClumsySnowman") 
		{
			return 34;
		}
		if (CharacterName == "QuietSheep") 
		{
			return 35;
		}
		if (CharacterName == "HappyZebra") 
		{
			return 36;
		}
		if (CharacterName == "KingKong") 
		{
			return 37;
		}
		if (CharacterName == "ScaryBat") 
		{
			return 38;
		}
		return 0;
	}
	public void setActiveOff()
	{
		HUDCanvas.SetActive (true);
		CharacterPage.SetActive (false);
	}
	void Update ()
	{
	}
}
