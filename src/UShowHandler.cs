/*
 * Keeps Link active exactly while this component is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UShowHandler : MonoBehaviour
{
    public GameObject Link;
    private void OnEnable()
    {
        Link.SetActive(true);
    }
    private void OnDisable()
    {
        Link.SetActive(false);
    }
}
