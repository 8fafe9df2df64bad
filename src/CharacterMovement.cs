/*
 * Animates one character's faces and limbs with DOTween. Expression methods swap which object in
 * expressionList serves as the head, tilt or shake it, swing arms and feet by character type, and
 * play a random clip from the matching sound list. The head field is shared state that every swap
 * replaces, and the crown that ShowCrown picks from the stat object's crown level is re-parented
 * to whichever head is active so it follows it. SetLookingAt turns the head toward a target with a
 * tween whose completion lets Update keep tracking that target each frame, and most other methods
 * clear that flag first. SetCharacterStatInstance must run before ShowCrown, MakeArmAndLegPanic or
 * ShowHappy, since they read the stat object with no null check, and Awake supplies the
 * AudioSource every sound call uses.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class CharacterMovement : MonoBehaviour
{
	/// <summary>
	/// Each value doubles as an index into expressionList (expressionCrying is 4, for example), so
	/// the list must hold the head objects in exactly this order.
	/// </summary>
	[System.Serializable]
	public enum CharacterExpression{expressionHappy, expressionPanic, expressionIdle, expressionAfraid, expressionCrying, expressionShocked, expressionAngry, expressionSad}

	/// <summary>
	/// The currently shown head; swaps overwrite it with an entry of expressionList, so later
	/// tweens and the look-at logic act on whichever face is visible.
	/// </summary>
	public GameObject head;

	public GameObject arm_Left;

	public GameObject arm_Right;

	public GameObject foot_Left;

	public GameObject foot_Right;

	/// <summary>
	/// Optional: every use checks for null, so characters without a hat skip its spin and reset.
	/// </summary>
	public GameObject diceManHat;

	/// <summary>
	/// Stays null until ShowCrown assigns an entry of crownList, and every method that moves the
	/// crown checks for null first.
	/// </summary>
	public GameObject crown;
	/// <summary>
	/// Indexed by crown level: wood 0, bronze 1, silver 2, gold 3, so a gold crown needs at least
	/// four entries.
	/// </summary>
	public List<GameObject> crownList;

	public List<GameObject> expressionList;

	/// <summary>
	/// Set through SetCharacterStatInstance; supplies the crown level and the character type that
	/// select the crown and the limb animations.
	/// </summary>
	CharacterClass characterStatInstance;
	AudioSource audioSource;
	/// <summary>
	/// Each sound list is drawn from with Random.Range(0, Count), whose integer upper bound is
	/// exclusive, so the index is valid as long as the list holds at least one clip.
	/// </summary>
	public List<AudioClip> happySFX;
	public List<AudioClip> sadSFX;
	public List<AudioClip> panicSFX;
	public List<AudioClip> superPanicSFX;
	public List<AudioClip> fallingSFX;

	/// <summary>
	/// Only the completion callback of SetLookingAt's head turn sets this; Update follows the
	/// target only while it is true.
	/// </summary>
	bool shouldLookAt = false;
	GameObject objectToLookAt;
	/// <summary>
	/// Counts SetLookingAt calls since Awake; its parity decides which arm is raised.
	/// </summary>
	int numberOfBridgeToLookAt;

	/// <summary>
	/// The AudioSource must sit on this same GameObject, since every sound method plays through it.
	/// </summary>
	void Awake () {
		audioSource = GetComponent<AudioSource>();
		numberOfBridgeToLookAt = 0;
	}

	public void SetCharacterStatInstance (CharacterClass characterStat) {
		characterStatInstance = characterStat;
	}

	/// <summary>
	/// PlayOneShot mixes the clip over any sound already playing instead of replacing it.
	/// </summary>
	public void playFallingSFX () {
		audioSource.PlayOneShot(fallingSFX[Random.Range(0,fallingSFX.Count)]);
	}

	/// <summary>
	/// Parents the crown for the stored crown level to the current head and shows it. Any other
	/// level leaves crown unchanged, so a crown chosen by an earlier call is shown again, and
	/// nothing is shown if none was ever chosen.
	/// </summary>
	public void ShowCrown() {

		switch (characterStatInstance.crownLevel)
		{
			case CharacterClass.CrownLevel.crownWood:
				crown = crownList[0];
				crown.transform.SetParent(head.transform);
				break;
			case CharacterClass.CrownLevel.crownBronze:
				crown = crownList[1];
				crown.transform.SetParent(head.transform);
				break;
			case CharacterClass.CrownLevel.crownSilver:
				crown = crownList[2];
				crown.transform.SetParent(head.transform);
				break;
			case CharacterClass.CrownLevel.crownGold:
				crown = crownList[3];
				crown.transform.SetParent(head.transform);
				break;
			default:
				break;
		}

		if (crown != null) {
			crown.SetActive(true);
		}
	}

	/// <summary>
	/// Kills any running arm tweens and head turn before easing both arms back to rest, so an
	/// earlier wave cannot override the reset nor a late turn start tracking again.
	/// </summary>
	public void ResetSetLookingAt () {
		shouldLookAt = false;
		DOTween.Kill(this);
		arm_Left.transform.DOKill();
		arm_Right.transform.DOKill();
		arm_Right.transform.DOLocalRotate(new Vector3(0f,0f,0f),0.1f);
		arm_Left.transform.DOLocalRotate(new Vector3(0f,0f,0f),0.1f);
	}

	/// <summary>
	/// Points the head at a new target and raises one arm, alternating per call: the first call
	/// makes the count 1, odd, so the right arm rises to 345 on x while the left returns to zero;
	/// the second makes it 2 and raises the left. Tracking stays off during the 0.35 s turn so
	/// Update does not fight the tween.
	/// </summary>
	public void SetLookingAt (GameObject inputObjectToLookAt) {
		objectToLookAt = inputObjectToLookAt;
		numberOfBridgeToLookAt += 1;
		shouldLookAt = false;
		// Stopping both arms' tweens first keeps an earlier raise from continuing after the new
		// one starts.
		arm_Left.transform.DOKill();
		arm_Right.transform.DOKill();
		if (numberOfBridgeToLookAt%2 == 0) {
			arm_Left.transform.DOLocalRotate(new Vector3(345f,0f,0f),0.2f);
			arm_Right.transform.DOLocalRotate(new Vector3(0f,0f,0f),0.1f);
		}
		else {
			arm_Right.transform.DOLocalRotate(new Vector3(345f,0f,0f),0.2f);
			arm_Left.transform.DOLocalRotate(new Vector3(0f,0f,0f),0.1f);
		}
		// The target's height is replaced by the head's own, so the head only turns about its
		// vertical axis and never tilts. The id lets ResetSetLookingAt and ShowPanic stop this
		// turn before its callback re-enables tracking.
		head.transform.DOLookAt(new Vector3(objectToLookAt.transform.position.x,head.transform.position.y,objectToLookAt.transform.position.z),0.35f).SetId(this).OnComplete( ()=>{
			shouldLookAt = true;
		});
	}

	/// <summary>
	/// Keeps the head facing the target each frame after the turn, with the same flattened height;
	/// the null check also ends tracking once the target object is destroyed.
	/// </summary>
	void Update () {
		if (shouldLookAt && objectToLookAt != null) {
			head.transform.LookAt(new Vector3(objectToLookAt.transform.position.x,head.transform.position.y,objectToLookAt.transform.position.z));
		}
	}

	/// <summary>
	/// Resets arms and tracking, then hides every expression head, including the one head refers
	/// to, so no face shows until another method activates one.
	/// </summary>
	void TurnOffAllExpression () {
		ResetSetLookingAt();
		for (int i=0; i<expressionList.Count; i++) {
			expressionList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stops tracking and swaps the visible face for the given expression; the new face takes the
	/// old one's world rotation, so the swap does not snap, and the crown, if any, moves onto it.
	/// </summary>
	void SwitchHeadTo (CharacterMovement.CharacterExpression expression) {
		shouldLookAt = false;
		// do the rotation the same
		expressionList[(int)expression].transform.eulerAngles = head.transform.eulerAngles;
		
		// The hidden face's tweens (a happy face's endless bobbing) stop with it.
		head.transform.DOKill();
		// The old face is hidden before head is overwritten, since afterwards nothing refers to
		// it.
		head.SetActive(false);
		head = expressionList[(int)expression];
		head.SetActive(true);
		if (crown != null) {
			// Assigning parent keeps the crown's world position, so it stays in place and from now
			// on follows the new face.
			crown.transform.parent = head.transform;
		}
	}

	/// <summary>
	/// Returns the character to its starting pose: tracking and arm tweens stop, the happy face
	/// becomes the head, limbs snap to zero rotation, and the crown moves off the head onto the
	/// character itself.
	/// </summary>
	public void ResetCrownAndHead () {
		ResetSetLookingAt();
		// The face being hidden has its forward tilt cleared first, so when it is shown again
		// later it does not start tilted.
		if (head != null) {
			Vector3 inputHeadRotation = head.transform.localRotation.eulerAngles;
			inputHeadRotation.x = 0;
			head.transform.localRotation = Quaternion.Euler(inputHeadRotation);
			head.SetActive(false);
		}
		head = expressionList[(int)CharacterExpression.expressionHappy];
		head.SetActive(true);

		// Only the happy face's y turn is cleared; its x and z angles are kept.
		Vector3 headRot = head.transform.localRotation.eulerAngles;
		headRot.y = 0;
		head.transform.localRotation = Quaternion.Euler(headRot);

		// Limbs are set directly instead of tweened, so the pose is exact at once.
		arm_Left.transform.localRotation = Quaternion.Euler(Vector3.zero);
		arm_Right.transform.localRotation = Quaternion.Euler(Vector3.zero);
		foot_Left.transform.localRotation = Quaternion.Euler(Vector3.zero);
		foot_Right.transform.localRotation = Quaternion.Euler(Vector3.zero);

		// With all three angles zeroed the crown gets identity rotation relative to the head, then
		// moves under the character, where it no longer follows head swaps until SwitchHeadTo,
		// ShowPanicFace or ShowCrown parents it to a head again.
		if (crown != null) {
			Vector3 crownRot = crown.transform.localRotation.eulerAngles;
			crownRot.y = 0;
			crownRot.x = 0;
			crownRot.z = 0;
			crown.transform.localRotation = Quaternion.Euler(crownRot);
			crown.transform.parent = gameObject.transform;
		}
	}

	/// <summary>
	/// Runs as the completion callback of ShowPanic's second turn, which ended at y 30, so the
	/// panic face starts at y 30 too. It then shakes once: toward 330, that is -30, between 0.5 and
	/// 0.7 s, and back to 30 between 0.75 and 0.95 s.
	/// </summary>
	void ShowPanicFace () {
		shouldLookAt = false;
		head.SetActive(false);
		head = expressionList[(int)CharacterExpression.expressionPanic];
		head.SetActive(true);
		audioSource.PlayOneShot(panicSFX[Random.Range(0,panicSFX.Count)]);
		
		Vector3 inputHeadRotation = head.transform.localRotation.eulerAngles;
		inputHeadRotation.y = 30;
		head.transform.localRotation = Quaternion.Euler(inputHeadRotation);

		if (crown != null) {
			crown.transform.parent = head.transform;
		}

		head.transform.DOLocalRotate(new Vector3(0f,330f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.5f);
		head.transform.DOLocalRotate(new Vector3(0f,30f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.75f);
	}

	/// <summary>
	/// The afraid face pitches forward 15 degrees, the arms swing out to plus and minus 90 on y at
	/// 0.1 s, tilt at 0.15 s, then flap from 0.2 s for six 0.05 s legs, about 0.3 s. The feet
	/// follow a pattern chosen by character type; an unlisted type leaves them still.
	/// </summary>
	public void MakeArmAndLegPanic () {
		// The reset's 0.1 s return of the arms to zero finishes just as the first swing below
		// starts at 0.1 s.
		ResetSetLookingAt();
		audioSource.PlayOneShot(superPanicSFX[Random.Range(0,superPanicSFX.Count)]);
		SwitchHeadTo(CharacterExpression.expressionAfraid);
		head.transform.DOLocalRotate(new Vector3(15f,0f,0f),0.1f).SetEase(Ease.Linear);
		arm_Left.transform.DOLocalRotate(new Vector3(0f,90f,0f),0.05f).SetDelay(0.1f);
		arm_Right.transform.DOLocalRotate(new Vector3(0f,-90f,0f),0.05f).SetDelay(0.1f);
		arm_Left.transform.DOLocalRotate(new Vector3(350f,90f,0f),0.05f).SetDelay(0.15f);
		arm_Right.transform.DOLocalRotate(new Vector3(10f,-90f,0f),0.05f).SetDelay(0.15f);
		// Six Yoyo loops is an even count, so each arm ends where this tween began, at the 0.15 s
		// pose.
		arm_Left.transform.DOLocalRotate(new Vector3(10f,90f,0f),0.05f).SetDelay(0.2f).SetLoops(6,LoopType.Yoyo);
		arm_Right.transform.DOLocalRotate(new Vector3(350f,-90f,0f),0.05f).SetDelay(0.2f).SetLoops(6,LoopType.Yoyo);
		// dadCharacter and dogCharacter wiggle the feet on y between 20 and 340; girl, dino,
		// diceMan, robot, turtle and kingKong rock on x between 20 and 340; boy and ninja do the
		// same with feet turned to plus or minus 90 on y; mom, punkBoy and duck step to 45 then
		// swing between 45 and 90. Two-step loops start at 0.25 s, as the 0.05 s first step begun
		// at 0.2 s ends.
		switch (characterStatInstance.charType)
		{
			case CharacterClass.CharacterType.dadCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(0f,20f,0f),0.05f).SetDelay(0.2f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(0f,340f,0f),0.05f).SetDelay(0.2f).SetLoops(6,LoopType.Yoyo);
				break;
			case CharacterClass.CharacterType.girlCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f).SetDelay(0.2f);
				foot_Left.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f).SetDelay(0.2f);
				foot_Right.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				break;
			case CharacterClass.CharacterType.boyCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(20f,90f,0f),0.05f).SetDelay(0.2f);
				foot_Left.transform.DOLocalRotate(new Vector3(340f,90f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(340f,-90f,0f),0.05f).SetDelay(0.2f);
				foot_Right.transform.DOLocalRotate(new Vector3(20f,-90f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				break;
			case CharacterClass.CharacterType.momCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(45f,90f,0f),0.05f).SetDelay(0.2f);
				foot_Left.transform.DOLocalRotate(new Vector3(90f,90f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(45f,-90f,0f),0.05f).SetDelay(0.2f);
				foot_Right.transform.DOLocalRotate(new Vector3(90f,-90f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				break;
			case CharacterClass.CharacterType.dogCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(0f,20f,0f),0.05f).SetDelay(0.2f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(0f,340f,0f),0.05f).SetDelay(0.2f).SetLoops(6,LoopType.Yoyo);
			 	break;
			case CharacterClass.CharacterType.dinoCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f).SetDelay(0.2f);
				foot_Left.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f).SetDelay(0.2f);
				foot_Right.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
			 	break;
			case CharacterClass.CharacterType.ninjaCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(20f,90f,0f),0.05f).SetDelay(0.2f);
				foot_Left.transform.DOLocalRotate(new Vector3(340f,90f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(340f,-90f,0f),0.05f).SetDelay(0.2f);
				foot_Right.transform.DOLocalRotate(new Vector3(20f,-90f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
			 	break;
			case CharacterClass.CharacterType.punkBoyCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(45f,90f,0f),0.05f).SetDelay(0.2f);
				foot_Left.transform.DOLocalRotate(new Vector3(90f,90f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(45f,-90f,0f),0.05f).SetDelay(0.2f);
				foot_Right.transform.DOLocalRotate(new Vector3(90f,-90f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
			 	break;
			case CharacterClass.CharacterType.diceManCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f).SetDelay(0.2f);
				foot_Left.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f).SetDelay(0.2f);
				foot_Right.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
			 	break;
			case CharacterClass.CharacterType.robotCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f).SetDelay(0.2f);
				foot_Left.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f).SetDelay(0.2f);
				foot_Right.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
			 	break;
			case CharacterClass.CharacterType.turtleCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f).SetDelay(0.2f);
				foot_Left.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f).SetDelay(0.2f);
				foot_Right.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
			 	break;
			case CharacterClass.CharacterType.kingKongCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f).SetDelay(0.2f);
				foot_Left.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f).SetDelay(0.2f);
				foot_Right.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
			 	break;
			case CharacterClass.CharacterType.duckCharacter:
				foot_Left.transform.DOLocalRotate(new Vector3(45f,90f,0f),0.05f).SetDelay(0.2f);
				foot_Left.transform.DOLocalRotate(new Vector3(90f,90f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				foot_Right.transform.DOLocalRotate(new Vector3(45f,-90f,0f),0.05f).SetDelay(0.2f);
				foot_Right.transform.DOLocalRotate(new Vector3(90f,-90f,0f),0.05f).SetDelay(0.25f).SetLoops(6,LoopType.Yoyo);
				break;
				
			default:
				break;
		}
	}

	/// <summary>
	/// Turns the head to 330, that is -30, over 0.2 s, then after 0.5 s to 30, and only when that
	/// finishes swaps to the panic face, so the new face appears at 0.7 s. Killing this object's id
	/// first stops a pending look-at turn from re-enabling tracking.
	/// </summary>
	public void ShowPanic () {
		shouldLookAt = false;
		DOTween.Kill(this);
		head.transform.DOLocalRotate(new Vector3(0f,330f,0f),0.2f).SetEase(Ease.Linear);
		head.transform.DOLocalRotate(new Vector3(0f,30f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(ShowPanicFace);
	}

	public void ShowNormal () {
		ResetSetLookingAt();
		// This id only tags the looping head sequence ShowHappy builds for boyCharacter and
		// punkBoyCharacter, so that sequence is killed by id here.
		DOTween.Kill("headDoTweenSequence");
		
		if (diceManHat != null) {
			// Passing true asks DOTween to complete each tween before killing it; then hat, head
			// and arms ease back to zero, the hat in 0.1 s and the rest in 0.2 s.
			diceManHat.transform.DOKill(true);
			diceManHat.transform.DOLocalRotate(Vector3.zero,0.1f);
		}

		head.transform.DOKill(true);
		arm_Left.transform.DOKill(true);
		arm_Right.transform.DOKill(true);
		
		head.transform.DOLocalRotate(Vector3.zero,0.2f);
		arm_Left.transform.DOLocalRotate(Vector3.zero,0.2f);
		arm_Right.transform.DOLocalRotate(Vector3.zero,0.2f);
	}

	/// <summary>
	/// Switches to the crying face with a random sad clip and lowers the head 10 degrees on x over
	/// a full second.
	/// </summary>
	public void ShowCrying () {
		ResetSetLookingAt();
		SwitchHeadTo(CharacterExpression.expressionCrying);
		audioSource.PlayOneShot(sadSFX[Random.Range(0,sadSFX.Count)]);
		head.transform.DOLocalRotate(new Vector3(10f,0f,0f),1f);
	}

	public void ShowIdleForEndGame () {
		ResetSetLookingAt();
		SwitchHeadTo(CharacterExpression.expressionIdle);
		head.transform.DOLocalRotate(new Vector3(0f,0f,0f),0.5f);
	}

	/// <summary>
	/// Shows the happy face with no limb animation, easing it to neutral over 0.5 s; the caller
	/// decides whether the happy clip plays.
	/// </summary>
	public void ShowHappyFromContinue (bool shouldPlaySFX) {
		shouldLookAt = false;
		if (shouldPlaySFX) {
			audioSource.PlayOneShot(happySFX[Random.Range(0,happySFX.Count)]);
		}
		head.transform.DOKill();
		SwitchHeadTo(CharacterExpression.expressionHappy);
		head.transform.DOLocalRotate(new Vector3(0f,0f,0f),0.5f);
	}

	/// <summary>
	/// Plays a happy clip, switches to the happy face and starts a celebration by character type.
	/// Loops set to -1 never end on their own; ShowNormal stops them, and ResetSetLookingAt stops
	/// the arm loops.
	/// </summary>
	public void ShowHappy () {
		shouldLookAt = false;
		audioSource.PlayOneShot(happySFX[Random.Range(0,happySFX.Count)]);

		SwitchHeadTo(CharacterExpression.expressionHappy);

		switch (characterStatInstance.charType)
		{
			case CharacterClass.CharacterType.dadCharacter:
				// body bobbing
				head.transform.DOLocalRotate(new Vector3(10f,0f,0f),0.2f).SetEase(Ease.Linear);
				// The first 0.2 s tween tilts to 10; the second starts from there at 0.2 s and
				// swings to 350, that is -10, and back forever, a 20 degree rock.
				head.transform.DOLocalRotate(new Vector3(350f,0f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f);
				arm_Right.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f);
				// Arms first snap to opposite angles, 20 and 340, in 0.05 s; then each swings to
				// the other's angle and back, so they always move in opposite phase.
				arm_Left.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				arm_Right.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				break;
			case CharacterClass.CharacterType.momCharacter:
				// body bobbing
				head.transform.DOLocalRotate(new Vector3(0f,0f,10f),0.2f).SetEase(Ease.Linear);
				head.transform.DOLocalRotate(new Vector3(0f,0f,350f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f);
				arm_Right.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f);
				arm_Left.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				arm_Right.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				break;
			case CharacterClass.CharacterType.girlCharacter:
				// body bobbing
				head.transform.DOLocalRotate(new Vector3(0f,0f,10f),0.2f).SetEase(Ease.Linear);
				head.transform.DOLocalRotate(new Vector3(0f,0f,350f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(20f,45f,0f),0.05f);
				arm_Right.transform.DOLocalRotate(new Vector3(340f,-45f,0f),0.05f);
				arm_Left.transform.DOLocalRotate(new Vector3(340f,45f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				arm_Right.transform.DOLocalRotate(new Vector3(20f,-45f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				break;
			case CharacterClass.CharacterType.boyCharacter:
				// body bobbing
				Sequence expressionSequence = DOTween.Sequence();
				// The head turns to y 20, waits 1 s, turns to 340, waits 1 s and repeats; the
				// string id is what ShowNormal kills it by.
				expressionSequence.Append(head.transform.DOLocalRotate(new Vector3(0f,20f,0f),0.2f).SetEase(Ease.Linear)).AppendInterval(1.0f).Append(head.transform.DOLocalRotate(new Vector3(0f,340f,0f),0.2f).SetEase(Ease.Linear)).AppendInterval(1.0f).SetLoops(-1);
				expressionSequence.id = "headDoTweenSequence";
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(20f,45f,0f),0.05f);
				arm_Right.transform.DOLocalRotate(new Vector3(340f,-45f,0f),0.05f);
				arm_Left.transform.DOLocalRotate(new Vector3(340f,45f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				arm_Right.transform.DOLocalRotate(new Vector3(20f,-45f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				break;
			case CharacterClass.CharacterType.dogCharacter:
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(30f,0f,0f),0.05f);
				arm_Right.transform.DOLocalRotate(new Vector3(330f,0f,0f),0.05f);
				arm_Left.transform.DOLocalRotate(new Vector3(330f,0f,0f),0.15f).SetEase(Ease.Linear).SetDelay(0.05f).SetLoops(-1,LoopType.Yoyo);
				arm_Right.transform.DOLocalRotate(new Vector3(30f,0f,0f),0.15f).SetEase(Ease.Linear).SetDelay(0.05f).SetLoops(-1,LoopType.Yoyo);
				break;
			case CharacterClass.CharacterType.dinoCharacter:
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.03f);
				arm_Right.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.03f);
				arm_Left.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.12f).SetEase(Ease.Linear).SetDelay(0.12f).SetLoops(-1,LoopType.Yoyo);
				arm_Right.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.12f).SetEase(Ease.Linear).SetDelay(0.12f).SetLoops(-1,LoopType.Yoyo);
				break;
			case CharacterClass.CharacterType.ninjaCharacter:
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(20f,45f,0f),0.05f);
				arm_Left.transform.DOLocalRotate(new Vector3(340f,45f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				break;
			case CharacterClass.CharacterType.punkBoyCharacter:
				// body bobbing
				expressionSequence = DOTween.Sequence();
				expressionSequence.Append(head.transform.DOLocalRotate(new Vector3(0f,20f,0f),0.2f).SetEase(Ease.Linear)).AppendInterval(1.0f).Append(head.transform.DOLocalRotate(new Vector3(0f,340f,0f),0.2f).SetEase(Ease.Linear)).AppendInterval(1.0f).SetLoops(-1);
				expressionSequence.id = "headDoTweenSequence";
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(20f,45f,0f),0.05f);
				arm_Right.transform.DOLocalRotate(new Vector3(340f,-45f,0f),0.05f);
				arm_Left.transform.DOLocalRotate(new Vector3(340f,45f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				arm_Right.transform.DOLocalRotate(new Vector3(20f,-45f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				break;
			case CharacterClass.CharacterType.diceManCharacter:
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(20f,45f,0f),0.05f);
				arm_Right.transform.DOLocalRotate(new Vector3(340f,-45f,0f),0.05f);
				arm_Left.transform.DOLocalRotate(new Vector3(340f,45f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				arm_Right.transform.DOLocalRotate(new Vector3(20f,-45f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				if (diceManHat != null) {
					// Spins the hat a full turn about its local up axis each second; FastBeyond360
					// keeps the whole 360 degrees instead of reducing it to no turn, and the
					// blendable form adds onto other rotation tweens on the hat.
					diceManHat.transform.DOBlendableLocalRotateBy(Vector3.up * 360, 1f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1,LoopType.Restart);
				}
			 	break;
			case CharacterClass.CharacterType.robotCharacter:
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(40f,0f,0f),0.1f);
				arm_Right.transform.DOLocalRotate(new Vector3(320f,0f,0f),0.1f);
				arm_Left.transform.DOLocalRotate(new Vector3(320f,0f,0f),0.4f).SetEase(Ease.Linear).SetDelay(0.4f).SetLoops(-1,LoopType.Yoyo);
				arm_Right.transform.DOLocalRotate(new Vector3(40f,0f,0f),0.4f).SetEase(Ease.Linear).SetDelay(0.4f).SetLoops(-1,LoopType.Yoyo);
			 	break;
			case CharacterClass.CharacterType.turtleCharacter:
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.03f);
				arm_Right.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.03f);
				arm_Left.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.12f).SetEase(Ease.Linear).SetDelay(0.12f).SetLoops(-1,LoopType.Yoyo);
				arm_Right.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.12f).SetEase(Ease.Linear).SetDelay(0.12f).SetLoops(-1,LoopType.Yoyo);
			 	break;
			case CharacterClass.CharacterType.kingKongCharacter:
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(0f,90f,0f),0.1f);
				arm_Right.transform.DOLocalRotate(new Vector3(0f,-90f,0f),0.1f);
				arm_Left.transform.DOLocalRotate(new Vector3(0f,0f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				arm_Right.transform.DOLocalRotate(new Vector3(0f,0f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.1f).SetLoops(-1,LoopType.Yoyo);
			 	break;
			case CharacterClass.CharacterType.duckCharacter:
				// bobbing
				head.transform.DOLocalRotate(new Vector3(0f,0f,10f),0.2f).SetEase(Ease.Linear);
				head.transform.DOLocalRotate(new Vector3(0f,0f,350f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				// hand shows up
				arm_Left.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.05f);
				arm_Right.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.05f);
				arm_Left.transform.DOLocalRotate(new Vector3(340f,0f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				arm_Right.transform.DOLocalRotate(new Vector3(20f,0f,0f),0.2f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1,LoopType.Yoyo);
				break;
			
			default:
				break;
		}
	}

	public void Rotate (float rotation) {
	}
}
