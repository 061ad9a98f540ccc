/*
 * Hover effect for a UI Image: pointer enter tweens its scale to 1.1 over one second, and pointer
 * exit tweens it back to 1, each from the current scale.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Item_Scale : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    Image img;
    Tweener tw;
    public void OnPointerEnter(PointerEventData eventData)
    {
        Clear();
        tw = img.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f),1);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Clear();
        tw = img.transform.DOScale(Vector3.one, 1);
    }


    void Start()
    {
        img = GetComponent<Image>();
       
    }
    void Clear()
    {
        if (tw != null)
        {
            // Kill(false) stops the old tween where it is without jumping to its end, so a quick
            // exit mid-grow shrinks from e.g. 1.05 rather than 1.1.
            tw.Kill(false);
        }
    }
}
