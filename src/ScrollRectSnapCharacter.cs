/*
 * Snaps a horizontal ScrollRect of character entries to whole character positions. Start places
 * the view at the saved selection. OnTouchedScreen records where a touch began, Lifted works out
 * the swipe direction and asks Swipe for a target, and Update eases the scroll toward that target
 * once the flick slows. The touch, lift and snap flags are shared across these calls, so
 * OnTouchedScreen must run before Lifted.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class ScrollRectSnapCharacter : MonoBehaviour
{

	private float[] points;
	private float stepSize;
	/// <summary>
	/// Normalized positions are this count times smaller than entry indices, so entry n sits at
	/// n/13 and entry 13 reaches 1.
	/// </summary>
	float numberOfCharacter = 13f;
	[Tooltip ("how many screens or pages are there within the content (steps)")]
	public int screens = 1;
	[Tooltip ("Snap horizontally")]
	public bool snapInH = true;
	[Tooltip ("Snap vertically")]
	public bool snapInV;

	ScrollRect scroll;

	bool lifted;
	float targetV;
	bool shouldSnap;
	float SnapXTo;
	float detectSwipeDirection;
	bool getIntoSnap;

	// Use this for initialization
	void Start ()
	{
		scroll = this.gameObject.GetComponent<ScrollRect> ();

		int isRandom = PlayerPrefs.GetInt ("IsCharacterRandom");
		int currentCharacter = PlayerPrefs.GetInt ("SelectedCharacter") + 1;
		if (isRandom > 0) {
			Debug.Log ("Character is Random" + isRandom);
			currentCharacter = 0;
		}
		// A saved index of 3 becomes entry 4, giving 4/13 ≈ 0.31; a random selection goes to entry
		// 0 at the far left.
		float firstPos = currentCharacter / numberOfCharacter;
		Debug.Log ("selected character is " + currentCharacter + "first pos is " + firstPos + "number of Character is " + numberOfCharacter);
		scroll.horizontalNormalizedPosition = firstPos;
		if (screens > 0) {
			points = new float[screens];
			stepSize = 1 / (float)(screens - 1);
			for (int i = 0; i < screens; i++) {
				points [i] = i * stepSize;
			}
		} else {
			points = new float[1];
			points [0] = 0;
		}
	}

	void Update ()
	{
		float velocity = Mathf.Abs (scroll.velocity.x);
		// getIntoSnap lets Swipe run only once per release, the first frame the horizontal speed
		// drops below 5.
		if (lifted && velocity < 5 && !getIntoSnap) {
			Swipe ();
			getIntoSnap = true;
		}
		if (shouldSnap) {
			// A lerp factor of deltaTime*5 closes part of the remaining gap each frame, so the
			// scroll eases in and keeps moving until a new touch clears shouldSnap.
			scroll.horizontalNormalizedPosition = Mathf.Lerp (scroll.horizontalNormalizedPosition, SnapXTo, Time.deltaTime * 5f);
		} 
	}


	float FindTheClosestWithDirectionSwipe(bool isGoingRight)
	{
		// Example at position 0.4: 5.2 gives floorDiff 0.2 and ceilDiff 0.8. Going right, 0.2 is
		// not under 0.15, so it picks 6. Going left, it picks 5.
		float scrollPosition = scroll.horizontalNormalizedPosition * numberOfCharacter;
		float floorDiff = Mathf.Abs(Mathf.Floor(scrollPosition) - scrollPosition);
		float ceilDiff = Mathf.Abs(Mathf.Ceil(scrollPosition) - scrollPosition);


		Debug.Log ("scroll horz position " + scrollPosition);
		Debug.Log("floor diff " + floorDiff);
		Debug.Log("ceil diff " + ceilDiff);
		float limit = 0.15f;
		if (isGoingRight) {
			Debug.Log ("going right");
			if (floorDiff < limit ) {
				return Mathf.Floor(scrollPosition);
			} else return Mathf.Ceil(scrollPosition);
		} else {
			Debug.Log ("going left");
			if (ceilDiff < limit) {
				return Mathf.Ceil(scrollPosition);
			} else return Mathf.Floor(scrollPosition);
		}
	}

	public void Swipe ()
	{
		Debug.Log ("scroll Velocity is " + scroll.velocity.x);
		if (lifted) {
			if (Mathf.Abs (scroll.velocity.x) < 5) {
				float snapPicture = Mathf.Ceil(scroll.horizontalNormalizedPosition * numberOfCharacter);
				// detectSwipeDirection holds the touch-start position minus the release position,
				// so a positive value means the position fell.
				if (detectSwipeDirection > 0) {
					Debug.Log ("swipe Left");
					snapPicture = FindTheClosestWithDirectionSwipe (false);
				}
				else {
					snapPicture = FindTheClosestWithDirectionSwipe (true);				
				}
				// Turns the entry index back into a normalized position, clamped to the ScrollRect
				// range 0 to 1.
				snapPicture /= numberOfCharacter;
				if (snapPicture > 1f) {
					snapPicture = 1f;
				}
				if (snapPicture < 0f) {
					snapPicture = 0f;
				}
				Debug.Log ("new x Pos = " + snapPicture);
				if (scroll.horizontalNormalizedPosition > snapPicture) {
					shouldSnap = true;
				} else if (scroll.horizontalNormalizedPosition < snapPicture) {
					shouldSnap = true;
				}
				SnapXTo = snapPicture;
			}
		} 
	}

	public void Lifted ()
	{
		// Subtracts the release position from the start saved by OnTouchedScreen.
		detectSwipeDirection -= scroll.horizontalNormalizedPosition;
		lifted = true;
		Swipe ();
	}

	public void OnTouchedScreen ()
	{
		detectSwipeDirection = scroll.horizontalNormalizedPosition;
		lifted = false;
		getIntoSnap = false;
		shouldSnap = false;
	}

	public void DragEnd ()
	{
		if (scroll.horizontal && snapInH) {

		}

		if (scroll.vertical && snapInV) {

		}
	}

	public void OnDrag ()
	{
		lifted = false;
	}

	/// <summary>
	/// Returns the index of the closest value; a tie keeps the earlier index, and an empty array
	/// returns 0.
	/// </summary>
	int FindNearest (float f, float[] array)

	{
		float distance = Mathf.Infinity;
		int output = 0;
		for (int index = 0; index < array.Length; index++) {
			if (Mathf.Abs (array [index] - f) < distance) {
				distance = Mathf.Abs (array [index] - f);
				output = index;
			}
		}
		return output;
	}
}
