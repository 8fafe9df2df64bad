/*
 * Builds a row of selectable character models under this object: a "Random" entry on the left,
 * then one instance per prefab in playerController.CharacterList. Each instance gets a
 * CharacterClass, is put on layer 15, and is either greyed with blackAndWhite when locked or spun
 * forever when unlocked. Each also gets a collider, a kinematic Rigidbody and a
 * CharacterScrollerController wired to CharacterPage. Instances are appended to
 * CharacterScrollList in CharacterList order, so MakeCharacterAlive(index) relies on
 * SpawnCharacter having filled that list first.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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

    public void MakeCharacterAlive(int index)
    {
        // When this object is inactive, it returns without changing anything, so the entry stays
        // greyed and still.
        if (!gameObject.activeSelf)
        {
            return;
        }
        // Because spawning appends in CharacterList order, index i is the character created as
        // CharacterType i.
        GameObject character = CharacterScrollList[index];
        character.GetComponent<CharacterClass>().unlocked = true;
        // Children named "CarParticle" are skipped; every other direct child must have a
        // MeshRenderer, because its GetComponent result is used directly.
        for (int i = 0; i < character.transform.childCount; i++)
        {
            if (character.transform.GetChild(i).name != "CarParticle")
            {
                character.transform.GetChild(i).GetComponent<MeshRenderer>().sharedMaterial = playerController.carGameMaterial;
            }
        }
        // Grows the model to 2.2 times unit scale over half a second, and plays this generator's
        // AudioSource when the tween starts.
        character.transform.DOScale(Vector3.one * 2.2f, 0.5f).OnStart(() =>
        {
            GetComponent<AudioSource>().Play();
        }
        );
        // Adds 360 degrees of local Y rotation every 5 seconds at constant speed, restarting
        // forever; the blendable tween combines with other rotation tweens.
        character.transform.DOBlendableLocalRotateBy(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
    }

    private void SpawnCharacter()
    {
        // Entries sit offset apart on x: Random at -2, then character i at 2 * i, giving 0, 2, 4
        // and so on.
        float x = 0;
        float y = 0;
        float offset = 2f;
        GameObject random = Instantiate(randomPrefab);
        random.name = "Random";
        random.transform.position = new Vector3(x - offset, y, 0);
        // With worldPositionStays false, the position set above becomes a local position under
        // this object.
        random.transform.SetParent(transform, false);
        random.transform.DOBlendableLocalRotateBy(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        random.AddComponent<CharacterScrollerController>();
        random.GetComponent<CharacterScrollerController>().SetCharacterPageManager(CharacterPage);
        for (int i = 0; i < playerController.CharacterList.Count; i++)
        {

            GameObject character = Instantiate(playerController.CharacterList[i]);
            character.AddComponent<CharacterClass>();
            CharacterClass characterClass = character.GetComponent<CharacterClass>();
            // The loop index is cast to CharacterType, so CharacterList must follow the enum's
            // order.
            characterClass.CreateNewCharacter((CharacterClass.CharacterType)i);
            CharacterMovement characterMovement = character.GetComponent<CharacterMovement>();
            characterMovement.SetCharacterStatInstance(characterClass);
            character.name = character.GetComponent<CharacterClass>().charName;
            // Layer 15 is set on the root and its direct children only; deeper descendants keep
            // their layer.
            character.layer = 15;
            for (int y2 = 0; y2 < character.transform.childCount; y2++)
            {
                character.transform.GetChild(y2).GetComponent<Transform>().gameObject.layer = 15;
            }
            // Reads unlocked after CreateNewCharacter has run, so it reflects the state that call
            // set up.
            if (!character.GetComponent<CharacterClass>().unlocked)
            {
                for (int x2 = 0; x2 < character.transform.childCount; x2++)
                {
                    // CarParticle is skipped, as in MakeCharacterAlive.
                    if (character.transform.GetChild(x2).name != "CarParticle")
                    {
                        character.transform.GetChild(x2).GetComponent<MeshRenderer>().sharedMaterial = playerController.blackAndWhite;
                    }
                }
            }
            else
            {
                character.transform.DOBlendableLocalRotateBy(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
            }
            // ShowCrown is called for every character, locked or not.
            characterMovement.ShowCrown();
            Vector3 tempAngle = character.transform.rotation.eulerAngles;
            // Only the Y angle is forced to 150 degrees; X and Z keep their prefab values.
            tempAngle.y = 150;
            character.transform.rotation = Quaternion.Euler(tempAngle);
            character.transform.position = new Vector3(x + (offset * i), y, 0);
            character.transform.SetParent(transform, false);
            character.AddComponent<CharacterScrollerController>();
            character.GetComponent<CharacterScrollerController>().SetCharacterPageManager(CharacterPage);
            character.AddComponent<BoxCollider>();
            // The box has a fixed center and size rather than one fitted to the model.
            character.GetComponent<BoxCollider>().center = new Vector3(-0.000160031f, 0.5063908f, -0.1302695f);
            character.GetComponent<BoxCollider>().size = new Vector3(0.5498356f, 1.10912f, 0.739518f);
            character.AddComponent<Rigidbody>();
            // Kinematic, so physics forces do not move the model.
            character.GetComponent<Rigidbody>().isKinematic = true;
            CharacterScrollList.Add(character);
        }
    }
}
