/*
 * Converts between the game's Move objects and the server's jData/jMove JSON. send_request
 * flattens Moves, with their submoves, into one jData and posts it. get fetches one jData; getSeed
 * reads its seed from it, and loadMoves keeps its move list in a shared static field. nextMove
 * rebuilds stored moves one at a time from cards and decks on the live board, so the board should
 * already show the earlier moves. Every request blocks until it finishes.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace FreeCell
{
    /// <summary>
    /// Talks to the winning-deals server in jData and jMove as JSON, and keeps the moves of the
    /// last deal fetched for the solution.
    /// </summary>
    public static class myJsonHelper
    {
        private static readonly HttpClient client = new HttpClient();
        /// <summary>
        /// Replaced whole by loadMoves; after clearMoves every nextMove gives null.
        /// </summary>
        private static List<jMove> moves = new List<jMove>();

        /// <summary>
        /// The seed_id of the jData the server answers; -1 when it holds none.
        /// </summary>
        public static int getSeed(string url)
        {
            return get(url).seed_id;
        }

        public static void clearMoves()
        {
            moves.Clear();
        }

        /// <summary>
        /// Keeps the moves of the jData the server answers, for nextMove.
        /// </summary>
        public static void loadMoves(string url)
        {
            moves = get(url).moves;
        }

        /// <summary>
        /// Move i, rebuilt on the board as it now stands; null past the last.
        /// </summary>
        public static Move nextMove(int i)
        {
            return i < moves.Count ? toMove(moves[i]) : null;
        }

        public static void send_request(string url, List<Move> moves, int seed, string device_id, int draw_option)
        {
            jData data = new jData();
            data.seed_id = seed;
            data.device_id = device_id;
            data.draw_option = draw_option;
            foreach (Move move in moves)
            {
                data.moves.Add(toJMove(move));
            }
            data.move_count = data.moves.Count;
            StringContent content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
            // Blocks until the POST ends; the reply is not read, and a network failure comes out
            // of Wait as an AggregateException.
            client.PostAsync(url, content).Wait();
        }

        private static jData get(string url)
        {
            // Result blocks; a status that is not a success makes GetStringAsync throw, and Result
            // wraps that in an AggregateException.
            return JsonConvert.DeserializeObject<jData>(client.GetStringAsync(url).Result);
        }

        private static jMove toJMove(Move move)
        {
            jMove j = new jMove();
            j.movetype = move.Type.ToString();
            // A Stack move records only its first card; a move with no card leaves cardnumber and
            // cardshape unset.
            Card card = move.Type == MoveType.Stack ? move.Cards[0] : move.Card;
            if (card != null)
            {
                j.cardnumber = card.Number.ToString();
                j.cardshape = card.Suit.ToString();
            }
            if (move.Source != null)
            {
                j.sourcetype = move.Source.Type.ToString();
                j.sourceIndex = move.Source.Index.ToString();
            }
            if (move.Target != null)
            {
                j.targettype = move.Target.Type.ToString();
                j.targetIndex = move.Target.Index.ToString();
            }
            foreach (Move sub in move.Submoves)
            {
                j.sub.Add(toJMove(sub));
            }
            return j;
        }

        private static Move toMove(jMove j)
        {
            // Enum.Parse throws ArgumentException on a name that is not a MoveType.
            switch ((MoveType)Enum.Parse(typeof(MoveType), j.movetype))
            {
                case MoveType.Single:
                    return Move.Single(findCard(j), findDeck(j.targettype, j.targetIndex), -1);
                case MoveType.Flip:
                    return Move.Flip(findCard(j));
                case MoveType.Stack:
                    Card card = findCard(j);
                    Move stack = Move.Stack(card.Deck, findDeck(j.targettype, j.targetIndex));
                    // Takes the card and every card after it in its current deck's list: a card at
                    // index 3 of a 6-card deck gives cards 3, 4 and 5.
                    for (int i = card.Deck.Cards.IndexOf(card); i < card.Deck.Cards.Count; i++)
                    {
                        stack.Cards.Add(card.Deck.Cards[i]);
                    }
                    return stack;
                default:
                    // All submoves are rebuilt here, before any of them is played.
                    Move multi = Move.Multi();
                    foreach (jMove sub in j.sub)
                    {
                        multi.AddSubmove(toMove(sub));
                    }
                    return multi;
            }
        }

        private static Card findCard(jMove j)
        {
            // Cards are matched by the same ToString text that toJMove wrote; the first match
            // wins, and Find gives null when none matches.
            return GameBehavior.Cards.Find(card => card.Number.ToString() == j.cardnumber && card.Suit.ToString() == j.cardshape);
        }

        private static Deck findDeck(string type, string index)
        {
            Klondike klondike = Klondike.Instance;
            // Goal and Play parse the index, which throws on text that is not a number; Prep
            // ignores the index, and any other DeckType gives the dealer deck.
            switch ((DeckType)Enum.Parse(typeof(DeckType), type))
            {
                case DeckType.Goal:
                    return klondike.Foundations[int.Parse(index)];
                case DeckType.Prep:
                    return klondike.PrepDeck;
                case DeckType.Play:
                    return klondike.PlayCells[int.Parse(index)];
                default:
                    return klondike.DealerDeck;
            }
        }
    }
}
