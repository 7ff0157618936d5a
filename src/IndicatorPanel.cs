/*
 * Shows a row of page-indicator dots instantiated from the Resources prefab Prefab/Indicator under
 * this transform, with one dot tinted activeColor and the rest tinted deactiveColor.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using BrataRen.Bounzy;

public class IndicatorPanel : MonoBehaviour
{
    // number of indicators
    int indicatorCount;
    // indicator images
    [SerializeField] Sprite indicatorSprite;
    [SerializeField] Color activeColor;
    [SerializeField] Color deactiveColor;
    Image[] indicatorImages = new Image[0];

    GameObject indicator;

    void Start()
    {
        indicator = Resources.Load<GameObject>("Prefab/Indicator");
    }

    void OnDisable()
    {
        // Dots are destroyed on disable, so Init must run again after each re-enable; before the
        // first Init there are none.
        for (int i = 0; i < indicatorImages.Length; i++)
        {
            Destroy(indicatorImages[i].gameObject);
        }
    }

    public void Init(int count)
    {
        indicatorCount = count;

        // A count of 0 gives an empty array and no dots.
        indicatorImages = new Image[indicatorCount];

        // Init can run before Start, so the prefab is loaded here when it is still missing.
        if (indicator == null)
        {
            indicator = Resources.Load<GameObject>("Prefab/Indicator");
        }

        // generate indicators
        for (int i = 0; i < indicatorCount; i++)
        {
            GameObject obj = Instantiate(indicator, transform, false);
            Image img = obj.GetComponent<Image>();
            indicatorImages[i] = img;
            img.sprite = indicatorSprite;
        }
        
        SetIndicatorActive(0);
    }

    public void SetIndicatorActive(int index)
    {
        for (int i = 0; i < indicatorImages.Length; i++)
        {
            // An index outside 0 to count-1 leaves every dot in deactiveColor.
            indicatorImages[i].color = (i == index) ? activeColor : deactiveColor;
        }
    }
}
