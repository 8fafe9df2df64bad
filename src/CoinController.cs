/*
 * Animates a collectible coin that stays hidden at zero scale until activated, then grows, rises
 * and spins, and can trail a moving bar horizontally. On any trigger contact it plays a pickup
 * sound and stops trailing the bar. After a short burst it flies each frame toward the coin HUD
 * point, then tells GameManager to nudge the HUD and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CoinController : MonoBehaviour
{
	public int BridgeIndex;
	public GameObject barInstance;
    public Vector3 offsetWithBar;
    bool moveWithBar = false;
    AudioSource audioSource;
    public AudioClip soundAppear;
    public AudioClip soundTake;
    bool shouldMoveToCoinHUD = false;
    float inOutQuadEffect;
    Tweener myTween;
	void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}
	void Start ()
	{
	    transform.localScale = Vector3.zero;
	    inOutQuadEffect = 0.5f;
	}

	/// <summary>
	/// After the delay, grows to 0.7 by 0.7 by 1 and rises one unit over 0.3 s, and spins 360
	/// degrees every 3 s without end.
	/// </summary>
	public void ActivateCoinWithDelay(float delay)
	{
	    transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.3f).SetDelay(delay);
		transform.DOBlendableMoveBy(new Vector3 (0, 1 , 0), 0.3f).SetDelay (delay).OnStart(() => {});
		transform.DOBlendableLocalRotateBy(new Vector3 (0 , 360 , 0), 3, RotateMode.LocalAxisAdd).SetDelay( delay).SetEase(Ease.Linear).SetLoops(-1,LoopType.Restart);
	}

	void ChangeParentTransform()
	{
	    Debug.Log("changing coin parent");
		transform.parent = barInstance.GetComponent<BarController>().Bar.transform;
	}

	public void SetBarInstance(GameObject Bar)
	{
	    barInstance = Bar;
	    offsetWithBar = new Vector3(transform.position.x - barInstance.transform.position.x, 1.2f ,
	        transform.position.z - barInstance.transform.position.z);
	    moveWithBar = true;
	}

    void LateUpdate()
    {
        if (moveWithBar)
        {
            // Follows the bar only while DOTween reports a tween on the bar's transform; a still
            // bar leaves the coin where it is.
            if (barInstance != null)
                if (DOTween.IsTweening(barInstance.transform))
                {
                    transform.position =
                        new Vector3(barInstance.transform.position.x + offsetWithBar.x, transform.position.y,
                            barInstance.transform.position.z + offsetWithBar.z);
                }
        }
        if (shouldMoveToCoinHUD)
        {
            Vector3 vec3TargetPos =  Camera.main.ScreenToWorldPoint(GameManager.GetCoinHUDPosition());
            // The factor starts at 0.5 and grows by elapsed time. With 10 units left, distanceLerp
            // is 5 and a 0.02 s frame covers 21.5*0.02/5, about 9 percent, of the gap. The flight
            // ends once the distance drops below 1/factor, here 2 units.
            float distanceLerp = inOutQuadEffect * Vector3.Distance(transform.position, vec3TargetPos);
            if (distanceLerp < 1)
            {
                shouldMoveToCoinHUD = false;
                AfterAnimationToCoinHUD();
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, vec3TargetPos, Time.deltaTime * 21.5f/distanceLerp);
                inOutQuadEffect += Time.deltaTime;
            }
        }
    }
	void AfterAnimationToCoinHUD()
	{
        GameManager.NudgeCoinHUD(1);
		Destroy(gameObject);
	}

    void PlaySound(AudioClip clipToPlay)
    {
        audioSource.PlayOneShot(clipToPlay);
    }

    Vector3 GetTargetPosition()
    {
        Vector3 vecTarget = Camera.main.ScreenToWorldPoint(GameManager.GetCoinHUDPosition());
        Debug.Log("target Pos is "+ vecTarget);
        return vecTarget;
    }

    IEnumerator StartMovingToCoinHUD()
    {
        transform.DORotate(new Vector3 (0 , 360 , 0), 0.2f,RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1,LoopType.Restart);
        transform.DOBlendableMoveBy(new Vector3 (0,1 , 0), 0.2f);
        transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.2f);
        // The coin spins, rises and grows for 0.2 s before the HUD flight starts, then shrinks to
        // zero over 0.65 s after a 0.4 s delay.
        yield return new WaitForSeconds(0.2f);
        shouldMoveToCoinHUD = true;
        transform.DOScale(Vector3.zero, 0.65f).SetDelay(0.4f);
    }
	void OnTriggerEnter(Collider other)
	{
        PlaySound(soundTake);
	    moveWithBar = false;
        StartCoroutine("StartMovingToCoinHUD");

        Debug.Log("Coin Trigger with "+other.gameObject.name);
	}
}
