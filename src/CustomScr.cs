/*
 * Drives the grid-size picker. On Start it picks page 0, or the saved ScroolIndex page when
 * GameGridManager.instance.isPay is set, and asks drag to show it. SetState turns a page index
 * into a title, the grid Number and CurrentTypeIndex on the shared GameGridManager, the play
 * button's enabled state and a row of highlighted markers. The arrows compute a neighbouring page
 * and pass it to drag.pageTo; index itself only changes through SetCurrentIndex.
 */
using UnityEngine;
using UnityEngine.UI;
public class CustomScr : MonoBehaviour
{
    public DraImg drag;
    private int index;
    public GameObject left;
    public GameObject right;
    public Button btn_Play;
    public GameObject leve2state;
    public GameObject leve3state;
    public RectTransform[] cubeStateArr;
    public Text txtTitle;
    // Start is called before the first frame update
    void Start()
    {
        Init();
    }
    private void Init()
    {
        int id = 0;
        if (GameGridManager.instance.isPay)
        {
            // Without isPay the stored page is ignored, so the picker starts at 5 x 5; a missing
            // key also reads as 0.
            id = GamePlayerPrefs.GetInt(ConstName.ScroolIndex);
        }
        else
        {
            id = 0;
        }
        drag.pageTo(id);
        // Init calls SetState directly and leaves index at its default 0 until SetCurrentIndex
        // runs.
        SetState(id);
    }
    public void PageTo(int i)
    {
        drag.pageTo(i);
    }
    public void SetCurrentIndex(int id)
    {
        index = id;
        SetState(index);
    }
    public void ToLeft()
    {
        int i = 0;
        // Pages 0 and 1 wrap into each other: from 0 this goes to 1, and from 2 it also goes to 1.
        if (index == 0)
        {
            i = 1;
        }
        else
        {
            i = index - 1;
        }
        drag.pageTo(i);
    }
    public void ToRight()
    {
        int i = 0;
        // From 1 this wraps to 0, from 0 it goes to 1, and from 2 it passes 3.
        if (index == 1)
        {
            i = 0;
        }
        else
        {
            i = index + 1;
        }
        drag.pageTo(i);
    }
    /// <summary>
    /// Only ids 0, 1 and 2 change game settings; any other id keeps the 5 x 5 title and leaves
    /// GameGridManager untouched, while the markers still update.
    /// </summary>
    private void SetState(int id)
    {
        string txt = "5 x 5";
        switch (id)
        {
            case 0:
                txt = "5 x 5";
                // Number is the grid side length: 5 for page 0, 7 for page 1, and 9 for page 2
                // only when isPay is set.
                GameGridManager.instance.Number = 5;
                GameGridManager.instance.CurrentTypeIndex = 0;
                btn_Play.interactable = true;
                break;
            case 1:
                GameGridManager.instance.CurrentTypeIndex = 1;
                {
                    txt = "7 x 7";
                    btn_Play.interactable = true;

                    GameGridManager.instance.Number = 7;
                }
                break;
            case 2:
                {

                    txt = "9 x 9";
                    GameGridManager.instance.CurrentTypeIndex = 2;
                    // Locked page: the lock overlay shows and play is disabled, while
                    // CurrentTypeIndex is already 2 and Number keeps the last page's value, e.g. 7
                    // after coming from page 1.
                    if (!GameGridManager.instance.isPay)
                    {
                        leve3state.SetActive(true);
                        btn_Play.interactable = false;
                    }
                    else
                    {
                        leve3state.SetActive(false);
                        btn_Play.interactable = true;

                        GameGridManager.instance.Number = 9;
                    }
                }
                break;
        }
        txtTitle.text = txt;
        // The selected marker grows to 24 x 24 and turns yellow, and all others reset to 20 x 20
        // white, so only one is highlighted; each element needs an Image component.
        for (int i = 0; i < cubeStateArr.Length; i++)
        {
            if (i != id)
            {
                cubeStateArr[i].sizeDelta = new Vector2(20, 20);
                cubeStateArr[i].GetComponent<Image>().color = Color.white;
            }
            else
            {
                cubeStateArr[i].sizeDelta = new Vector2(24, 24);
                cubeStateArr[i].GetComponent<Image>().color = Color.yellow;
            }
        }
    }
}
