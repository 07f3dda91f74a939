namespace FreeCell
{
    /// <summary>
    /// The colour of a card's suit.
    /// </summary>
    public enum CardColor
    {
        Black, Red
    }
}
