/*
 * ResLoadMain loads the scene named GameMain, which must be in the build settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class TestDebug : MonoBehaviour
{
    public void ResLoadMain()
    {
        SceneManager.LoadScene("GameMain");
    }
}
