namespace FreeCell
{
    /// <summary>
    /// A card's rank; its value is the card's Number.
    /// </summary>
    public enum CardRank
    {
        Ace = 1, Two, Three, Four, Five, Six, Seven, Eight, Nine, Ten, Jack, Queen, King
    }
}
