/*
 * A horizontal ScrollRect that snaps to whole pages after a drag and keeps an IndicatorPanel in
 * step. Init must be called with the page count, because with one page or fewer the drag handlers
 * run only the base behavior. OnEndDrag picks the target page and sets a velocity toward it.
 * SnapToPosition then checks each frame until the position settles, pins it, marks the indicator
 * and raises OnScrollPage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class PagedScrollRect : ScrollRect
{
	/// <summary>
	/// Width of one page in content units. It must be set to a nonzero value before dragging, since
	/// OnEndDrag divides by it.
	/// </summary>
	float pageWidth;
	public float PageWidth
	{
		get { return pageWidth; }
		set { pageWidth = value; }
	}

    public IndicatorPanel indicatorPanel;

    RectTransform rectTransform;
    RectTransform contentRectTransform;
    float startingNormalizedPosition;
    bool isDragging = false;
    int pageIndex;
    int pageCount;

    public event Action<int> OnScrollPage;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        contentRectTransform = content.GetComponent<RectTransform>();
        // Replaces any inspector value with the first IndicatorPanel on this object or its
        // children, or null if there is none. content must be assigned before Awake runs.
        indicatorPanel = GetComponentInChildren<IndicatorPanel>();
    }

    public void Init(int pageCount)
    {
        this.pageCount = pageCount;
        indicatorPanel.Init(pageCount);
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        if (pageCount <= 1) return;

        isDragging = true;
        startingNormalizedPosition = horizontalNormalizedPosition;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        if (pageCount <= 1) return;

        isDragging = false;

        // Example: a PageWidth of 500 and content at x = -1300 give an expected page of floor(2.6)
        // = 2.
        float curOffset = Mathf.Abs(contentRectTransform.anchoredPosition.x);
        int expectedPageIndex = Mathf.FloorToInt(curOffset / PageWidth); // Page index when there is no swipe

        // Calculate page index for scrolling
        float normalizedDelta = horizontalNormalizedPosition - startingNormalizedPosition;
        float minimumScrollVelocity = 0.05f;
        float scrollDistance = 9000f;

        // A forward drag of at least 0.05 in normalized position moves one page past the expected
        // page, capped at the last page; shorter or backward drags keep the expected page. With 5
        // pages, an expected page of 2 and a delta of 0.1, pageIndex becomes 3.
        if (Mathf.Abs(normalizedDelta) < minimumScrollVelocity || normalizedDelta < 0)
        {
            pageIndex = expectedPageIndex; // Use expected
        }
        else
        {
            if (expectedPageIndex + 1 < pageCount)
                pageIndex = expectedPageIndex + 1; // Next item
            else
                pageIndex = expectedPageIndex; // Maximum
        }


        // Pages are spread evenly over 0 to 1, so with 5 pages, page 3 sits at 1/4 * 3 = 0.75.
        // pageCount is at least 2 here, so the divisor is never zero.
        float endNormalizedPosition = 1f / (pageCount - 1) * pageIndex;
        float direction = endNormalizedPosition - horizontalNormalizedPosition;

        // Velocity is -36000 times the remaining normalized distance. Moving from 0.6 to 0.75
        // gives -5400, and the negative x pushes the content toward higher positions.
        velocity = new Vector2(scrollDistance * (direction / 0.25f) * -1f, 0f);
        StartCoroutine(SnapToPosition(endNormalizedPosition));
    }

    IEnumerator SnapToPosition(float endNormalizedPosition)
    {
        float initialNormalizedPosition = horizontalNormalizedPosition;
        // A target at or below the starting position counts as scrolling left.
        bool isScrollingLeft = (endNormalizedPosition - initialNormalizedPosition) > 0 ? false : true;

        // A new drag ends the loop without snapping or raising the event.
        while (!isDragging)
        {
            // Normal approach method
            float diff = Mathf.Abs(horizontalNormalizedPosition - endNormalizedPosition);
            // Stops once the position is within 0.001 of the target, or after it has passed the
            // target in the direction of travel.
            if (diff < 0.001f ||
                (isScrollingLeft && horizontalNormalizedPosition < endNormalizedPosition) ||
                (!isScrollingLeft && horizontalNormalizedPosition > endNormalizedPosition)
            )
            {
                velocity = Vector2.zero;
                horizontalNormalizedPosition = endNormalizedPosition;
                SetIndicatorActive(pageIndex);

                if (OnScrollPage != null)
                {
                    OnScrollPage(pageIndex);
                }
                break;
            }

            // Snap method
            if ((velocity.x > 0 && velocity.x < 4f) || (velocity.x < 0 && velocity.x > -4f))
            {
                velocity = Vector2.zero;
                horizontalNormalizedPosition = endNormalizedPosition;
                SetIndicatorActive(pageIndex);

                if (OnScrollPage != null)
                {
                    OnScrollPage(pageIndex);
                }
                break;
            }

            yield return null;
        }
    }

    private void SetIndicatorActive(int page)
    {
        if(indicatorPanel != null)
        {
            indicatorPanel.SetIndicatorActive(page);
        }
    }
}
