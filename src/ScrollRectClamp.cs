/*
 * Turns off a ScrollRect's elastic bounce while the view is in the lower or upper half, as the two
 * flags choose, and keeps it elastic elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollRectClamp : MonoBehaviour
{
    public ScrollRect scrollRect;
    public bool clampBottom;
    public bool clampTop;

    private void Awake()
    {
        // The scrollRect field must be assigned before Awake runs, because it is not looked up
        // here.
        scrollRect.onValueChanged.AddListener(OnScrollPosChanged);
    }

    private void OnScrollPosChanged(Vector2 scroll)
    {
        // A y of 0 is the bottom and 1 is the top, so exactly 0.5 falls through to Elastic.
        if (clampBottom && scroll.y < 0.5f)
        {
            scrollRect.movementType = ScrollRect.MovementType.Clamped;
        }
        else if (clampTop && scroll.y > 0.5f)
        {
            scrollRect.movementType = ScrollRect.MovementType.Clamped;
        }
        else
        {
            scrollRect.movementType = ScrollRect.MovementType.Elastic;
        }
    }
}
