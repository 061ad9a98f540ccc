/*
 * Static helper that maps a GameObject's tag to the matching ChengeCube setter and passes state
 * through.
 */
using UnityEngine;
using SlideCube;
using UnityEngine.UI;
public class Toos : MonoBehaviour
{

    public static void SetCubeStateAuto(GameObject go, bool state)
    {
        // Tags are matched exactly and case-sensitively; any tag other than these six does
        // nothing. go must not be null, because its tag is read.
        switch (go.tag)
        {
            case "downC":
                ChengeCube.SetDownCube(state);

                break;
            case "upC":
                ChengeCube.SetUpCube(state);

                break;
            case "backC":
                ChengeCube.SetBackCube(state);

                break;
            case "forwardC":
                ChengeCube.SetForwardCube(state);

                break;
            case "leftC":
                ChengeCube.SetLeftCube(state);

                break;
            case "rightC":
                ChengeCube.SetRightCube(state);

                break;
        }
    }
}
