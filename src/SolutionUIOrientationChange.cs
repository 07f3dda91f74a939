/*
 * Positions a solution bar's background and text with identical size, rotation and position, so
 * the text lies exactly over its background. The placement is chosen from
 * Klondike.Instance.gameOrientation. Start applies it once, and Update does nothing, so
 * changeSolutionUI is public and must be called again to follow a later orientation change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FreeCell
{
    public class SolutionUIOrientationChange : MonoBehaviour
    {
        public GameObject Background;
        public GameObject text;

        // Start is called before the first frame update
        void Start()
        {
            changeSolutionUI();
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void changeSolutionUI()
        {
            switch (Klondike.Instance.gameOrientation)
            {
                case Orientation.Portrait:
                    init_portrait();
                    break;
                case Orientation.Landscape:
                    init_landscape();
                    break;
            }
        }

        /// <summary>
        /// Makes a bar 80% of screen width and 5% of screen height along the bottom edge, with
        /// rotation reset to 0. On a 1080x1920 screen, both rects get size 864x96 at (540, 48).
        /// </summary>
        private void init_portrait()
        {
            RectTransform rectTransform = Background.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(0.8f * Screen.width, 0.05f * Screen.height);
            rectTransform.transform.localEulerAngles = new Vector3(0, 0, 0);
            rectTransform.anchoredPosition = new Vector2(0.5f * Screen.width, 0.025f * Screen.height);

            RectTransform textRecTransform = text.GetComponent<RectTransform>();
            textRecTransform.sizeDelta = new Vector2(0.8f * Screen.width, 0.05f * Screen.height);
            textRecTransform.transform.localEulerAngles = new Vector3(0, 0, 0);
            textRecTransform.anchoredPosition = new Vector2(0.5f * Screen.width, 0.025f * Screen.height);
        }


        /// <summary>
        /// Rotates the bar -90 degrees, so its long side uses 80% of screen height and its
        /// thickness 5% of width. This places it along the left edge, centered vertically. On a
        /// 1920x1080 screen, both rects get size 864x96 at (48, 540).
        /// </summary>
        private void init_landscape()
        {
            RectTransform rectTransform = Background.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(0.8f * Screen.height, 0.05f * Screen.width);
            rectTransform.transform.localEulerAngles = new Vector3(0, 0, -90);
            rectTransform.anchoredPosition = new Vector2(0.025f * Screen.width, 0.50f * Screen.height);

            RectTransform textRecTransform = text.GetComponent<RectTransform>();
            textRecTransform.sizeDelta = new Vector2(0.8f * Screen.height, 0.05f * Screen.width);
            textRecTransform.transform.localEulerAngles = new Vector3(0, 0, -90);
            textRecTransform.anchoredPosition = new Vector2(0.025f * Screen.width, 0.5f * Screen.height);
        }
    }
}
