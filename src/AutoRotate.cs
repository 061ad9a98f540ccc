/*
 * Spins its object about the Y axis every frame and can spawn a playing copy of a particle prefab
 * at its position.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour {
    public float speed = 2;
    public GameObject coinParticle;
    void Update() {
        // Rotate takes degrees and deltaTime makes speed a per-second rate, so 2 turns the object
        // 2° each second.
        transform.Rotate(new Vector3(0, 1 * speed * Time.deltaTime, 0));
    }
    public void PlayParticle() {
        GameObject obj = Instantiate(coinParticle);
        obj.transform.position = transform.position;
        obj.GetComponent<ParticleSystem>().Play();
    }
}
