/*
 * Moves a paged scroll view one page per drag release, keeping Index within 0..PagesCount-1, and
 * slides Content to that page.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollWithSwipe : MonoBehaviour, IEndDragHandler
{
    public int PagesCount;
    public int Index;

    public void OnEndDrag(PointerEventData pEventData)
    {
        // Ending left of the press advances: going from Index 0 to 1 in a 480-wide viewport puts
        // Content at x = -480. Content is repositioned even when the index is clamped.
        int lNext = Index + (pEventData.position.x < pEventData.pressPosition.x ? 1 : -1);
        if (lNext >= 0 && lNext < PagesCount)
        {
            Index = lNext;
        }
        RectTransform lViewport = (RectTransform)transform.Find("Viewport");
        ((RectTransform)lViewport.Find("Content")).anchoredPosition = new Vector2(-Index * lViewport.rect.width, 0);
    }
}
