/*
 * Plays hands in the scene and checks what the game sends to and reads from the deal server over
 * HTTP: a won game's moves, winning deals by seed, the daily deal and a new game on a winning
 * deal. PostDeal records a short one-card-draw game on seed 1 and uploads it, so later tests that
 * ask for a winning deal get that hand back, and the board it returns lets a test compare the
 * solution's replay. Tests read the server directly with HttpClient and Json.NET to see what was
 * stored.
 */
using System.Linq;
using System.Net.Http;
using FreeCell;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs 10 (the upload), 13, 14, 15, 16 and 18's new deal on a winning deal, against the
    /// server stand-in that the test command starts (HTTP_PROXY points the game at it). Only
    /// PostDeal keeps deals for one-card draws, all of engine seed 1's hand.
    /// </summary>
    public class DealServerTests : SceneTest
    {
        /// <summary>
        /// Base of the winning-deal calls; tests append the call name and its path parameters.
        /// </summary>
        private const string Server = "http://api.carddeals.example/api/winningdeals/";

        /// <summary>
        /// Plays a few moves of a one-card-draw hand and posts them; answers the board they leave.
        /// </summary>
        private string PostDeal()
        {
            Launch(1);
            // The double taps send AH up and move KH onto the emptied pile, then one draw;
            // uploadGame posts these moves.
            Run("drawChangeOne", "randomClicked", "doubletap play0", "doubletap play1", "tap stock", "uploadGame");
            return scene.Piles();
        }

        [Fact]
        public void AWonGameReachesTheServerWithItsMovesInOrder()
        {
            Launch(12);
            Run("randomClicked", "doubletap play0", "tap stock");
            // OneMoveFromWin leaves only KS off the foundations, so the next double tap wins the
            // game and sends the deal.
            OneMoveFromWin();
            Run("doubletap play0");
            // The deal is read back by its seed and the three-card draw option this test played
            // with.
            string json = new HttpClient().GetStringAsync(Server + "get_winning_deal_by_seed_id/seed_id/" + game.handSeed + "/draw_option/3").Result;
            jData deal = JsonConvert.DeserializeObject<jData>(json);
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, deal.device_id);
            // Three moves: AD's double tap, the stock tap stored as one Multi move of six
            // sub-moves, and the winning KS.
            Assert.Equal(3, deal.move_count);
            Assert.Equal("Single 1 Diamonds Play 0 Goal 0", Describe(deal.moves[0]));
            Assert.Equal("Multi", deal.moves[1].movetype);
            Assert.Equal(6, deal.moves[1].sub.Count);
            Assert.Equal("Single 13 Spades Play 0 Goal 3", Describe(deal.moves[2]));
        }

        private static string Describe(jMove move)
        {
            // Joins the stored fields into one string so each move is checked with one comparison.
            return string.Join(" ", move.movetype, move.cardnumber, move.cardshape, move.sourcetype, move.sourceIndex, move.targettype, move.targetIndex);
        }

        [Fact]
        public void WinningDealDealsTheServersSeedAndEnablesTheSolution()
        {
            PostDeal();
            int seed = game.handSeed;
            Launch(2);
            // winningClicked asks the server for a one-card-draw winning deal, so PostDeal's seed
            // comes back though Launch seeded 2.
            Run("newgameClicked", "drawChangeOne", "winningClicked");
            Assert.Equal(seed, game.handSeed);
            Assert.True(game.winningdeal);
            Assert.False(game.submenu.activeSelf);
            Run("slideIn");
            // On a winning deal the side menu draws the solution text white.
            Assert.Equal(Color.white.ToString(), scene.side.solutionText.color.ToString());
        }

        [Fact]
        public void SolutionDealsTheHandAgainAndPlaysTheKeptMoves()
        {
            string played = PostDeal();
            Launch(3);
            // solutionClicked redeals the hand and replays the stored moves, ending on the board
            // PostDeal left, with the solution bar hidden and the game menu shown.
            Run("drawChangeOne", "winningClicked", "slideIn", "solutionClicked");
            Assert.Equal(played, scene.Piles());
            Assert.False(game.playSolution);
            Assert.False(game.solutionUI.activeSelf);
            Assert.True(game.gamemenuLand.activeSelf);
        }

        [Fact]
        public void DailyDealDealsTheDealOfTheDayAndQuitDailyGoesHome()
        {
            Launch();
            Run("dailyClicked");
            // The dealt seed must match the server's deal of the day, and 28 cards must lie on the
            // piles.
            Assert.Equal(myJsonHelper.getSeed(Server + "get_deal_of_the_day"), game.handSeed);
            Assert.True(game.board.activeSelf);
            Assert.Equal(28, game.PlayCells.ConvertAll(pile => pile.Cards.Count).Sum());
            Run("quitDaily");
            // quitDaily hides the board and shows the start menu without Continue.
            Assert.False(game.board.activeSelf);
            Assert.True(game.startPanelNoContinue.activeSelf);
        }

        [Fact]
        public void SideMenuNewGameOnAWinningDealAsksTheServerForAnother()
        {
            PostDeal();
            int seed = game.handSeed;
            Launch(4);
            // A stock tap before sidenewClicked shows the new game starts fresh: the server's seed
            // again, no moves and an empty waste.
            Run("drawChangeOne", "winningClicked", "tap stock", "slideIn", "sidenewClicked");
            Assert.Equal(seed, game.handSeed);
            Assert.True(game.winningdeal);
            Assert.Empty(game.Moves);
            Assert.Empty(game.PrepDeck.Cards);
        }

        [Fact]
        public void MultiplayerSignsInAndStartsAGame()
        {
            Launch();
            Run("newgameClicked", "multiClicked");
            // Sign-in through Social runs before the game starts, and the new game is not paused.
            Assert.True(Social.localUser.authenticated);
            Assert.False(game.submenu.activeSelf);
            Assert.True(game.board.activeSelf);
            Assert.Equal(28, game.PlayCells.ConvertAll(pile => pile.Cards.Count).Sum());
            Assert.False(GameBehavior.IsPaused);
        }
    }
}
