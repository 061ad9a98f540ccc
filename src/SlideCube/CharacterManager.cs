/*
 * Persistent singleton that holds the character prefabs and the index of the selected one, stored
 * in PlayerPrefs so it survives restarts.
 */
using UnityEngine;

namespace SlideCube
{
    public class CharacterManager : MonoBehaviour
    {
        public static readonly string CURRENT_CHARACTER_KEY = "SGLIB_CURRENT_CHARACTER";

        public static CharacterManager Instance;

        public GameObject[] characters;
        public int CurrentCharacterIndex
        {
            get
            {
                // Defaults to 0 when nothing has been saved.
                return PlayerPrefs.GetInt(CURRENT_CHARACTER_KEY, 0);
            }
            set
            {
                PlayerPrefs.SetInt(CURRENT_CHARACTER_KEY, value);
                PlayerPrefs.Save();
            }
        }

        private void Awake()
        {
            // Any later copy, such as one from reloading the scene, destroys itself so the first
            // keeps Instance.
            if (Instance)
            {
                DestroyImmediate(gameObject); return;
            }
            else
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }
    }
}
