/*
 * Wins games in a seeded scene and checks the win panels and the high-score list kept in the prefs
 * file. Win deals, moves every card but one onto the foundations and waits, so the win lands at a
 * chosen number of seconds. Writing a highscores line to prefs before Launch starts with a full
 * list of five times. The checks cover which panel shows, the time text and the list's order,
 * names and length.
 */
using System.IO;
using FreeCell;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs 10 to 12: the win, its panels and the high scores.
    /// </summary>
    public class WinTests : SceneTest
    {
        /// <summary>
        /// Wins a game that took so many seconds: the frames after the deal and after the wait
        /// take one of them.
        /// </summary>
        private void Win(int seconds)
        {
            Run("randomClicked");
            OneMoveFromWin();
            // Win(75) waits 74, so with the frames' extra second the clock reads 75 seconds, 1:15,
            // at the winning double tap.
            Run("wait " + (seconds - 1), "doubletap play0");
        }

        [Fact]
        public void WinHidesTheBoardAndShowsTheNewBestPanelWithTheTime()
        {
            Launch();
            Win(75);
            Assert.True(game.HasWon);
            Assert.False(game.board.activeSelf);
            // An empty list takes any time, so the new-best panel shows.
            Assert.True(game.winPanelNewBest.activeSelf);
            Assert.False(game.winPanel.activeSelf);
            Assert.Equal("1:15", game.winPanelNewBestText.text);
        }

        [Fact]
        public void AWinOutsideAFullListShowsYourScore()
        {
            File.WriteAllText(prefs, "highscores=a:10;b:20;c:30;d:40;e:50\n");
            Launch();
            // 75 seconds is worse than the list's worst, 50, so the plain win panel shows.
            Win(75);
            Assert.True(game.winPanel.activeSelf);
            Assert.False(game.winPanelNewBest.activeSelf);
            Assert.Equal("YOUR SCORE: 1:15", game.winScoreText.text);
        }

        [Fact]
        public void ATimeEntersAFullListOnlyWhenItBeatsTheWorst()
        {
            File.WriteAllText(prefs, "highscores=a:10;b:20;c:30;d:40;e:50\n");
            Launch();
            // checkScore refuses a tie with the worst, 50, and takes 45; g at 20 goes after the b
            // already at 20, and f at 45 and e at 50 fall out, so five entries stay.
            Assert.False(scene.ui.checkScore(50));
            Assert.True(scene.ui.checkScore(45));
            scene.ui.post_score(45, "f");
            scene.ui.post_score(20, "g");
            scene.ui.retrieve_user_high_score();
            Assert.Equal("1. a  0:10\n2. b  0:20\n3. g  0:20\n4. c  0:30\n5. d  0:40", scene.ui.highScoreText.text);
        }

        [Fact]
        public void EachNewBestButtonPostsTheTypedNameAndTheListLastsBetweenLaunches()
        {
            Launch();
            Win(30);
            // type fills the name field before each new-best button; each button posts its name,
            // as the fourth launch's list of three, ordered by time, shows.
            Run("type Ann", "newBestPostClicked");
            Assert.True(game.leaderboard.activeSelf);
            Assert.Equal("1. Ann  0:30", scene.ui.highScoreText.text);

            Launch();
            Win(20);
            Run("type Bob", "newBestHomeClicked");
            Assert.True(game.startPanelNoContinue.activeSelf);
            Assert.False(game.winPanelNewBest.activeSelf);

            Launch();
            Win(40);
            Run("type Cy", "newBestNewGameClicked");
            Assert.True(game.submenu.activeSelf);
            Assert.False(game.winPanelNewBest.activeSelf);

            Launch();
            Run("highscoreClicked");
            Assert.True(game.leaderboard.activeSelf);
            Assert.False(game.startPanelNoContinue.activeSelf);
            Assert.Equal("1. Bob  0:20\n2. Ann  0:30\n3. Cy  0:40", scene.ui.highScoreText.text);
        }

        [Fact]
        public void WinPanelNewGameOpensTheDealMenu()
        {
            File.WriteAllText(prefs, "highscores=a:10;b:20;c:30;d:40;e:50\n");
            Launch();
            Win(75);
            // winNewgameClicked closes the win panel and opens the deal menu while the board stays
            // hidden.
            Run("winNewgameClicked");
            Assert.True(game.submenu.activeSelf);
            Assert.False(game.winPanel.activeSelf);
            Assert.False(game.board.activeSelf);
            Assert.Equal("\uF111 1 CARD", game.drawOne.text);
        }
    }
}
