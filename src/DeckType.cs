namespace FreeCell
{
    /// <summary>
    /// What a deck is on the board: the stock (Dealer, the default), a foundation (Goal), the waste (Prep) or a tableau pile (Play).
    /// </summary>
    public enum DeckType
    {
        Dealer, Goal, Prep, Play
    }
}
