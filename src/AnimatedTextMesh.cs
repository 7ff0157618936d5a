/*
 * Tweens a TextMeshPro label from the integer it shows, or from 0 or 1 when a flag is set, to a
 * target over animDuration with ease-out-quart. Cancel stops the tween and snaps the label to the
 * target.
 */
using System;
using TMPro;
using UnityEngine;

public class AnimatedTextMesh : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI animatedText;
    int targetValue;
    [SerializeField] bool IsFromZero;
    [SerializeField] bool IsFromOne;
    [SerializeField] float animDuration = 1f;

    public void SetInt(int value)
    {
        if (IsFromZero)
        {
            animatedText.text = "0";
        }

        // This check runs after IsFromZero, so when both flags are set the count starts at 1.
        if (IsFromOne)
        {
            animatedText.text = "1";
        }

        targetValue = value;
        LeanTween.value(gameObject, Int32.Parse(animatedText.text), value, animDuration).setEase(LeanTweenType.easeOutQuart).setOnUpdate((float val) => {
     
            // Updates stop once the label reaches targetValue in either direction; from 1 to 5,
            // frames are written until it reads 5.
            if (value >= Int32.Parse(animatedText.text) && targetValue > Int32.Parse(animatedText.text)) {
                animatedText.text = ((int)val).ToString();
            }
            else if (value <= Int32.Parse(animatedText.text) && targetValue < Int32.Parse(animatedText.text)) {
                animatedText.text = ((int)val).ToString();
            }
        });
    }

    public void Cancel()
    {
        LeanTween.cancel(gameObject);
        animatedText.text = targetValue.ToString();
    }
}
