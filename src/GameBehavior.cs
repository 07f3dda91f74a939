using System.Collections.Generic;
using UnityEngine;

namespace FreeCell
{
    /// <summary>
    /// Holds the card art and prefabs, every card dealt and whether the game is paused.
    /// </summary>
    public class GameBehavior : MonoBehaviour
    {
        public static GameBehavior Instance;
        public static List<Card> Cards = new List<Card>();
        public static bool IsPaused { get; private set; }

        /// <summary>
        /// 52 faces (suit by suit, ace to king), [52] the back, [54] the empty-stock base.
        /// </summary>
        public Sprite[] CardSprites;
        public GameObject CardPrefab;
        public GameObject DeckPrefab;

        public GameBehavior()
        {
            Instance = this;
        }

        public static void Pause()
        {
            IsPaused = true;
        }

        public static void Unpause()
        {
            IsPaused = false;
        }
    }
}
