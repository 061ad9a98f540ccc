/*
 * Mirrors the parent PlayerController's movement on this object's Animator. While enabled it
 * listens to PlayMoveDirEnv and MoveEndEnv and sets the isMove bool to true or false. OnDisable
 * removes both subscriptions, so a disabled object gets no events. The parent must carry a
 * PlayerController.
 */
using UnityEngine;

public class MoveAnimation : MonoBehaviour
{
    private Animator ani;
    void OnEnable()
    {
        transform.parent.GetComponent<SlideCube.PlayerController>().PlayMoveDirEnv += BeginMove;
        transform.parent.GetComponent<SlideCube.PlayerController>().MoveEndEnv += EndMove;
    }
    void OnDisable()
    {
        transform.parent.GetComponent<SlideCube.PlayerController>().PlayMoveDirEnv -= BeginMove;
        transform.parent.GetComponent<SlideCube.PlayerController>().MoveEndEnv -= EndMove;
    }
    void Start()
    {
        ani = GetComponent<Animator>();
    }
    private void BeginMove(SlideCube.PlayerController.PlayerMoveDir dir)
    {
        // OnEnable runs before Start, so an event arriving before Start finds ani null and is
        // skipped.
        if (ani != null)
        {
            ani.SetBool("isMove", true);
        }
    }
    private void EndMove()
    {
        if (ani != null)
        {
            ani.SetBool("isMove", false);
        }
    }
}
