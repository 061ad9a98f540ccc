/*
 * Describes one selectable character with a price and an unlock state stored in PlayerPrefs under
 * its upper-cased name. Unlock spends gold through GameGridManager when the player holds enough.
 */
using UnityEngine;

namespace SlideCube
{
    /// <summary>
    /// 角色
    /// </summary>
    public class Character : MonoBehaviour
    {
        public int characterSequenceNumber;
        public string characterName;
        public int price;

        /// <summary>
        /// ture的话，直接提供给玩家解锁
        /// </summary>
        public bool isFree;

        public bool IsUnlocked
        {
            get
            {
                // Free characters count as unlocked without any stored flag.
                return isFree || PlayerPrefs.GetInt(characterName, 0) == 1;
            }
        }

        private void Awake()
        {
            characterName = characterName.ToUpper();
        }

        public bool Unlock()
        {
            if (IsUnlocked) return true;
            // If gold is short, nothing is stored or spent and false is returned.
            if (GameGridManager.instance.GetGold() >= price)
            {
                PlayerPrefs.SetInt(characterName, 1);
                PlayerPrefs.Save();

                GameGridManager.instance.SetLessGold(price);
                return true;
            }

            return false;
        }
    }
}
