/*
 * Turns the object to face the direction its parent PlayerController reports through
 * PlayMoveDirEnv. Each direction tweens the rotation to fixed Euler angles (x, yaw, z) over
 * duration seconds, with yaw taken from left, right, back or forward. Any running turn is killed
 * first, so only the newest one is active. It subscribes in OnEnable, unsubscribes in OnDisable,
 * and needs a PlayerController on the parent.
 */
using UnityEngine;
using DG.Tweening;
using SlideCube;
public class SimpleHeroMoveDir : MonoBehaviour, IHeroMoveDir
{
    /// <summary>
    /// Yaw targets in degrees: Left 95, Right -95, Back 180 and Forward 0 unless set; x and z stay
    /// as configured for every direction.
    /// </summary>
    public float left = 95;
    public float right = -95;
    public float back = 180;
    public float forward;
    public float duration = 0.2f;
    public float x, z;
    Tweener tw;
    void OnEnable()
    {
        transform.parent.GetComponent<PlayerController>().PlayMoveDirEnv += MoveHandler;
    }
    private void MoveHandler(PlayerController.PlayerMoveDir dir)
    {
        // Directions without a case leave the rotation alone.
        switch (dir)
        {
            case PlayerController.PlayerMoveDir.Left:
                ToLeft();
                break;
            case PlayerController.PlayerMoveDir.Right:
                ToRight();
                break;
            case PlayerController.PlayerMoveDir.Back:
                ToBack();
                break;
            case PlayerController.PlayerMoveDir.Forward:
                ToForward();
                break;
        }
    }

    void OnDisable()
    {
        transform.parent.GetComponent<PlayerController>().PlayMoveDirEnv -= MoveHandler;

    }
    void CloseTweener()
    {
        if (tw != null)
        {
            // Kill(false) leaves the rotation where the old tween stopped, so the next tween
            // starts from that angle.
            tw.Kill(false);
        }
    }
    public void ToLeft()
    {
        CloseTweener();
        tw = transform.DORotate(new Vector3(x, left, z), duration);
    }
    public void ToRight()
    {
        CloseTweener();
        tw = transform.DORotate(new Vector3(x, right, z), duration);
    }
    public void ToForward()
    {
        CloseTweener();
        tw = transform.DORotate(new Vector3(x, forward, z), duration);
    }
    public void ToBack()
    {
        CloseTweener();

        tw = transform.DORotate(new Vector3(x, back, z), duration);
    }
}
