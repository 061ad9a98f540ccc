/*
 * A collectible that exists only during play: Start destroys it outside the Playing state.
 * Touching the player plays a sound, adds the default score and triggers the coin's particle
 * before removal, while touching a box just removes it.
 */
using UnityEngine;

namespace SlideCube
{
    public class PointCube : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            if (!GameManager.Instance.GameState.Equals(GameState.Playing))
            {
                Destroy(gameObject);
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.tag.Equals("Player"))
            {

                SoundManager.Instance.PlaySound(SoundManager.Instance.getPoint, false, true, 1);
                ScoreManager.Instance.AddScore(GameManager.Instance.defaultScore);
                transform.Find("Coin").GetComponent<AutoRotate>().PlayParticle();
                Destroy(gameObject);
            }
            else if (other.tag.Equals("Box"))
            {
                Destroy(gameObject);
            }
        }
    }
}
