/*
 * MonoBehaviour whose only method, Start, has an empty body.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
public class StartLoadNext : MonoBehaviour
{
    void Start()
    {
    }
}
