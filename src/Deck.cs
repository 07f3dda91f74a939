using System.Collections.Generic;
using UnityEngine;

namespace FreeCell
{
    /// <summary>
    /// A pile of cards on the board, laid out from the deck's position each frame: the top
    /// MaxCardsSpace cards are spread by CardSpacerX and CardSpacerY, turned and scaled with the deck.
    /// </summary>
    public class Deck : MonoBehaviour
    {
        public List<Card> Cards = new List<Card>();
        public float CardSpacerX;
        public float CardSpacerY;
        public int MaxCardsSpace;
        public DeckType Type;
        public int Index;

        public Card TopCard
        {
            get { return HasCards ? Cards[Cards.Count - 1] : null; }
        }

        public Card BottomCard
        {
            get { return HasCards ? Cards[0] : null; }
        }

        public bool HasCards
        {
            get { return Cards.Count > 0; }
        }

        /// <summary>
        /// Makes the thirteen cards of each suit, face up, on this deck.
        /// </summary>
        public void CreateCards(int suits)
        {
            for (int suit = 0; suit < suits; suit++)
            {
                for (int number = 1; number <= 13; number++)
                {
                    Card card = Instantiate(GameBehavior.Instance.CardPrefab).GetComponent<Card>();
                    card.Suit = (CardSuit)suit;
                    card.Number = number;
                    card.Visible = true;
                    card.Deck = this;
                    GameBehavior.Cards.Add(card);
                }
            }
        }

        /// <summary>
        /// Shuffles with the given random only, so the same seed gives the same order.
        /// </summary>
        public void Shuffle(int times, System.Random random)
        {
            for (int t = 0; t < times; t++)
            {
                for (int i = Cards.Count - 1; i > 0; i--)
                {
                    int j = random.Next(i + 1);
                    Card card = Cards[i];
                    Cards[i] = Cards[j];
                    Cards[j] = card;
                }
            }
        }

        public void FlipAllCards()
        {
            foreach (Card card in Cards)
            {
                card.Visible = !card.Visible;
            }
        }

        /// <summary>
        /// Moves count cards from the top of this deck onto the target.
        /// </summary>
        public void Draw(Deck target, int count)
        {
            for (int i = 0; i < count && HasCards; i++)
            {
                TopCard.Deck = target;
            }
        }

        void Update()
        {
            // The held card follows the pointer until it is dropped.
            if (!Klondike.cardOnHand) UpdateCards();
        }

        public void UpdateCards()
        {
            float angle = transform.localEulerAngles.z * (float)System.Math.PI / 180;
            float cos = (float)System.Math.Cos(angle);
            float sin = (float)System.Math.Sin(angle);
            float scale = transform.localScale.x;
            for (int i = 0; i < Cards.Count; i++)
            {
                int step = Mathf.Max(0, i - Mathf.Max(0, Cards.Count - MaxCardsSpace));
                float x = step * CardSpacerX * scale;
                float y = step * CardSpacerY * scale;
                Cards[i].transform.position = transform.position + new Vector3(x * cos - y * sin, x * sin + y * cos, -0.01f * (i + 1));
                Cards[i].transform.localEulerAngles = transform.localEulerAngles;
                Cards[i].transform.localScale = transform.localScale;
            }
        }

        /// <summary>
        /// Whether the deck holds a card of that rank and colour.
        /// </summary>
        public bool Has(CardRank rank, CardColor color)
        {
            return Cards.Exists(card => card.Rank == rank && card.Color == color);
        }
    }
}
