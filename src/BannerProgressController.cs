/*
 * Animates the two end-of-run progress bars, one for the car edition and one for the character
 * crown. Each Setup method places the fill and the icon at fromScore divided by the requirement.
 * Each Animate method waits 1 s, then tweens the fill and the icon's x position to toScore while
 * the icon bobs; when the x tween starts, a coroutine counts the label down in 20 steps. Both
 * counters end in CheckIfReached, which reads the shared carProgress and crownProgress to open the
 * unlocking page or the game over menu. Only the first call acts, because it sets hasBeenChecked,
 * which this class never clears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

using DG.Tweening;
using DG.Tweening.Plugins.Options;
using I2.Loc;

public class BannerProgressController : MonoBehaviour
{
    public Image carProgressLayer;
    public Image carImage;
    public Image carTargetImage;
    public Text carProgressLabel;
    /// <summary>
    /// Fraction of the car requirement reached. Setup sets it to the starting value and Animate to
    /// the target value, and CheckIfReached compares it with 1.
    /// </summary>
    private float carProgress;
    public PlayerController player;


    public CanvasController canvasInstance;
    public Image crownProgressLayer;
    public Image characterImage;
    public Image crownImage;
    public Text crownProgressLabel;
    /// <summary>
    /// Set by the first CheckIfReached call, so the counter that finishes second does nothing.
    /// </summary>
    public bool hasBeenChecked;
    /// <summary>
    /// Crown sprites, indexed by the crown level's integer value.
    /// </summary>
    public List<Sprite> crownList;
    private float crownProgress;




    /// <summary>
    /// The exact comparison with 1f works because BannerController caps toScore at the requirement,
    /// and n / n is exactly 1 in float (for example 150 / 150). Going by the branches, the first
    /// argument of ActivateUnlockingPageFor stands for the crown and the second for the car.
    /// </summary>
    private void CheckIfReached() //check if it is time for crown unlock and also show game over menu
    {
        Debug.Log("car progress is " + carProgress);
        Debug.Log("crown progress is " + crownProgress);
        if (hasBeenChecked)
        {
            return;
        }
        if (carProgress == 1f && crownProgress == 1f)
        {
            canvasInstance.ActivateUnlockingPageFor(true, true);
        }
        else if (carProgress == 1f)
        {
            canvasInstance.ActivateUnlockingPageFor(false, true);
        }
        else if (crownProgress == 1f)
        {
            canvasInstance.ActivateUnlockingPageFor(true, false);
        }
        else
        {
            canvasInstance.DisplayGameOverMenu();
        }
        hasBeenChecked = true;
    }

    public void SetupCarProgressUI(CarClass car, int fromScore)
    {
        Debug.Log("Car current class level is " + car.carLevel);
        Debug.Log("Car current selected class level is " + car.selectedCarLevel);

        // Example: requirement 200, fromScore 50 and bar width 400 give progress 0.25 and icon x
        // 100.
        float width = carProgressLayer.GetComponent<RectTransform>().rect.width;
        carProgress = (float)fromScore / car.nextCarLevelRequirement;
        carProgressLayer.fillAmount = carProgress;
        float x = (carProgress) * width;
        Vector2 tempCarPosition = carImage.GetComponent<RectTransform>().anchoredPosition;
        carImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, tempCarPosition.y);
        // The icon shows the selected edition's sprite, indexed by car type.
        switch (car.selectedCarLevel)
        {
            case CarClass.CarLevel.carBasic:
                carImage.sprite = player.CarBasicUIList[(int)car.carType];
                break;
            case CarClass.CarLevel.carSilver:
                carImage.sprite = player.CarSilverUIList[(int)car.carType];
                break;
            case CarClass.CarLevel.carGold:
                carImage.sprite = player.CarGoldUIList[(int)car.carType];
                break;

        }
        // The target sprite and label follow the unlocked level. A gold car matches no case and
        // leaves both unchanged.
        switch (car.carLevel)
        {
            case CarClass.CarLevel.carBasic:
                carTargetImage.sprite = player.CarSilverUIList[(int)car.carType];
                carProgressLabel.text = (car.nextCarLevelRequirement - fromScore) + " UNTIL SILVER EDITION";
                break;
            case CarClass.CarLevel.carSilver:
                carTargetImage.sprite = player.CarGoldUIList[(int)car.carType];
                carProgressLabel.text = (car.nextCarLevelRequirement - fromScore) + " UNTIL GOLD EDITION";
                break;
        }
    }
    /// <summary>
    /// Shared by the bar, the icon and the label counter so they all finish together. Gaps under 20
    /// points take 0.45 s; any other gap takes 0.8 s.
    /// </summary>
    private float GetAnimationDuration(int distance)
    {
        if (distance < 20)
        {
            return 0.45f;
        }
        return 0.8f;
    }
    public void AnimateCarProgress(CarClass car, int fromScore, int toScore)
    {
        // Runs Setup first so the tweens start from fromScore's position.
        SetupCarProgressUI(car, fromScore);
        float delay = 1f;
        int distance = toScore - fromScore;
        float width = carProgressLayer.GetComponent<RectTransform>().rect.width;
        carProgress = (float)toScore / car.nextCarLevelRequirement;

        float animationDuration = GetAnimationDuration(distance);
        carProgressLayer.DOFillAmount(carProgress, animationDuration).SetDelay(delay);
        float x = (carProgress) * width;
        // Bobs the icon 0.125 s up to y 40 and back, six yoyo loops, for 0.75 s of hopping.
        carImage.GetComponent<RectTransform>().DOAnchorPosY(40, 0.125f, false).SetDelay(delay).SetLoops(6, LoopType.Yoyo);
        // OnStart fires when the 1 s delay ends, so the label countdown begins with the movement.
        // The label counts points remaining: requirement 200 and a move from 150 to 180 count 50
        // down to 20.
        carImage.GetComponent<RectTransform>().DOAnchorPosX(x, animationDuration, false).SetDelay(delay).OnStart(delegate ()
        {
            string nextEdition = "SILVER";
            if (car.carLevel == CarClass.CarLevel.carSilver)
            {
                nextEdition = "GOLD";
            }
            StartCoroutine(UpdateCarLabel(nextEdition, car.nextCarLevelRequirement - fromScore, car.nextCarLevelRequirement - toScore));
        });

    }

    public void AnimateCharacterProgress(CharacterClass character, int fromScore, int toScore)
    {
        SetupCharacterProgressUI(character, fromScore);
        float delay = 1f;
        int distance = toScore - fromScore;
        float width = crownProgressLayer.GetComponent<RectTransform>().rect.width;
        crownProgress = (float)toScore / character.nextCrownRequirement;
        float animationDuration = GetAnimationDuration(distance);
        crownProgressLayer.DOFillAmount(crownProgress, animationDuration).SetDelay(delay);
        float x = (crownProgress) * width;
        characterImage.GetComponent<RectTransform>().DOAnchorPosY(40, 0.125f, false).SetDelay(delay).SetLoops(6, LoopType.Yoyo);
        // Same flow as the car version, but the icon moves with linear easing.
        characterImage.GetComponent<RectTransform>().DOAnchorPosX(x, animationDuration, false).SetEase(Ease.Linear).SetDelay(delay).OnStart(delegate ()
        {
            StartCoroutine(UpdateCharacterLabel((character.nextCrownRequirement - toScore).ToString() + " UNTIL CROWN", character.nextCrownRequirement - fromScore, character.nextCrownRequirement - toScore));
        });

    }

    /// <summary>
    /// After 0.25 s the label alternates gray and white every 0.1 s. It keeps going until the
    /// object is disabled or its coroutines are stopped.
    /// </summary>
    IEnumerator BlinkingProgressLabel(Text progressLabelToBlink)
    {
        yield return new WaitForSeconds(0.25f);
        while (true)
        {
            progressLabelToBlink.color = Color.gray;
            yield return new WaitForSeconds(0.1f);
            progressLabelToBlink.color = Color.white;
            yield return new WaitForSeconds(0.1f);
        }



    }

    /// <summary>
    /// Counts remaining points from fromScore down to toScore in 20 steps spread over the bar's
    /// duration. Example: 30 to 0 takes 0.8 s, one step every 0.04 s at 1.5 points per step, with
    /// labels 29, 27, 26 (ceilings of 28.5, 27, 25.5).
    /// </summary>
    IEnumerator UpdateCharacterLabel(string labelToUpdate, int fromScore, int toScore)
    {
        Debug.Log("update char from score to score " + fromScore + " " + toScore);
        int interval = 20;
        int distanceToAnimate = (fromScore - toScore);
        float animationDuration = GetAnimationDuration(distanceToAnimate);
        float delayInterval = animationDuration / interval;
        float delayBeforeShowingGameOver = 0f;
        // A reached goal waits 1 s before the check so "CROWN REACHED" can be seen. When nothing
        // changed, the loop is skipped and the wait is 0.15 s.
        if (toScore == 0)
        {
            delayBeforeShowingGameOver = 1f;
        }
        if (fromScore == toScore)
        {
            delayInterval = 0f;
            delayBeforeShowingGameOver = 0.15f;
        }

        crownProgressLabel.transform.DOScale(Vector3.one * 1.2f, 0.2f);
        canvasInstance.ScaleSmallScoreTo(1.2f);
        canvasInstance.PlayCountingScoreSFX();
        float i = fromScore;
        float decrement = (float)distanceToAnimate / interval;
        // Compared as a float, so a fractional step (a distance under 20) still counts down to the
        // target; a step that lands a hair above it takes one more.
        while (i > toScore)
        {
            i -= (decrement);
            crownProgressLabel.text = Mathf.CeilToInt(i) + " UNTIL CROWN";
            Debug.Log("i = " + i);
            yield return new WaitForSeconds(delayInterval);
            if (i <= 0f)
            {
                Debug.Log("i is less than 0 when i = " + i);
                crownProgressLabel.text = "CROWN REACHED";
                StartCoroutine("BlinkingProgressLabel", crownProgressLabel);
                break;
            }
        }
        canvasInstance.StopCountingScoreSFX();
        canvasInstance.ScaleSmallScoreTo(1f);
        // A reached goal keeps its label at 1.2 scale while it blinks.
        if (toScore > 0)
        {
            crownProgressLabel.transform.DOScale(Vector3.one, 0.2f);
        }
        yield return new WaitForSeconds(delayBeforeShowingGameOver);
        CheckIfReached();
    }

    /// <summary>
    /// Mirrors UpdateCharacterLabel for the car, with labelToUpdate naming the edition, which gives
    /// text such as "SILVER EDITION UNLOCKED".
    /// </summary>
    IEnumerator UpdateCarLabel(string labelToUpdate, int fromScore, int toScore)
    {
        Debug.Log("got into Car Label from score to score " + fromScore + " " + toScore);
        int interval = 20;
        int distanceToAnimate = (fromScore - toScore);
        float animationDuration = GetAnimationDuration(distanceToAnimate);
        float delayInterval = animationDuration / interval;
        float delayBeforeShowingGameOver = 0f;
        if (toScore == 0)
        {
            delayBeforeShowingGameOver = 1f;
        }
        if (fromScore == toScore)
        {
            delayInterval = 0f;
            delayBeforeShowingGameOver = 0.15f;
        }

        carProgressLabel.transform.DOScale(Vector3.one * 1.2f, 0.2f);
        canvasInstance.ScaleSmallScoreTo(1.2f);
        canvasInstance.PlayCountingScoreSFX();
        float i = fromScore;
        float decrement = (float)distanceToAnimate / interval;
        while (i > toScore)
        {
            i -= (decrement);
            carProgressLabel.text = Mathf.CeilToInt(i) + " UNTIL " + labelToUpdate + " EDITION";
            yield return new WaitForSeconds(delayInterval);
            if (i <= 0f)
            {
                carProgressLabel.text = labelToUpdate + " EDITION UNLOCKED";
                StartCoroutine("BlinkingProgressLabel", carProgressLabel);
                break;
            }
        }
        canvasInstance.StopCountingScoreSFX();
        canvasInstance.ScaleSmallScoreTo(1f);
        if (toScore > 0)
        {
            carProgressLabel.transform.DOScale(Vector3.one, 0.2f);
        }
        yield return new WaitForSeconds(delayBeforeShowingGameOver);
        CheckIfReached();
    }


    /// <summary>
    /// Places the crown bar and character icon at fromScore the same way as the car setup. It picks
    /// the character sprite by type and the crown sprite by level.
    /// </summary>
    public void SetupCharacterProgressUI(CharacterClass character, int fromScore)
    {
        float width = crownProgressLayer.GetComponent<RectTransform>().rect.width;
        crownProgress = (float)fromScore / character.nextCrownRequirement;

        crownProgressLayer.fillAmount = crownProgress;
        float x = (crownProgress) * width;
        Vector2 characterPosition = characterImage.GetComponent<RectTransform>().anchoredPosition;
        characterImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, characterPosition.y);

        crownProgressLabel.text = (character.nextCrownRequirement - fromScore) + " UNTIL CROWN";
        characterImage.sprite = player.CharacterColorUIList[(int)character.charType];
        Debug.Log("character crown Level is " + character.crownLevel);
        crownImage.sprite = crownList[(int)character.crownLevel];

    }


    private void AnimateCharacter()
    {
    }
}
