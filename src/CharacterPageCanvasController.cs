/*
 * Drives the buttons of a character page and reacts when a collider enters its trigger: it shows
 * the entering object's name, plays its own audio source and passes that object's car type to
 * GameManager as the current selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class CharacterPageCanvasController : MonoBehaviour
{
	public Text CharacterName;
	public GameObject PlayButton;
	public GameObject BuyButton;
	public Button BuyUsingCoinButton;

	public Text CharacterPriceText;
	void Start ()
	{
		
	}

	/// <summary>
	/// The two setters mirror each other, showing either the play button alone or both buying
	/// buttons together.
	/// </summary>
	public void SetPlayButtonActive()
	{
		PlayButton.SetActive (true);
		BuyButton.SetActive (false);
		BuyUsingCoinButton.gameObject.SetActive (false);
	}

	public void SetBuyButtonActive()
	{
		PlayButton.SetActive (false);
		BuyButton.SetActive (true);
		BuyUsingCoinButton.gameObject.SetActive (true);

	}

	void OnTriggerEnter(Collider other)
	{
		Debug.Log("got into on canvas trigger enter");
		CharacterName.text = other.gameObject.name;
		Debug.Log("character tag is "+other.gameObject.tag);
		gameObject.GetComponent<AudioSource>().Play();

		GameManager.SetCarSelection((int)other.gameObject.GetComponent<CarClass>().carType);
	}

	void OnTriggerExit(Collider other)
	{
		Debug.Log("got into on canvas trigger enter");
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
