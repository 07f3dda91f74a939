/*
 * Lays out the in-game menu, home, undo and hint buttons and the time display. For each element it
 * sets rotation, size and anchored position as fractions of the current screen size, then sets the
 * home and hint label text. Start picks a layout once from Klondike.Instance's isTablet and
 * gameOrientation. Update polls that instance's _orientationChanged flag each frame, clears it and
 * reapplies the same choice. Landscape layouts rotate every element by -90 degrees, so their sizes
 * use screen height for the local width and screen width for the local height. An orientation
 * value matching neither case leaves the current layout untouched.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FreeCell
{
    public class Position : MonoBehaviour
    {
        public GameObject time;
	    public GameObject score;
	    public GameObject menu;
        public GameObject home;
        public GameObject undo;
        public GameObject hint;

        public Text homeText;
        public Text hintText;

        // Start is called before the first frame update
        void Start()
        {
            // Tablet and phone dispatch to different landscape layouts, but their portrait layouts
            // place everything identically.
            if(Klondike.Instance.isTablet == false)          
                inGameMenu(Klondike.Instance.gameOrientation);
            else
                tabletMenu(Klondike.Instance.gameOrientation);
        }

        // Update is called once per frame
        void Update()
        {
            // The flag is cleared before the relayout, so one change triggers one relayout, and
            // any other reader checking the flag later in the same frame sees false.
            if (Klondike.Instance._orientationChanged)
            {
                Klondike.Instance._orientationChanged = false;
                if(Klondike.Instance.isTablet == false)          
                    inGameMenu(Klondike.Instance.gameOrientation);
                else
                    tabletMenu(Klondike.Instance.gameOrientation);
            }
        }

        void tabletMenu(int index)
        {
            // Orientation.Landscape and Orientation.Portrait must be compile-time int constants to
            // serve as case labels; any other value matches no case and nothing is moved.
            switch (index)
            {
                case Orientation.Landscape:
                    tabletLandscape();
                    break;
                case Orientation.Portrait:
                    tabletPortrait();
                    break;
            }
        }

        /// <summary>
        /// Menu and home sit in a top row at 96.5% of screen height, and undo and hint in a bottom
        /// row at 3.5% of screen height, each 30% of screen width wide. The wider time box is
        /// centered between undo and hint. On a 1080x1920 screen, menu gets size 324x134.4 at
        /// anchored position (918, 1852.8).
        /// </summary>
        void tabletPortrait()
        {
            menu.transform.localEulerAngles = new Vector3(0, 0, 0);
            RectTransform rectTransform = menu.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(0.3f * Screen.width, 0.07f * Screen.height);
            rectTransform.anchoredPosition = new Vector2(0.85f * Screen.width, 0.965f * Screen.height);

            home.transform.localEulerAngles = new Vector3(0, 0, 0);
            RectTransform homeRecTransform = home.GetComponent<RectTransform>();
            homeRecTransform.sizeDelta = new Vector2(0.3f * Screen.width, 0.07f * Screen.height);
            homeRecTransform.anchoredPosition = new Vector2(0.15f * Screen.width, 0.965f * Screen.height);

            undo.transform.localEulerAngles = new Vector3(0, 0, 0);
            RectTransform undoRecTransform = undo.GetComponent<RectTransform>();
            undoRecTransform.sizeDelta = new Vector2(0.3f * Screen.width, 0.07f * Screen.height);
            undoRecTransform.anchoredPosition = new Vector2(0.85f * Screen.width, 0.035f*Screen.height);

            hint.transform.localEulerAngles = new Vector3(0, 0, 0);
            RectTransform hintRecTransform = hint.GetComponent<RectTransform>();
            hintRecTransform.sizeDelta = new Vector2(0.3f * Screen.width, 0.07f * Screen.height);
            hintRecTransform.anchoredPosition = new Vector2(0.15f * Screen.width, 0.035f * Screen.height);

            time.transform.localEulerAngles = new Vector3(0, 0, 0);
            RectTransform timeRecTransform = time.GetComponent<RectTransform>();
            timeRecTransform.sizeDelta = new Vector2(0.4f * Screen.width, 0.07f * Screen.height);
            timeRecTransform.anchoredPosition = new Vector2(0.50f * Screen.width, 0.035f * Screen.height);

            // In portrait the icon glyph precedes the word; the landscape layouts put the word
            // first.
            homeText.text = "\uf137   HOME";
            hintText.text = "\uf059   HINT";
        }

        /// <summary>
        /// All five elements are rotated first, then sized and placed. Because of the -90 rotation,
        /// sizeDelta's x is scaled by screen height and its y by screen width. Menu and home form a
        /// strip near the right edge at 96.5% of width, and undo, hint and time form a strip near
        /// the left edge at 3.5% of width. On a 1920x1080 screen, menu gets size 324x134.4 at
        /// (1852.8, 162).
        /// </summary>
        void tabletLandscape()
        {
            menu.transform.localEulerAngles = new Vector3(0, 0, -90);
            home.transform.localEulerAngles = new Vector3(0, 0, -90);
            undo.transform.localEulerAngles = new Vector3(0, 0, -90);
            hint.transform.localEulerAngles = new Vector3(0, 0, -90);
            time.transform.localEulerAngles = new Vector3(0, 0, -90);

            RectTransform rectTransform = menu.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(0.3f * Screen.height, 0.07f * Screen.width);
            rectTransform.anchoredPosition = new Vector2(0.965f*Screen.width, 0.15f * Screen.height);

            RectTransform homeRecTransform = home.GetComponent<RectTransform>();
            homeRecTransform.sizeDelta = new Vector2(0.3f * Screen.height, 0.07f * Screen.width);
            homeRecTransform.anchoredPosition = new Vector2(0.965f * Screen.width, 0.85f * Screen.height);

            RectTransform undoRecTransform = undo.GetComponent<RectTransform>();
            undoRecTransform.sizeDelta = new Vector2(0.3f * Screen.height, 0.07f * Screen.width);
            undoRecTransform.anchoredPosition = new Vector2(0.035f * Screen.width, 0.15f * Screen.height);

            RectTransform hintRecTransform = hint.GetComponent<RectTransform>();
            hintRecTransform.sizeDelta = new Vector2(0.3f * Screen.height, 0.07f * Screen.width);
            hintRecTransform.anchoredPosition = new Vector2(0.035f * Screen.width, 0.85f * Screen.height);

            RectTransform timeRecTransform = time.GetComponent<RectTransform>();
            timeRecTransform.sizeDelta = new Vector2(0.4f * Screen.height, 0.07f * Screen.width);
            timeRecTransform.anchoredPosition = new Vector2(0.035f * Screen.width, 0.50f * Screen.height);

            homeText.text = "HOME   \uf137";
            hintText.text = "HINT   \uf059";
        }

        /// <summary>
        /// Phone counterpart of tabletMenu, with the same dispatch on the orientation value.
        /// </summary>
        void  inGameMenu(int index)
        {
            switch (index)
            {
                case Orientation.Landscape:
                    landscapeMenu();
                    break;
                case Orientation.Portrait:
                    portraitMenu();
                    break;
            }
        }

        /// <summary>
        /// All five elements share a height of 13.5% of the screen. The button centers step by 0.1
        /// screen width: hint 0.1575, undo 0.2575, home 0.3575, menu 0.4575. That step equals each
        /// button's rotated thickness of 0.1 width. The time box is thinner, at 0.0688 width, and
        /// sits apart at 0.6287 width. On a 2000x1000 screen, home is 270x200 at (715, 135).
        /// </summary>
        void landscapeMenu()
        {
            menu.transform.localEulerAngles = new Vector3(0, 0, -90);
            RectTransform rectTransform = menu.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(0.27f * Screen.height, 0.1f * Screen.width);
            rectTransform.anchoredPosition = new Vector2(0.4575f * Screen.width, 0.135f * Screen.height);

            home.transform.localEulerAngles = new Vector3(0, 0, -90);
            RectTransform homeRecTransform = home.GetComponent<RectTransform>();
            homeRecTransform.sizeDelta = new Vector2(0.27f * Screen.height, 0.1f * Screen.width);
            homeRecTransform.anchoredPosition = new Vector2(0.3575f * Screen.width, 0.135f * Screen.height);

            undo.transform.localEulerAngles = new Vector3(0, 0, -90);
            RectTransform undoRecTransform = undo.GetComponent<RectTransform>();
            undoRecTransform.sizeDelta = new Vector2(0.27f * Screen.height, 0.1f * Screen.width);
            undoRecTransform.anchoredPosition = new Vector2(0.2575f * Screen.width, 0.135f * Screen.height);

            hint.transform.localEulerAngles = new Vector3(0, 0, -90);
            RectTransform hintRecTransform = hint.GetComponent<RectTransform>();
            hintRecTransform.sizeDelta = new Vector2(0.27f * Screen.height, 0.1f * Screen.width);
            hintRecTransform.anchoredPosition = new Vector2(0.1575f * Screen.width, 0.135f * Screen.height);

            time.transform.localEulerAngles = new Vector3(0, 0, -90);
            RectTransform timeRecTransform = time.GetComponent<RectTransform>();
            timeRecTransform.sizeDelta = new Vector2(0.27f * Screen.height, 0.0688f * Screen.width);
            timeRecTransform.anchoredPosition = new Vector2(0.6287f * Screen.width, 0.135f * Screen.height);

            homeText.text = "HOME   \uf137";
            hintText.text = "HINT   \uf059";
        }

        /// <summary>
        /// Placements and text are identical to tabletPortrait, so a change to one portrait layout
        /// must be repeated in the other to keep phones and tablets consistent.
        /// </summary>
        void portraitMenu()
        {
            menu.transform.localEulerAngles = new Vector3(0, 0, 0);
            RectTransform rectTransform = menu.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(0.3f * Screen.width, 0.07f * Screen.height);
            rectTransform.anchoredPosition = new Vector2(0.85f * Screen.width, 0.965f * Screen.height);

            home.transform.localEulerAngles = new Vector3(0, 0, 0);
            RectTransform homeRecTransform = home.GetComponent<RectTransform>();
            homeRecTransform.sizeDelta = new Vector2(0.3f * Screen.width, 0.07f * Screen.height);
            homeRecTransform.anchoredPosition = new Vector2(0.15f * Screen.width, 0.965f * Screen.height);

            undo.transform.localEulerAngles = new Vector3(0, 0, 0);
            RectTransform undoRecTransform = undo.GetComponent<RectTransform>();
            undoRecTransform.sizeDelta = new Vector2(0.3f * Screen.width, 0.07f * Screen.height);
            undoRecTransform.anchoredPosition = new Vector2(0.85f * Screen.width, 0.035f * Screen.height);

            hint.transform.localEulerAngles = new Vector3(0, 0, 0);
            RectTransform hintRecTransform = hint.GetComponent<RectTransform>();
            hintRecTransform.sizeDelta = new Vector2(0.3f * Screen.width, 0.07f * Screen.height);
            hintRecTransform.anchoredPosition = new Vector2(0.15f * Screen.width, 0.035f * Screen.height);

            time.transform.localEulerAngles = new Vector3(0, 0, 0);
            RectTransform timeRecTransform = time.GetComponent<RectTransform>();
            timeRecTransform.sizeDelta = new Vector2(0.4f * Screen.width, 0.07f * Screen.height);
            timeRecTransform.anchoredPosition = new Vector2(0.50f * Screen.width, 0.035f * Screen.height);

            homeText.text = "\uf137   HOME";
            hintText.text = "\uf059   HINT";
        }
    }
}
