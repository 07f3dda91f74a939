using System.Collections.Generic;
using UnityEngine;

namespace FreeCell
{
    /// <summary>
    /// A playing card. It takes the pointer messages the engine sends to the card under the
    /// pointer: a tap, a double tap, or a drag of the card and the cards above it onto a pile.
    /// </summary>
    public class Card : MonoBehaviour
    {
        /// <summary>
        /// Two taps closer together than this, in seconds, are a double tap.
        /// </summary>
        private const float DoubleTapTime = 0.3f;

        public CardSuit Suit;
        /// <summary>
        /// 1 (ace) to 13 (king); -1 marks the stock's base card.
        /// </summary>
        public int Number;
        public bool IsDragable;

        private bool visible = true;
        private Deck deck;
        private bool held;
        private bool dragged;
        private float lastTap = -1f;

        public CardRank Rank
        {
            get { return (CardRank)Number; }
        }

        public CardColor Color
        {
            get { return Suit == CardSuit.Diamonds || Suit == CardSuit.Hearts ? CardColor.Red : CardColor.Black; }
        }

        /// <summary>
        /// Face up shows the card's face, face down CardSprites[52], the back.
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                GetComponent<SpriteRenderer>().sprite = GameBehavior.Instance.CardSprites[value ? (int)Suit * 13 + Number - 1 : 52];
            }
        }

        /// <summary>
        /// Setting it takes the card out of its deck and puts it on top of the new one.
        /// </summary>
        public Deck Deck
        {
            get { return deck; }
            set
            {
                if (deck != null) deck.Cards.Remove(this);
                deck = value;
                deck.Cards.Add(this);
            }
        }

        public void MoveToFirst()
        {
            deck.Cards.Remove(this);
            deck.Cards.Insert(0, this);
        }

        public int CompareTo(Card other)
        {
            return Number.CompareTo(other.Number);
        }

        void OnMouseDown()
        {
            dragged = false;
            held = IsDragable && !GameBehavior.IsPaused;
            if (held) Klondike.cardOnHand = true;
        }

        void OnMouseDrag()
        {
            dragged = true;
            if (!held) return;
            // The card and the cards above it follow the pointer.
            Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 shift = new Vector3(pointer.x - transform.position.x, pointer.y - transform.position.y, 0);
            for (int i = deck.Cards.IndexOf(this); i < deck.Cards.Count; i++)
            {
                deck.Cards[i].transform.position += shift;
            }
        }

        void OnMouseUp()
        {
            if (held) Klondike.cardOnHand = false;
            if (!dragged)
            {
                if (Time.time - lastTap < DoubleTapTime)
                {
                    lastTap = -1f;
                    Klondike.Instance.OnDoubleClick(this);
                }
                else
                {
                    lastTap = Time.time;
                    Klondike.Instance.OnClick(this);
                }
            }
            else if (held)
            {
                // Dropped on the pile nearest to the pointer; a refused drop goes back into its pile.
                Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Deck target = null;
                float best = float.MaxValue;
                List<Deck> piles = new List<Deck>(Klondike.Instance.PlayCells);
                piles.AddRange(Klondike.Instance.Foundations);
                foreach (Deck pile in piles)
                {
                    float dx = pile.transform.position.x - pointer.x;
                    float dy = pile.transform.position.y - pointer.y;
                    if (dx * dx + dy * dy < best)
                    {
                        best = dx * dx + dy * dy;
                        target = pile;
                    }
                }
                if (!Klondike.Instance.CardDrag(this, target)) deck.UpdateCards();
            }
            held = false;
            dragged = false;
        }
    }
}
