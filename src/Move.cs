using System.Collections.Generic;

namespace FreeCell
{
    /// <summary>
    /// A move on the board that can be undone: one card onto a deck, a card turned over, a run of
    /// cards onto a deck, or several moves as one.
    /// </summary>
    public class Move
    {
        public MoveType Type;
        public Card Card;
        public Deck Source;
        public Deck Target;
        public int Index;
        /// <summary>
        /// The cards of a Stack move, bottom first; the caller fills them.
        /// </summary>
        public List<Card> Cards = new List<Card>();
        public List<Move> Submoves = new List<Move>();

        /// <summary>
        /// The card onto the target deck at index; -1 is the top.
        /// </summary>
        public static Move Single(Card card, Deck target, int index)
        {
            return new Move { Type = MoveType.Single, Card = card, Source = card.Deck, Target = target, Index = index };
        }

        public static Move Flip(Card card)
        {
            return new Move { Type = MoveType.Flip, Card = card };
        }

        public static Move Stack(Deck source, Deck target)
        {
            return new Move { Type = MoveType.Stack, Source = source, Target = target };
        }

        public static Move Multi()
        {
            return new Move { Type = MoveType.Multi };
        }

        /// <summary>
        /// Carries the move out at once and keeps it, so the caller sees the board as it now is.
        /// </summary>
        public void AddSubmove(Move move)
        {
            move.Execute();
            Submoves.Add(move);
        }

        /// <summary>
        /// A Multi's submoves were carried out as they were added: it moves nothing more.
        /// </summary>
        public void Execute()
        {
            switch (Type)
            {
                case MoveType.Single:
                    Card.Deck = Target;
                    if (Index >= 0)
                    {
                        Target.Cards.Remove(Card);
                        Target.Cards.Insert(Index, Card);
                    }
                    break;
                case MoveType.Flip:
                    Card.Visible = !Card.Visible;
                    break;
                case MoveType.Stack:
                    foreach (Card card in Cards)
                    {
                        card.Deck = Target;
                    }
                    break;
            }
        }

        public void Undo()
        {
            switch (Type)
            {
                case MoveType.Single:
                    Card.Deck = Source;
                    break;
                case MoveType.Flip:
                    Card.Visible = !Card.Visible;
                    break;
                case MoveType.Stack:
                    foreach (Card card in Cards)
                    {
                        card.Deck = Source;
                    }
                    break;
                case MoveType.Multi:
                    for (int i = Submoves.Count - 1; i >= 0; i--)
                    {
                        Submoves[i].Undo();
                    }
                    break;
            }
        }
    }
}
