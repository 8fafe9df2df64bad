/*
 * Plays two reveal sequences: a chest that opens to show a car or character, and a character
 * gaining a new crown with a higher score multiplier. The chest path fills in the titles and the
 * chest's unlock sound and pops the chest in. OpenTheChest then hands the item to ChestController,
 * saves it if asked, and starts PlayConfetti, which later shows the titles and enables the
 * canvas's unlocking UI. The crown path runs StartAnimatingCharacter, then
 * startAnimatingCurrentCrown when a crown already exists, then the timed startAnimatingNewCrown
 * coroutine. objectToUnlock and its flag carry state between the start, open and play calls, and
 * SetCanvas must run before either coroutine reaches its UI step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class UnlockingController : MonoBehaviour
{
	public GameObject character;
	public GameObject currentCrown;
	public GameObject newCrown;
	public GameObject scoreMultiplier;
	/// <summary>
	/// Set from the starting crown and raised by one near the end of the crown animation; a bronze
	/// start shows x4, then x5.
	/// </summary>
	private int scoreMult;
	public TextMeshProUGUI scoreMultiplierLabel;
	public ParticleSystem crownParticle;
	public ParticleSystem confettiBlast;
	public ParticleSystem highlightUnlockingItems;
	public TextMeshProUGUI Row1Title;
	public TextMeshProUGUI Row2Title;
	public TextMeshProUGUI Comments;
	public GameObject chest;
	/// <summary>
	/// Set by both start methods and read by OpenTheChest and PlayWithNewUnlockedObject; the flag
	/// below picks CarClass or CharacterClass.
	/// </summary>
	private GameObject objectToUnlock;
	private bool objectToUnlockIsACharacter;
	private CanvasController canvasInstance;
	/// <summary>
	/// Needs at least three entries: 0 for Common, 1 for Rare, 2 for anything else.
	/// </summary>
	public List<Color> categoryColorList;

	public AudioClip raySFX;
	public AudioClip newCrownDone;
	public AudioClip confettiSFX;
	public AudioClip appearSFX;
	public AudioClip newUnlock;
	public AudioClip duplicateUnlock;


	/// <summary>
	/// Both start at zero scale on every enable, so they can be scaled up into view.
	/// </summary>
	void OnEnable()
	{
		character.transform.localScale = Vector3.zero;
		chest.transform.localScale = Vector3.zero;
	}

	public void SetCanvas(CanvasController canvas)
	{
		canvasInstance = canvas;
	}

	private Color GetColorForCategory(string category)
	{
		// Exact string match; any other category, null included, gets the third color.
		if (category == "Common")
		{
			return categoryColorList[0];
		}
		else if (category == "Rare")
		{
			return categoryColorList[1];
		}
		else
		{
			return categoryColorList[2];
		}
	}

	public void StartUnlockingChestForCharacter(GameObject character)
	{
		objectToUnlockIsACharacter = true;
		objectToUnlock = character;
		// Puts the item where the chest lands, faces it to y 180 with other angles kept, and
		// starts it at zero scale.
		objectToUnlock.transform.position = new Vector3(0, 0, -1);
		Vector3 rotation = objectToUnlock.transform.rotation.eulerAngles;
		rotation.y = 180.0f;
		objectToUnlock.transform.rotation = Quaternion.Euler(rotation);

		objectToUnlock.transform.localScale = Vector3.zero;

		CharacterClass characterClass = objectToUnlock.GetComponent<CharacterClass>();
		Row1Title.text = characterClass.charName;
		Row2Title.text = characterClass.category;
		Row2Title.color = GetColorForCategory(characterClass.category);

		// Comments.text also decides later whether PlayConfetti bursts confetti.
		if (characterClass.unlocked)
		{
			chest.GetComponent<ChestController>().unlockSound = duplicateUnlock;
			Comments.text = "try again";
		}
		else
		{
			Comments.text = "NEW!";
			chest.GetComponent<ChestController>().unlockSound = newUnlock;
		}


		// Hidden until ShowTitle scales them back up.
		Row1Title.transform.localScale = Vector3.zero;
		Row2Title.transform.localScale = Vector3.zero;
		Comments.transform.localScale = Vector3.zero;

		// One jump of height 1 over 0.25 s, running alongside the scale-up.
		chest.transform.DOJump(new Vector3(0, 0, -1), 1, 1, 0.25f);
		chest.transform.DOScale(Vector3.one, 0.25f);
		gameObject.GetComponent<AudioSource>().PlayOneShot(appearSFX);
	}

	public void StartAnimatingChest(bool shouldOpenImmediate, GameObject car)
	{
		objectToUnlockIsACharacter = false;
		objectToUnlock = car;
		objectToUnlock.transform.position = new Vector3(0, 0, -1);
		Vector3 rotation = objectToUnlock.transform.rotation.eulerAngles;
		rotation.y = 180.0f;
		objectToUnlock.transform.rotation = Quaternion.Euler(rotation);

		objectToUnlock.transform.localScale = Vector3.zero;

		CarClass carClass = objectToUnlock.GetComponent<CarClass>();
		Row1Title.text = carClass.carName;
		Row2Title.text = carClass.category;
		Row2Title.color = GetColorForCategory(carClass.category);

		if (carClass.unlocked)
		{
			Comments.text = "try again";
			chest.GetComponent<ChestController>().unlockSound = duplicateUnlock;
		}
		else
		{
			Comments.text = "NEW!";
			chest.GetComponent<ChestController>().unlockSound = newUnlock;
		}

		// Car level overrides the second title: basic clears it, and silver or gold names the
		// edition and forces "NEW!", even for an owned car. Other levels keep the category.
		if (shouldOpenImmediate)
		{
			switch (objectToUnlock.GetComponent<CarClass>().carLevel)
			{
				case CarClass.CarLevel.carBasic:
					Row2Title.text = string.Empty;
					break;
				case CarClass.CarLevel.carSilver:
					Row2Title.text = "Silver Edition";
					Comments.text = "NEW!";
					break;
				case CarClass.CarLevel.carGold:
					Row2Title.text = "Gold Edition";
					Comments.text = "NEW!";
					break;
				default:
					break;
			}
		}

		Row1Title.transform.localScale = Vector3.zero;
		Row2Title.transform.localScale = Vector3.zero;
		Comments.transform.localScale = Vector3.zero;

		chest.transform.DOJump(new Vector3(0, 0, -1), 1, 1, 0.25f);


		if (shouldOpenImmediate)
		{
			// Chosen again because the switch may have changed Comments.text to "NEW!".
			chest.GetComponent<ChestController>().unlockSound = Comments.text == "NEW!" ? newUnlock : duplicateUnlock;
			// Opens only once the chest has fully scaled in, without saving.
			chest.transform.DOScale(Vector3.one, 0.25f).OnComplete(() =>
			   {
				   OpenTheChest(false);
			   });
		}
		else
		{
			chest.transform.DOScale(Vector3.one, 0.25f);
		}

		gameObject.GetComponent<AudioSource>().PlayOneShot(appearSFX);

	}

	public void OpenTheChest(bool shouldSaveObject)
	{
		// The coroutine runs on its own and shows titles 4 s after opening.
		StartCoroutine("PlayConfetti");

		chest.GetComponent<ChestController>().OpenTheChest(objectToUnlock);

		// Each branch records the unlock in GameManager by file index, marks the item unlocked and
		// saves it.
		if (shouldSaveObject && !objectToUnlockIsACharacter)
		{
			int fileIndex = objectToUnlock.GetComponent<CarClass>().carFileIndex;
			GameManager.UnlockCarAndSave(fileIndex);
			objectToUnlock.GetComponent<CarClass>().unlocked = true;
			objectToUnlock.GetComponent<CarClass>().SaveCar();
		}
		else if (shouldSaveObject && objectToUnlockIsACharacter)
		{
			int fileIndex = objectToUnlock.GetComponent<CharacterClass>().characterFileIndex;
			GameManager.UnlockCharacterAndSave(fileIndex);
			objectToUnlock.GetComponent<CharacterClass>().unlocked = true;
			objectToUnlock.GetComponent<CharacterClass>().SaveCharacter();
		}
	}

	private void ShowTitle()
	{
		Debug.Log("got into showing title");
		Row1Title.transform.DOScale(Vector3.one, 0.5f);
		Row2Title.transform.DOScale(Vector3.one, 0.5f);
		Comments.transform.DOScale(Vector3.one, 0.5f);
	}

	public void PlayWithNewUnlockedObject()
	{
		if (!objectToUnlockIsACharacter)
		{
			CarClass carClass = objectToUnlock.GetComponent<CarClass>();
			// The level just revealed becomes the selected one before saving and restarting.
			carClass.selectedCarLevel = carClass.carLevel;
			carClass.SaveCar();

			GameManager.SetCarSelection((int)carClass.carType);

			GameManager.StaticRestart();
		}
		else
		{
			CharacterClass charClass = objectToUnlock.GetComponent<CharacterClass>();
			GameManager.SetCharacterSelection((int)charClass.charType);

			GameManager.StaticRestart();
		}
	}


	IEnumerator PlayConfetti()
	{
		Debug.Log("got into Play confetti");
		// Timeline: titles and, for new items only, confetti at 4 s; highlight and unlocking UI at
		// 4.5 s.
		yield return new WaitForSeconds(4);

		Debug.Log("should show title");
		ShowTitle();

		if (Comments.text == "NEW!")
		{
			confettiBlast.Play();
			gameObject.GetComponent<AudioSource>().PlayOneShot(confettiSFX);
		}

		yield return new WaitForSeconds(0.5f);
		highlightUnlockingItems.Play();
		canvasInstance.EnableUnlockingUI(true);

	}


	/** FOR CROWN ANIMATION**/

	public void HideCrown()
	{
		// Acts on whichever object is in the character field, which StartAnimatingCharacter
		// replaces.
		scoreMultiplier.SetActive(false);
		character.SetActive(false);
	}

	public void StartAnimatingCharacter(GameObject characterToUnlock, int fromIndexCrown, int toIndexCrown)
	{
		scoreMultiplier.transform.localScale = Vector3.one;
		scoreMultiplier.SetActive(true);
		Row2Title.text = string.Empty;
		Comments.text = string.Empty;

		// -1 means no crown yet. Mapping: -1 gives x3 and "WOOD CROWN", 0 gives x4, 1 gives x5, 2
		// gives x6. Other values leave the multiplier and title as before.
		switch (fromIndexCrown)
		{
			case -1:
				scoreMult = 3;
				Row1Title.text = "WOOD CROWN";
				break;
			case 0:
				scoreMult = 4;
				Row1Title.text = "BRONZE CROWN";
				break;
			case 1:
				scoreMult = 5;
				Row1Title.text = "SILVER CROWN";
				break;
			case 2:
				scoreMult = 6;
				Row1Title.text = "GOLD CROWN";
				break;
		}

		scoreMultiplierLabel.text = "x" + scoreMult;

		// Replaces the inspector-assigned character, so HideCrown and OnEnable then act on this
		// one.
		character = characterToUnlock;
		Debug.Log("from crown index " + fromIndexCrown + " to index " + toIndexCrown);

		// crownList is indexed directly by both crown indices; only an existing crown is shown and
		// later knocked off.
		if (fromIndexCrown >= 0)
		{
			currentCrown = character.GetComponent<CharacterMovement>().crownList[fromIndexCrown];
			currentCrown.transform.localRotation = Quaternion.Euler(Vector3.zero);
			currentCrown.SetActive(true);
		}

		newCrown = character.GetComponent<CharacterMovement>().crownList[toIndexCrown];

		character.transform.position = new Vector3(0f, 0.7f, -1.0f);
		character.transform.localScale = Vector3.zero;

		// An existing crown is animated away first; otherwise the new crown starts right after the
		// pop-in.
		if (fromIndexCrown >= 0)
		{
			character.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.InOutElastic).OnComplete(startAnimatingCurrentCrown);
		}
		else
		{
			character.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.InOutElastic).OnComplete(() =>
			   {
				   StartCoroutine("startAnimatingNewCrown");
			   });
		}

		gameObject.GetComponent<AudioSource>().PlayOneShot(appearSFX);

	}

	private void startAnimatingCurrentCrown()
	{
		// Drifts a third of a unit on each axis, then shakes along X at 0.75 s; the new crown
		// sequence starts only after the shake finishes.
		currentCrown.transform.DOBlendableMoveBy(Vector3.one / 3.0f, 0.5f);
		currentCrown.transform.DOShakePosition(0.2f, new Vector3(0.5f, 0.0f, 0.0f), 50, 0, false).SetDelay(0.75f).OnComplete(() =>
		  {
			  currentCrown.SetActive(false);
			  StartCoroutine("startAnimatingNewCrown");
		  });
	}

	IEnumerator startAnimatingNewCrown()
	{
		// Lifted 4 units, then tweened back over 3 s. Timeline: drop at 1 s, rays stop at 3.5 s,
		// landing sound at 4 s, titles at 4.5 s, multiplier grows at 5.5 s and counts up at 6 s,
		// spin and confetti at 6.5 s, UI at 7 s.
		Vector3 originalNewCrownPos = newCrown.transform.position;
		newCrown.transform.position = new Vector3(newCrown.transform.position.x, newCrown.transform.position.y + 4.0f, newCrown.transform.position.z);
		crownParticle.Play();
		gameObject.GetComponent<AudioSource>().PlayOneShot(raySFX);
		newCrown.SetActive(true);

		yield return new WaitForSeconds(1.0f);

		newCrown.transform.DOMove(originalNewCrownPos, 3.0f).OnComplete(() =>
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(newCrownDone);
		});

		yield return new WaitForSeconds(2.5f);

		crownParticle.Stop();

		yield return new WaitForSeconds(1.0f);

		ShowTitle();

		yield return new WaitForSeconds(1.0f);
		scoreMultiplier.transform.DOScale(Vector3.one * 1.75f, 0.25f);


		yield return new WaitForSeconds(0.5f);
		scoreMult++;
		scoreMultiplierLabel.text = "x" + scoreMult;

		yield return new WaitForSeconds(0.5f);
		// The stat instance is set before ShowCrown and ShowHappy are called.
		character.GetComponent<CharacterMovement>().SetCharacterStatInstance(character.GetComponent<CharacterClass>());
		character.GetComponent<CharacterMovement>().ShowCrown();
		character.GetComponent<CharacterMovement>().ShowHappy();
		// An endless 360-degree spin about local Y, one turn every 3 s.
		character.transform.DOBlendableRotateBy(Vector3.up * 360.0f, 3.0f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);


		confettiBlast.Play();
		gameObject.GetComponent<AudioSource>().PlayOneShot(confettiSFX);
		yield return new WaitForSeconds(0.5f);
		// Passes false, whereas the chest path passes true.
		canvasInstance.EnableUnlockingUI(false);

	}
}
