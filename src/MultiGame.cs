namespace FreeCell
{
    /// <summary>
    /// Starts a game on a seed shared with others: the deal of the day or a multiplayer game.
    /// </summary>
    public class MultiGame
    {
        private static MultiGame instance;

        public static MultiGame Instance()
        {
            if (instance == null) instance = new MultiGame();
            return instance;
        }

        /// <summary>
        /// Deals that seed, unpausing as a random deal does.
        /// </summary>
        public void startMulti(int seed)
        {
            Klondike klondike = Klondike.Instance;
            klondike.board.SetActive(true);
            if (GameBehavior.IsPaused)
            {
                GameBehavior.Unpause();
            }
            klondike.StartCoroutine(klondike.NewGame(seed));
        }
    }
}
