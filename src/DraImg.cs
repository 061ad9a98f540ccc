using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The page view of the board-size chooser. A drag turns one page: the finger moving left shows
/// the next page, moving right the previous one.
/// </summary>
public class DraImg : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public CustomScr custom;
    public RectTransform content;
    public float pageWidth = 1080;
    public int pageCount = 3;
    private int index;
    private Vector2 beginPosition;

    /// <summary>
    /// Shows page i and tells CustomScr, so the arrows and the title follow the page.
    /// </summary>
    public void pageTo(int i)
    {
        index = i;
        content.anchoredPosition = new Vector2(-i * pageWidth, content.anchoredPosition.y);
        custom.SetCurrentIndex(i);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        beginPosition = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float moved = eventData.position.x - beginPosition.x;
        if (moved < 0 && index < pageCount - 1)
        {
            pageTo(index + 1);
        }
        else if (moved > 0 && index > 0)
        {
            pageTo(index - 1);
        }
    }
}
