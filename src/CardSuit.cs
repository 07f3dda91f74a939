namespace FreeCell
{
    /// <summary>
    /// The four suits; Card.Suit orders them (CardSuitComparer compares them with <).
    /// </summary>
    public enum CardSuit
    {
        Clubs, Diamonds, Hearts, Spades
    }
}
