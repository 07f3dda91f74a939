using UnityEngine;

namespace FreeCell
{
    /// <summary>
    /// Where the piles lie on the screen. Portrait: foundations, waste and stock in a row at the
    /// top, the seven tableau piles below. Landscape (the board turned by -90 degrees): the stock
    /// and waste in the first column, the tableau in the next seven and the foundations in the
    /// last. The camera sizes are those of Klondike.Start, so the board is 6.4 units across.
    /// </summary>
    public class Layout
    {
        public float camera_size;
        public float layout_ratio;
        public float[] foundation_position_x = new float[4];
        public float[] foundation_position_y = new float[4];
        /// <summary>
        /// [0] the waste, [1] the stock.
        /// </summary>
        public float[] waste_position_x = new float[2];
        public float[] waste_position_y = new float[2];
        public float[] tableau_position_x = new float[7];
        public float[] tableau_position_y = new float[7];

        public void calculate(int orientation)
        {
            float width = Mathf.Min(Screen.width, Screen.height);
            float height = Mathf.Max(Screen.width, Screen.height);
            if (orientation == Orientation.Portrait)
            {
                camera_size = Mathf.Max(5.68f, 3.2f * height / width);
                layout_ratio = 1f;
                float top = camera_size - 1.3f;
                for (int i = 0; i < 4; i++)
                {
                    set(foundation_position_x, foundation_position_y, i, column(i, 7, 0.9f), top, orientation);
                }
                set(waste_position_x, waste_position_y, 0, column(4, 7, 0.9f), top, orientation);
                set(waste_position_x, waste_position_y, 1, column(6, 7, 0.9f), top, orientation);
                for (int i = 0; i < 7; i++)
                {
                    set(tableau_position_x, tableau_position_y, i, column(i, 7, 0.9f), top - 1.4f, orientation);
                }
            }
            else
            {
                camera_size = Mathf.Max(3.2f, 5.68f * width / height);
                layout_ratio = 0.8f;
                // The landscape board's height is the screen's short side.
                float top = camera_size * width / height - 0.55f;
                set(waste_position_x, waste_position_y, 1, column(0, 9, 0.72f), top, orientation);
                set(waste_position_x, waste_position_y, 0, column(0, 9, 0.72f), top - 1f, orientation);
                for (int i = 0; i < 7; i++)
                {
                    set(tableau_position_x, tableau_position_y, i, column(i + 1, 9, 0.72f), top, orientation);
                }
                for (int i = 0; i < 4; i++)
                {
                    set(foundation_position_x, foundation_position_y, i, column(8, 9, 0.72f), top - 0.9f * i, orientation);
                }
            }
        }

        /// <summary>
        /// The x of column i of so many, centred on the screen.
        /// </summary>
        private float column(int i, int columns, float spacing)
        {
            return (i - (columns - 1) / 2f) * spacing;
        }

        /// <summary>
        /// Puts a pile at (x, y) on the board; the landscape board's x runs down the screen and its
        /// y to the right.
        /// </summary>
        private void set(float[] xs, float[] ys, int i, float x, float y, int orientation)
        {
            xs[i] = orientation == Orientation.Portrait ? x : y;
            ys[i] = orientation == Orientation.Portrait ? y : -x;
        }
    }
}
