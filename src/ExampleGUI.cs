using UnityEngine;
using UnityEngine.UI;

namespace FreeCell
{


    public class ExampleGui : MonoBehaviour
    {
        /// <summary>
        /// Menu indices picked by CreateMenu; any other value builds nothing.
        /// </summary>
        private const int START_MENU = 0;
        private const int START_MENU_W_CONTINUE = 1;
        private const int SECOND_MENU = 10;
        /// <summary>
        /// Starts at 0, so the start menu is built until this changes.
        /// </summary>
        private int current_menu;

        public Image new_game;
        public Text text;
        ///
        /// Unity method.
        /// 
        void OnGUI()
        {
            CreateMenu(current_menu);
        }
        ///
        /// Creates the menu for the given index.
        ///
        public void CreateMenu(int index)
        {
            switch (index)
            {
                //Start menu without continue
                case START_MENU:
                    createStartMenu();
                    break;
                case START_MENU_W_CONTINUE:
                    createContinueStartMenu();
                    break;
                case SECOND_MENU:
                    createSubMenu();
                    break;


            }

        }
        ///
        /// Creates the start menu.
        ///
        private void createStartMenu()
        {
            // Image requires a RectTransform, so GetComponent below finds one.
            // Built again each OnGUI: the components made the first time are kept.
            if (new_game == null) new_game = gameObject.AddComponent<Image>();
            var rt = new_game.GetComponent<RectTransform>();
            // On 1920x1080 this gives 1486.08 by 97.2 pixels.
            rt.sizeDelta = new Vector2(0.774f * Screen.width, 0.09f * Screen.height);
            rt.anchoredPosition = new Vector2(0.5f, 0.49f * Screen.height);
            new_game.color = Color.black;
            // An object holds one graphic, so Text sits on an object of its own beside the bar,
            // with the bar's rect.
            if (text == null) text = new GameObject("New Game").AddComponent<Text>();
            text.transform.parent = transform.parent;
            rt = text.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(0.774f * Screen.width, 0.09f * Screen.height);
            rt.anchoredPosition = new Vector2(0.5f, 0.49f * Screen.height);
            text.text = "New Game";
        }
        private void createContinueStartMenu()
        {

        }
        private void createSubMenu()
        {






        }


    }
}
