/*
 * Tweens a UI Text from the integer it shows, or from 0 when IsFromZero is set, to a target over
 * animDuration with an ease-out-quart curve. Cancel stops the tween on this GameObject and snaps
 * the text to the target.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedText : MonoBehaviour
{
    [SerializeField] private Text animatedText;
    int targetValue;
    [SerializeField] bool IsFromZero;
    [SerializeField] float animDuration = 1f;

    public void SetInt(int value)
    {
        if (IsFromZero)
        {
            animatedText.text = "0";
        }

        targetValue = value;
        // Int32.Parse throws unless the text already holds a plain integer.
        LeanTween.value(gameObject, Int32.Parse(animatedText.text), value, animDuration).setEase(LeanTweenType.easeOutQuart).setOnUpdate((float val) => {
     
                // A frame is written only while the shown number is short of targetValue; from 10
                // to 50, frames are written until the text reads 50.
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
