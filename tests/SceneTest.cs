using System;
using System.Collections.Generic;
using System.IO;
using Example;
using FreeCell;
using UnityEngine;
using Xunit;

// Klondike.Instance, PlayerPrefs and the other statics are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test launches the scene of the start (example/) with its own PlayerPrefs file and a
    /// seeded Random, and fails on any exception a handler threw.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        protected string prefs = Path.GetTempFileName();
        protected Scene scene;

        protected Klondike game { get { return scene.klondike; } }

        protected void Launch(int seed = 1, int width = 1080, int height = 1920)
        {
            // A new launch starts with the game's own static defaults.
            Klondike.drawNum = 3;
            Klondike.cardOnHand = false;
            scene = Scene.Build(width, height, prefs, seed);
        }

        protected string Run(params string[] lines)
        {
            string printed = "";
            foreach (string line in lines) printed += scene.Run(line);
            return printed;
        }

        /// <summary>
        /// The pile as printed, face-down cards as ##.
        /// </summary>
        protected string Pile(string name)
        {
            return string.Join(" ", scene.Pile(name).Cards.ConvertAll(Scene.Name));
        }

        protected bool Shown(GameObject panel)
        {
            return panel.activeSelf;
        }

        /// <summary>
        /// All cards but the king of spades on the foundations and that king alone on play0, as
        /// if the game were one move from its end.
        /// </summary>
        protected void OneMoveFromWin()
        {
            foreach (Deck deck in new List<Deck>(game.PlayCells))
                foreach (Card card in deck.Cards.ToArray()) card.Deck = game.Dealer;
            foreach (Card card in game.PrepDeck.Cards.ToArray()) card.Deck = game.Dealer;
            while (game.DealerDeck.Cards.Count > 1) game.DealerDeck.TopCard.Deck = game.Dealer;
            for (int number = 1; number <= 13; number++)
                foreach (Card card in GameBehavior.Cards)
                    if (card.Number == number)
                    {
                        card.Visible = true;
                        card.Deck = number == 13 && card.Suit == CardSuit.Spades ? game.PlayCells[0] : game.Foundations[(int)card.Suit];
                    }
            game.PlayCells[0].TopCard.IsDragable = true;
        }

        public virtual void Dispose()
        {
            Assert.Empty(Engine.Errors);
            File.Delete(prefs);
        }
    }
}
