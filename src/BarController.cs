/*
 * Tracks the coins spawned for a bar and animates the bar with DOTween. IssueCoin creates coins
 * linked to the bar and tagged with a bridge index, and DestroyCoins removes every coin at or
 * above a given index. MoveBarWithRotation starts an endless back-and-forth slide along X or Z,
 * PauseBar and ResumeBar pause and play it, and MoveBarToMiddle stops it and slides back. The coin
 * methods depend on Start having created CoinList.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BarController : MonoBehaviour
{
    public GameObject Bar;
    public GameObject CoinPrefab;
    public float LocalDurationForSpeed;

    /// <summary>
    /// Coins in spawn order; DestroyCoins destroys entries and removes them here.
    /// </summary>
    List<GameObject> CoinList;

    DOTween myTween;

    Material barMaterial;

    // Start is called before the first frame update
    void Start()
    {
        CoinList = new List<GameObject>();
    }

    public void SetBarMaterial(Material inputMaterial)
    {
        barMaterial = inputMaterial;
        Bar.GetComponent<MeshRenderer>().sharedMaterial = barMaterial;
    }

    public bool IsBarMoving()
    {
        return false;
    }

    public void DestroyCoins(int Index)
    {
        // Walking backwards keeps RemoveAt from shifting entries not yet checked; with indices
        // [0,1,2] and Index 1, entries 2 then 1 go, leaving [0].
        for(int i = CoinList.Count - 1; i >= 0; --i)
        {
            if (CoinList[i].GetComponent<CoinController>().BridgeIndex >= Index)
            {
                Debug.Log("destroying coin bridge index " + i);

                Destroy(CoinList[i].gameObject);
                CoinList.RemoveAt(i);
            }
            else
            {
                continue;
            }

        }
    }

    public void IssueCoin(Vector3 position, int BridgeIndex)
    {


        // Each coin is linked to the bar, activated after 0.25 s and tagged with its bridge index.
        GameObject coin = Instantiate(CoinPrefab, position, Quaternion.identity);
        coin.GetComponent<CoinController>().SetBarInstance(Bar);
        coin.GetComponent<CoinController>().ActivateCoinWithDelay(0.25f);
        coin.GetComponent<CoinController>().BridgeIndex = BridgeIndex;
        CoinList.Add(coin);

    }

    public void MoveBarWithRotation(float Rotation)
    {
        Debug.Log("Move bar local duration = " + LocalDurationForSpeed);
        // Angles are compared exactly, so any other value starts no tween.
        if (Rotation == 0 || Rotation == 180)
        {
            // The first move shifts half a unit negative; the second waits that same duration,
            // then yoyos a full unit forever, so the bar swings between -0.5 and +0.5 around its
            // start. Blendable moves add together rather than override.
            Bar.transform.DOBlendableMoveBy(new Vector3(-0.5f, 0.0f, 0.0f), LocalDurationForSpeed);
            Bar.transform.DOBlendableMoveBy(new Vector3(1, 0.0f, 0.0f), LocalDurationForSpeed).SetEase(Ease.InOutQuad).SetDelay(LocalDurationForSpeed).SetLoops(-1, LoopType.Yoyo);
        }
        else if (Rotation == 90 || Rotation == 270)
        {
            Bar.transform.DOBlendableMoveBy(new Vector3(0.0f, 0.0f, -0.5f), LocalDurationForSpeed);
            Bar.transform.DOBlendableMoveBy(new Vector3(0, 0.0f, 1), LocalDurationForSpeed).SetEase(Ease.InOutQuad).SetDelay(LocalDurationForSpeed).SetLoops(-1, LoopType.Yoyo);

        }
        
    }

    public void PauseBar()
    {
        Debug.Log("pause bar");
        Bar.transform.DOPause();
    }

    public void ResumeBar()
    {
        Debug.Log("resume bar");
        Bar.transform.DOPlay();
    }

    public void MoveBarToMiddle(float Rotation)
    {
        // Stops every tween on the bar, including the endless yoyo, so the slide below is not
        // blended with it.
        Bar.transform.DOKill(true);

        Debug.Log("Move bar middle local duration = " + LocalDurationForSpeed);

        
        // Only local X is tweened, reaching zero after a 0.25 s delay and 0.5 s move.
        Bar.transform.DOLocalMoveX(0.0f, 0.5f).SetDelay(0.25f);
        
    }
}
