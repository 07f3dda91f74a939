/*
 * Slides a side panel, 80% of screen width wide and full height, between resting x positions of
 * 90% and 10% of screen width. Each slideIn or slideOut call moves it one fixed step, and the
 * final step snaps it exactly onto the stop.
 */
using UnityEngine;

namespace FreeCell
{
    public class sideLandMenuCtrl : MonoBehaviour
    {
        private RectTransform rectTransform;
        private float speed;

        // Start is called before the first frame update
        void Start()
        {
            rectTransform = GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(0.8f * Screen.width, Screen.height);
            rectTransform.anchoredPosition = new Vector2(0.9f * Screen.width, 0);
            // The step is a quarter of the panel width, 0.2 screen width. With width 1000, slideIn
            // moves x from 900 to 700, 500, 300, then 100, where the clamp branch holds it.
            speed = 0.8f * (Screen.width) / 4;
        }

        private void slideIn()
        {
            if (rectTransform.anchoredPosition.x > 0.1f * Screen.width)
                rectTransform.anchoredPosition -= new Vector2(speed, 0);
            else
            {
                rectTransform.anchoredPosition = new Vector2(0.1f * Screen.width, 0);
            }
        }

        private void slideOut()
        {
            if (rectTransform.anchoredPosition.x < 0.9f * Screen.width)
                rectTransform.anchoredPosition += new Vector2(speed, 0);
            else
            {
                rectTransform.anchoredPosition = new Vector2(0.9f * Screen.width, 0);
            }

        }
    }
}
