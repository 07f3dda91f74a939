namespace FreeCell
{
    /// <summary>
    /// The kinds of Move.
    /// </summary>
    public enum MoveType
    {
        Single, Flip, Stack, Multi
    }
}
