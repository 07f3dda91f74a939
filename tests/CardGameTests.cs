/*
 * Drives a seeded Klondike scene through script lines passed to Run (clicks, taps, double taps,
 * drags, waits) and checks the piles, the stock and waste, the move stack and the board panels
 * after each. Each test calls Launch first, which rebuilds the scene with a seed so the deal is
 * known. Pile prints one pile with face-down cards as ##. Piles are named play0 to play6, goal0 to
 * goal3, stock and waste, and a suffix such as play1:0 picks a card inside a pile by index. Tests
 * that must show nothing changed compare scene.Piles() before and after a step.
 */
using System.Linq;
using FreeCell;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs 3 to 9: the deal, the stock, taps, double taps, drags, undo, hint and autocomplete.
    /// The seeds below give known deals (seed 1: play0 AH, play1 ## KH, play6 ##x6 AD; seed 16:
    /// play0 6D, play1 ## 7C, play2 ##x2 6S, play3 ##x3 2D, play5 ##x5 7D).
    /// </summary>
    public class CardGameTests : SceneTest
    {
        [Fact]
        public void RandomDealLaysOutOneToSevenCardsWithTheTopUpAndTheStock()
        {
            Launch();
            // newgameClicked opens the deal menu and randomClicked deals from it; pile i must then
            // hold i + 1 cards with only its top card face up.
            Run("newgameClicked", "randomClicked");
            for (int i = 0; i < 7; i++)
            {
                Deck pile = game.PlayCells[i];
                Assert.Equal(i + 1, pile.Cards.Count);
                Assert.True(pile.TopCard.Visible);
                // GetRange(0, i) takes every card below the top, so for pile 0 it is empty and the
                // check holds at once.
                Assert.DoesNotContain(pile.Cards.GetRange(0, i), card => card.Visible);
            }
            // The stock prints its base card as [] under the undealt cards: 52 minus the 28 dealt
            // (1 + 2 + ... + 7) leaves 24, all face down.
            Assert.Equal("[] " + string.Join(" ", new string[24].Select(_ => "##")), Pile("stock"));
            Assert.Equal(52, GameBehavior.Cards.Count);
            // A fresh deal ends the timer text at zero time, with the deal menu closed and the
            // board shown.
            Assert.EndsWith("0:00", game.displayingTimeLand.text);
            Assert.False(game.submenu.activeSelf);
            Assert.True(game.board.activeSelf);
        }

        [Fact]
        public void StockDrawsOneOrThreeAndTurnsTheWasteOverAtItsBase()
        {
            Launch();
            Run("randomClicked", "tap stock");
            // Launch resets the draw to three, so one tap moves 3 of the 24 stock cards to the
            // waste: 24 - 3 = 21, where Count - 1 leaves out the base card.
            Assert.Equal(21, game.DealerDeck.Cards.Count - 1);
            Assert.All(game.PrepDeck.Cards, card => Assert.True(card.Visible));
            Assert.Equal(3, game.PrepDeck.Cards.Count);

            // After switching to one-card draws a tap adds a single card, making 4 on the waste.
            Run("drawChangeOne", "tap stock");
            Assert.Equal(4, game.PrepDeck.Cards.Count);
            while (game.DealerDeck.TopCard.Number != -1) Run("tap stock");
            // Drawing until only the base card (Number -1) is left puts all 24 cards on the waste.
            Assert.Equal(24, game.PrepDeck.Cards.Count);

            // At the base card the waste goes back face down, in the order it was drawn.
            Card first = game.PrepDeck.BottomCard;
            // A tap on the bare base empties the waste back into the stock, 24 cards plus the base
            // making 25, with the first card drawn on top again.
            Run("tap stock");
            Assert.Empty(game.PrepDeck.Cards);
            Assert.Equal(25, game.DealerDeck.Cards.Count);
            Assert.Same(first, game.DealerDeck.TopCard);
            // The check leaves out the base card whatever its face; every real card must be face
            // down.
            Assert.DoesNotContain(game.DealerDeck.Cards, card => card.Visible && card.Number != -1);
        }

        [Fact]
        public void StockWithFewerThanThreeCardsDrawsWhatIsLeft()
        {
            Launch();
            // One one-card draw leaves 23 in the stock; back on three-card draws, seven taps take
            // 21 more, leaving 2.
            Run("randomClicked", "drawChangeOne", "tap stock", "drawChangeThree");
            for (int i = 0; i < 7; i++) Run("tap stock");
            Assert.Equal(2, game.DealerDeck.Cards.Count - 1);
            // The eighth three-card tap finds only 2 cards and draws both, leaving the stock at
            // its base.
            Run("tap stock");
            Assert.Equal(-1, game.DealerDeck.TopCard.Number);
            Assert.Equal(24, game.PrepDeck.Cards.Count);
            Assert.All(game.PrepDeck.Cards, card => Assert.True(card.Visible));
            // Nine moves are kept, 1 + 7 + 1, each draw counting as one move; switching the draw
            // option adds none.
            Assert.Equal(9, game.Moves.Count);
        }

        [Fact]
        public void TapTurnsAFaceDownTopCardUp()
        {
            Launch();
            Run("randomClicked");
            Card top = game.PlayCells[3].TopCard;
            // The top card is turned face down by hand, since a deal leaves every pile top up; a
            // single tap then turns it and records a Flip move.
            top.Visible = false;
            Run("tap play3");
            Assert.True(top.Visible);
            Assert.Equal(MoveType.Flip, game.Moves.Peek().Type);
        }

        [Fact]
        public void DoubleTapSendsAcesAndKingsAndTurnsTheUncoveredCardUp()
        {
            Launch(1);
            // A double tap on a lone ace sends it to goal0 and leaves play0 empty, which lets KH
            // from play1 move there next.
            Run("randomClicked", "doubletap play0");
            Assert.Equal("AH", Pile("goal0"));
            Assert.Empty(game.PlayCells[0].Cards);

            // Moving KH uncovers play1's face-down card, which the same double tap turns up.
            Run("doubletap play1");
            Assert.Equal("KH", Pile("play0"));
            Assert.Single(game.PlayCells[1].Cards);
            Assert.True(game.PlayCells[1].TopCard.Visible);

            // AD lands on goal1, and play6's next face-down card turns up.
            Run("doubletap play6");
            Assert.Equal("AD", Pile("goal1"));
            Assert.True(game.PlayCells[6].TopCard.Visible);

            // Two taps a second apart are two taps, not a double tap.
            Card top = game.PlayCells[2].TopCard;
            Run("tap play2", "wait 1", "tap play2");
            // The top card staying the same object shows that neither tap moved it.
            Assert.Same(top, game.PlayCells[2].TopCard);
        }

        [Fact]
        public void DoubleTapSendsTheNextCardToItsFoundationAndACardOntoAPile()
        {
            // Seed 12 has AD on play0 and 2D on play2, so the second double tap builds the diamond
            // foundation in order.
            Launch(12);
            Run("randomClicked", "doubletap play0", "doubletap play2");
            Assert.Equal("AD 2D", Pile("goal0"));

            // Relaunching mid-test rebuilds the scene; on seed 16 a double tap with no foundation
            // move places play2's 6S on the red 7D of play5.
            Launch(16);
            Run("randomClicked", "doubletap play2");
            Assert.StartsWith("## ## ## ## ## 7D 6S", Pile("play5"));
            // play2 keeps its two face-down cards and the new top turns up.
            Assert.Equal(2, game.PlayCells[2].Cards.Count);
            Assert.True(game.PlayCells[2].TopCard.Visible);
        }

        [Fact]
        public void DragMovesByTheRulesAndARefusedDropChangesNothing()
        {
            Launch(16);
            Run("randomClicked");
            string before = scene.Piles();
            // Same colour, wrong rank, a face-down card.
            Run("drag play2 play1", "drag play0 play3", "drag play1:0 play0");
            // A refused drop also leaves no card held and records no move.
            Assert.Equal(before, scene.Piles());
            Assert.False(Klondike.cardOnHand);
            Assert.Empty(game.Moves);
            // The refused card is back in its pile.
            Assert.Equal(game.PlayCells[2].TopCard.transform.position.y, game.PlayCells[2].transform.position.y - 0.4f, 3);

            // 6S on 7D is accepted, and the card it uncovers on play2 turns up.
            Run("drag play2 play5");
            Assert.Equal("## ## ## ## ## 7D 6S", Pile("play5"));
            Assert.True(game.PlayCells[2].TopCard.Visible);

            // A run: 6D onto 7C, then 7C 6D together onto an empty pile is refused (not a king).
            Run("drag play0 play1");
            Assert.Equal("## 7C 6D", Pile("play1"));
            // play1:1 picks 7C, so the drag carries 6D with it; play0 is empty after its 6D left,
            // and only a king may go there.
            Run("drag play1:1 play0");
            Assert.Equal("## 7C 6D", Pile("play1"));

            Launch(1);
            // On seed 1, AH may be dropped on any empty foundation such as goal2, and KH then on
            // the emptied play0.
            Run("randomClicked", "drag play0 goal2", "drag play1 play0");
            Assert.Equal("AH", Pile("goal2"));
            Assert.Equal("KH", Pile("play0"));
        }

        [Fact]
        public void CardDragRefusesAStackOnAFoundationAndANonAceOnAnEmptyOne()
        {
            Launch(16);
            Run("randomClicked", "drag play0 play1");
            Card seven = game.PlayCells[1].Cards[1];
            // CardDrag answers whether the drop was made: 7C with 6D on it is a stack, and 6D
            // alone is not an ace for an empty foundation, so both are refused.
            Assert.False(game.CardDrag(seven, game.Foundations[0]));
            Assert.False(game.CardDrag(game.PlayCells[1].TopCard, game.Foundations[0]));
            Assert.Equal("## 7C 6D", Pile("play1"));
        }

        [Fact]
        public void OnlyAFaceUpRunOfAlternatingColoursIsDragable()
        {
            Launch(16);
            Run("randomClicked", "drag play0 play1", "drag play2 play5");
            // IsDragable marks a card heading a face-up run: 7C with 6D on it and 6D alone both
            // qualify, the face-down card under them does not.
            Assert.True(game.PlayCells[1].Cards[1].IsDragable);
            Assert.True(game.PlayCells[1].Cards[2].IsDragable);
            Assert.False(game.PlayCells[1].Cards[0].IsDragable);
            // 6S on 7D breaks under 7D's face-down neighbour only.
            Assert.True(game.PlayCells[5].Cards[5].IsDragable);
            Assert.False(game.PlayCells[5].Cards[4].IsDragable);
            // IsWrongPlacement(card, under) is false when card may sit on under: 6D on 7C fits, 7C
            // on 6D does not.
            Assert.False(game.IsWrongPlacement(game.PlayCells[1].Cards[2], game.PlayCells[1].Cards[1]));
            Assert.True(game.IsWrongPlacement(game.PlayCells[1].Cards[1], game.PlayCells[1].Cards[2]));
        }

        [Fact]
        public void UndoTakesBackAMoveWithItsFlipAndADrawAsOne()
        {
            Launch(16);
            Run("randomClicked");
            string dealt = scene.Piles();
            Run("doubletap play2");
            // Undo takes back the 6S move together with the flip of play2's uncovered card,
            // leaving the dealt board and no moves.
            Run("Undo");
            Assert.Equal(dealt, scene.Piles());
            Assert.Empty(game.Moves);

            Card top = game.DealerDeck.TopCard;
            // Each draw leaves a mark in markCard, two for two taps; undoing one draw puts three
            // cards back, leaving the first three on the waste.
            Run("tap stock", "tap stock");
            Assert.Equal(2, game.markCard.Count);
            Run("Undo");
            Assert.Equal(3, game.PrepDeck.Cards.Count);
            Run("Undo");
            Assert.Equal(dealt, scene.Piles());
            // Undoing both draws brings back the very card that was on top, and clears the marks.
            Assert.Same(top, game.DealerDeck.TopCard);
            Assert.Empty(game.markCard);
        }

        [Fact]
        public void HintMovesFromAPileTopThenTheWasteElseDraws()
        {
            Launch(1);
            // On seed 1 the hint's first choice is the pile-top ace, which goes to goal0.
            Run("randomClicked", "hintClicked");
            Assert.Equal("AH", Pile("goal0"));

            Launch(22);
            // Seed 22 has no move from a pile top, so the hint draws three; the next hint plays
            // the waste's 9C onto 10H on play5.
            Run("randomClicked", "hintClicked");
            Assert.Equal("5D 2H 9C", Pile("waste"));
            Run("hintClicked");
            Assert.Equal("5D 2H", Pile("waste"));
            Assert.EndsWith("10H 9C", Pile("play5"));
        }

        [Fact]
        public void AutocompleteMovesSafeCardsUntilNoneIsLeft()
        {
            Launch(12);
            // Autocomplete sends AD and AH up and turns play4's uncovered card, but holds 2D back.
            Run("randomClicked", "Autocomplete");
            Assert.Equal("AD", Pile("goal0"));
            Assert.Equal("AH", Pile("goal1"));
            // 2D waits: a black ace is still in the piles.
            Assert.EndsWith("2D", Pile("play2"));
            Assert.True(game.PlayCells[4].TopCard.Visible);
        }
    }
}
