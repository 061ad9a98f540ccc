/*
 * Destroys its GameObject time seconds after Start runs, 2 by default.
 */
using UnityEngine;

public class AutoDelete : MonoBehaviour {
    public float time = 2;
    void Start() {
        Destroy(gameObject, time);
    }
}
