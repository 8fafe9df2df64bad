/*
 * Builds a row of car models under this object: a "Random" entry first, then one instance per
 * prefab in playerController.CarList. Each car gets a CarClass and a material picked by its level,
 * loses its wheel sphere colliders, and is put on layer 15. A locked car is greyed, and an
 * unlocked one spins forever. Cars are appended to CarScrollList in CarList order for MakeCarAlive
 * to index later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ScrollContentGenerator : MonoBehaviour
{
    public CarPageManager CarPage;
    public PlayerController playerController;
    public List<GameObject> CarScrollList;
    public GameObject randomPrefab;
    public SceneContainer sceneContainer;

    private void Start()
    {
        //Spawn all cars
        SpawnCars();
    }

    public void MakeCarAlive(int index)
    {
        // While this object is inactive, nothing is unlocked or animated.
        if(!gameObject.activeSelf)
        {
            return;
        }
        // Index i is the car created as CarType i, because spawning appends in CarList order.
        GameObject car = CarScrollList[index];
        car.GetComponent<CarClass>().unlocked = true;
        for (int i = 0; i < car.transform.childCount; i++)
        {
            if (car.transform.GetChild(i).name != "CarParticle")
            {
                car.transform.GetChild(i).GetComponent<MeshRenderer>().sharedMaterial = playerController.carGameMaterial;
            }
        }
        // Scales the car to 1.55 over half a second, with this generator's sound starting as the
        // tween begins.
        car.transform.DOScale(Vector3.one*1.55f, 0.5f).OnStart(() =>
        {
            GetComponent<AudioSource>().Play();
        }
        );
        // DORotate targets the absolute Euler angle (0, 360, 0), unlike the relative blendable
        // spin used in SpawnCars.
        car.transform.DORotate(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
    }

    private void SpawnCars()
    {
        // Random sits at x = -92.5, and car i at -90 + 2.5 * i, giving -90, -87.5, -85 and so on.
        float x = -90;
        float y = 0;
        float offset = 2.5f;
        GameObject random = Instantiate(randomPrefab);
        random.name = "Random";
        random.transform.position = new Vector3(x - offset, y, 0);
        random.transform.SetParent(transform, false);
        random.transform.DOBlendableLocalRotateBy(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        random.AddComponent<CarScrollerController>();
        random.GetComponent<CarScrollerController>().SetCarPageManager(CarPage);
        for (int i = 0; i < playerController.CarList.Count; i++)
        {

            GameObject car = Instantiate(playerController.CarList[i]);
            car.AddComponent<CarClass>();
            car.GetComponent<CarClass>().CreateNewCar((CarClass.CarType)i);
            // selectedCarLevel, cast to int, indexes CarMaterialList, so the list needs an entry
            // for each level value.
            int tempIndex = (int)car.GetComponent<CarClass>().selectedCarLevel;
            Material tempMaterial = sceneContainer.CarMaterialList[tempIndex];
            car.GetComponent<CarMovement>().SetCarMaterial(tempMaterial);
            car.name = car.GetComponent<CarClass>().carName;
            car.layer = 15;
            // Removes the SphereCollider from each of the four wheels; Destroy takes effect at the
            // end of the frame.
            Destroy(car.GetComponent<CarMovement>().Wheel1.GetComponent<SphereCollider>());
            Destroy(car.GetComponent<CarMovement>().Wheel2.GetComponent<SphereCollider>());
            Destroy(car.GetComponent<CarMovement>().Wheel3.GetComponent<SphereCollider>());
            Destroy(car.GetComponent<CarMovement>().Wheel4.GetComponent<SphereCollider>());

            Vector3 tempAngle = car.transform.rotation.eulerAngles;
            tempAngle.y = 150;
            car.transform.rotation = Quaternion.Euler(tempAngle);
            // Only direct children join layer 15; the root was set just above.
            for (int y2 = 0; y2 < car.transform.childCount; y2++)
            {
                car.transform.GetChild(y2).GetComponent<Transform>().gameObject.layer = 15;
            }
            // A locked car's children, apart from "CarParticle", get the blackAndWhite material;
            // each needs a MeshRenderer.
            if (!car.GetComponent<CarClass>().unlocked)
            {
                for (int x2 = 0; x2 < car.transform.childCount; x2++)
                {
                    if (car.transform.GetChild(x2).name != "CarParticle")
                    {
                        car.transform.GetChild(x2).GetComponent<MeshRenderer>().sharedMaterial = playerController.blackAndWhite;
                    }
                }
            }
            else
            {
                Debug.Log("got into rotating car forever");
                car.transform.DOBlendableLocalRotateBy(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
            }
            car.transform.position = new Vector3(x + (offset * i), y, 0);
            // With worldPositionStays false, the x position above is local to this object.
            car.transform.SetParent(transform, false);
            car.AddComponent<CarScrollerController>();
            car.GetComponent<CarScrollerController>().SetCarPageManager(CarPage);
            // The collider gets Unity's default sizing, and the kinematic Rigidbody keeps physics
            // forces from moving the car.
            car.AddComponent<BoxCollider>();
            car.AddComponent<Rigidbody>();
            car.GetComponent<Rigidbody>().isKinematic = true;
            CarScrollList.Add(car);
        }
    }

    
}
