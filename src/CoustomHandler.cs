/*
 * Scene singleton set in Awake with empty ToLeft and ToRight handlers.
 */
using UnityEngine;

public class CoustomHandler : MonoBehaviour
{
    public static CoustomHandler instance;
    private void Awake()
    {
        instance = this;
    }
    public void ToLeft()
    {
    }
    public void ToRight()
    {
    }
}
