using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the character row at Start. It places a Random entry first, then one instance per
/// CharacterList item, appended in order to CharacterScrollList.
/// </summary>
public class ScrollCharacterGenerator : MonoBehaviour
{
    public CharacterPageManager CharacterPage;
    public PlayerController playerController;
    public List<GameObject> CharacterScrollList;
    public GameObject randomPrefab;

    private void Start()
    {
        //Spawn all characters
        SpawnCharacter();
        if (playerController != null)
        {
            Debug.Log("player is not null");
        }
        else
        {
            Debug.Log("player is null");
        }
    }

    /// <summary>
    /// Does nothing while this GameObject is inactive, so the unlocked flag stays unset. The index
    /// must be valid for CharacterScrollList.
    /// </summary>
    public void MakeCharacterAlive(int index)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        GameObject temp = CharacterScrollList[index];
        temp.GetComponent<CharacterClass>().unlocked = true;
        for (int i = 0; i < temp.transform.childCount; i++)
        {
            // CarParticle is skipped, and every other direct child needs a MeshRenderer.
            if (temp.transform.GetChild(i).name != "CarParticle")
            {
                temp.transform.GetChild(i).GetComponent<MeshRenderer>().sharedMaterial = playerController.carGameMaterial;
            }
        }
        // The unlock sound plays when the scale-up tween starts, not at the moment of the call.
        temp.transform.DOScale(Vector3.one * 2.2f, 0.5f).OnStart(() =>
        {
            GetComponent<AudioSource>().Play();
        }
        );
        temp.transform.DOBlendableLocalRotateBy(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
    }

    private void SpawnCharacter()
    {
        float x = 0;
        float y = 0;
        // With spacing 2, Random sits at x -2 and character i at 2*i, giving 0, 2, 4 and so on.
        float offset = 2f;
        GameObject random = (GameObject)Instantiate(randomPrefab);
        random.name = "Random";
        random.transform.position = new Vector3(x - offset, y, 0);
        // With worldPositionStays false, the position set above becomes the local position under
        // this row.
        random.transform.SetParent(transform, false);
        random.transform.DOBlendableLocalRotateBy(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        random.AddComponent<CharacterScrollerController>();
        random.GetComponent<CharacterScrollerController>().SetCharacterPageManager(CharacterPage.GetComponent<CharacterPageManager>());
        for (int i = 0; i < playerController.CharacterList.Count; i++)
        {

            GameObject car = (GameObject)Instantiate(playerController.CharacterList[i]);
            car.AddComponent<CharacterClass>();
            CharacterClass tempCarClass = car.GetComponent<CharacterClass>();
            // CharacterList order must match the CharacterType enum order.
            tempCarClass.CreateNewCharacter((CharacterClass.CharacterType)i);
            CharacterMovement tempCarMovement = car.GetComponent<CharacterMovement>();
            tempCarMovement.SetCharacterStatInstance(tempCarClass);
            car.name = car.GetComponent<CharacterClass>().charName;
            // Layer 15 goes on the root and its direct children only. Deeper descendants keep
            // their own layer.
            car.layer = 15;
            for (int y2 = 0; y2 < car.transform.childCount; y2++)
            {
                car.transform.GetChild(y2).GetComponent<Transform>().gameObject.layer = 15;
            }
            if (!car.GetComponent<CharacterClass>().unlocked)
            {
                for (int x2 = 0; x2 < car.transform.childCount; x2++)
                {
                    // CarParticle is skipped, as in MakeCharacterAlive.
                    if (car.transform.GetChild(x2).name != "CarParticle")
                    {
                        car.transform.GetChild(x2).GetComponent<MeshRenderer>().sharedMaterial = playerController.blackAndWhite;
                    }
                }
            }
            else
            {
                car.transform.DOBlendableLocalRotateBy(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
            }
            tempCarMovement.ShowCrown();
            Vector3 tempAngle = car.transform.rotation.eulerAngles;
            tempAngle.y = 150;
            // Only yaw is forced to 150, and the x and z angles are kept. SetParent(false) below
            // turns it into the local rotation.
            car.transform.rotation = Quaternion.Euler(tempAngle);
            car.transform.position = new Vector3(x + (offset * i), y, 0);
            car.transform.SetParent(transform, false);
            car.AddComponent<CharacterScrollerController>();
            car.GetComponent<CharacterScrollerController>().SetCharacterPageManager(CharacterPage.GetComponent<CharacterPageManager>());
            car.AddComponent<BoxCollider>();
            car.GetComponent<BoxCollider>().center = new Vector3(-0.000160031f, 0.5063908f, -0.1302695f);
            car.GetComponent<BoxCollider>().size = new Vector3(0.5498356f, 1.10912f, 0.739518f);
            car.AddComponent<Rigidbody>();
            // Kinematic, so physics never moves the character while the box collider stays in
            // place.
            car.GetComponent<Rigidbody>().isKinematic = true;
            CharacterScrollList.Add(car);
        }
    }
}
