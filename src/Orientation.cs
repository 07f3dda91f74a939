namespace FreeCell
{
    /// <summary>
    /// The values of Klondike.gameOrientation.
    /// </summary>
    public class Orientation
    {
        public const int Portrait = 0;
        public const int Landscape = 1;
    }
}
