using UnityEngine;
using DG.Tweening;

public class ScrollCharacterController : MonoBehaviour
{
    private int characternumber;

    public GameObject Color;
    public GameObject Gray;
    // Use this for initialization
    void Start()
    {
        Debug.Log("the object Tag is " + characternumber);
    }

    public void StartRotating()
    {
    }

    /// <summary>
    /// Entering a trigger grows this entry to 2.25 over 0.35 seconds and hands its number to the
    /// selection setter.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        this.gameObject.transform.DOScale(2.25f, 0.35f);

        Debug.Log("got into on canvas trigger enter setting the character number to " + characternumber);
        setGameManagerSelectedCharacterTo(characternumber);
    }

    public void SetColorOn()
    {
        Color.SetActive(true);
        Gray.SetActive(false);

    }
    private void setGameManagerSelectedCharacterTo(int value)
    {
    }
    void OnTriggerExit(Collider other)
    {
        Debug.Log("got into on canvas trigger enter");
        // Shrinks the entry back to 1.5 over 0.2 seconds.
        this.gameObject.transform.DOScale(1.5f, 0.2f);
    }
}
