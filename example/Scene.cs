/*
 * Builds a set of game objects and behaviours the way a Unity scene would, then drives them from
 * typed lines and reports the screen as text. Build resets the Engine, makes the camera, card art,
 * panels and backgrounds, and attaches each behaviour through Add, which fills empty public fields
 * by reflection from given pairs, the shared dictionary or new objects. Run turns a line into
 * pointer messages, a field write or a reflected method call, then advances the Engine clock by
 * several frames. Print compares the current screen against the strings kept in printed and
 * returns only the parts that differ, so Build must come before any Run or Print.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using FreeCell;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// What a Unity scene of the game would hold, the frames the engine runs, the typed lines
    /// turned into button presses and taps, and the screen printed as text.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Run calls Engine.Frame this many times after each line, so Update methods and started
        /// coroutines get several frames before the screen is printed.
        /// </summary>
        public const int FramesPerLine = 5;
        /// <summary>
        /// Each frame moves the clock on by this, so the lines typed are half a second apart.
        /// </summary>
        public const float FrameTime = 0.1f;

        /// <summary>
        /// The panels, in the order they are printed; all but the start menu are hidden at launch.
        /// </summary>
        private static readonly string[] PanelNames = { "startPanelNoContinue", "startPanel", "submenu", "pausemenu", "board", "gamemenu",
            "gamemenuLand", "glassdoor", "loadingPanel", "winPanel", "winPanelNewBest", "multiWinPanel", "leaderboard",
            "solutionUI", "helpPanel", "aboutPanel", "sidegoingback" };

        /// <summary>
        /// Handles to the main behaviours, set only by Build; Run, Piles and Print read them.
        /// </summary>
        public Klondike klondike;
        public side_menu side;
        public RorationCtrl rotation;
        public Position position;
        public SolutionUIOrientationChange solution;
        public UI_manager ui;
        public GameBehavior game;
        public Camera camera;

        /// <summary>
        /// The order Press searches: Build moves Klondike to the front and appends GameBehavior
        /// last, so an unqualified name reaches Klondike's methods first.
        /// </summary>
        private List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        /// <summary>
        /// Fallback values for Add, keyed by field name; the camera is stored under three spellings
        /// so each behaviour's camera field picks up the same object.
        /// </summary>
        private Dictionary<string, object> shared = new Dictionary<string, object>();
        /// <summary>
        /// Every object made by Make whose name is in PanelNames; Print looks up each PanelNames
        /// entry here, so all of them must have been made by the time Print runs.
        /// </summary>
        private Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
        /// <summary>
        /// Text components that Print reports, keyed by the field name they were made for, plus the
        /// leaderboard text added in Build.
        /// </summary>
        private Dictionary<string, Text> texts = new Dictionary<string, Text>();
        /// <summary>
        /// The last string printed for each screen key; Print returns only the keys whose string
        /// differs from this.
        /// </summary>
        private Dictionary<string, string> printed = new Dictionary<string, string>();

        public static Scene Build(int width, int height, string prefsFile, int? seed = null)
        {
            // Engine.Reset runs first, so every object below belongs to the fresh state it sets
            // up.
            Engine.Reset(width, height, prefsFile, seed);
            Scene scene = new Scene();
            scene.camera = new GameObject("camera").AddComponent<Camera>();
            scene.camera.transform.position = new Vector3(0, 0, -50);
            foreach (string name in new[] { "camera", "thiscamera", "thisCamera" }) scene.shared[name] = scene.camera;

            scene.game = new GameObject("GameBehavior").AddComponent<GameBehavior>();
            GameObject card = new GameObject("Card");
            card.AddComponent<Card>();
            card.AddComponent<SpriteRenderer>();
            card.AddComponent<AudioSource>();
            Engine.Prefab(card);
            GameObject deck = new GameObject("Deck");
            deck.AddComponent<Deck>();
            deck.AddComponent<SpriteRenderer>();
            Engine.Prefab(deck);
            scene.game.CardPrefab = card;
            scene.game.DeckPrefab = deck;
            // 55 sprites named card1 to card55: Card.Visible uses (int)Suit * 13 + Number - 1 for
            // faces 0 to 51, so the queen of hearts (2 * 13 + 12 - 1) is 37.
            scene.game.CardSprites = Sprites("card", 55);

            // What two scripts share: the panels, the backgrounds and the theme art.
            foreach (string name in new[] { "startPanel", "submenu", "pausemenu", "winPanel", "startPanelNoContinue" }) scene.shared[name] = scene.Make(name);
            // Eight backgrounds bg1 to bg8 and eight thumbnails theme1 to theme8; Print reads the
            // first background's sprite and every thumbnail's overrideSprite.
            GameObject[] bgs = new GameObject[8];
            GameObject[] thumbs = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                bgs[i] = new GameObject("bg" + (i + 1));
                bgs[i].AddComponent<SpriteRenderer>();
                thumbs[i] = new GameObject("theme" + (i + 1));
                thumbs[i].AddComponent<Image>();
            }
            scene.shared["bgs"] = bgs;
            scene.shared["theme_s"] = thumbs;
            scene.shared["bg_sprites"] = Sprites("bg", 8);
            scene.shared["cardbacks"] = Sprites("back", 8);

            // RorationCtrl's startPanel2 is given the start menu without continue; its other
            // fields come from shared or new objects.
            scene.rotation = scene.Add<RorationCtrl>(new GameObject("RorationCtrl"), "startPanel2", scene.shared["startPanelNoContinue"]);
            // side_menu is added before Klondike because Klondike is handed its object,
            // sidegoingback and solutionText.
            scene.side = scene.Add<side_menu>(new GameObject("sidemenu2"));

            GameObject klondike = new GameObject("Klondike");
            klondike.AddComponent<AudioSource>();
            // PlayCells and Foundations start as empty lists, so Piles prints nothing until the
            // game fills them.
            scene.klondike = scene.Add<Klondike>(klondike, "sidemenu2", scene.side.gameObject, "menu", scene.side.gameObject,
                "sidegoingback", scene.side.sidegoingback, "sidemenuSolutionText", scene.side.solutionText,
                // The start menu shown at launch is the one without "continue".
                "startmenu", scene.shared["startPanelNoContinue"], "PlayCells", new List<Deck>(), "Foundations", new List<Deck>());
            // Add appended Klondike; moving it to index 0 lets Press try its methods before any
            // other behaviour's.
            scene.behaviours.Remove(scene.klondike);
            scene.behaviours.Insert(0, scene.klondike);
            // Klondike's leaderboard field was filled by Add with a new panel object; the Text put
            // on it is registered so Print shows it, and UI_manager's highScoreText receives the
            // same component.
            scene.texts["leaderboard"] = scene.klondike.leaderboard.AddComponent<Text>();
            scene.ui = scene.Add<UI_manager>(scene.klondike.canvas, "highScoreText", scene.texts["leaderboard"]);
            scene.solution = scene.Add<SolutionUIOrientationChange>(scene.klondike.solutionUI);
            scene.position = scene.Add<Position>(scene.klondike.gamemenuLand);
            scene.Add<MouseCursorBehavior>(new GameObject("cursor"));
            // GameBehavior is listed without Add, so its fields keep the prefabs and sprites set
            // above, and it is the last one Press tries.
            scene.behaviours.Add(scene.game);
            Engine.Frame();
            return scene;
        }

        /// <summary>
        /// Names run from 1, so Sprites("bg", 8) gives bg1 to bg8.
        /// </summary>
        private static Sprite[] Sprites(string name, int count)
        {
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + (i + 1) };
            return sprites;
        }

        /// <summary>
        /// Puts the behaviour on the object and fills its empty public fields: with the values given
        /// (name, value, ...), else with what the scene shares under that name, else with a new
        /// object named after the field.
        /// </summary>
        private T Add<T>(GameObject gameObject, params object[] given) where T : MonoBehaviour
        {
            // Only fields declared on T itself are filled; inherited fields are left as they are.
            T behaviour = gameObject.AddComponent<T>();
            behaviours.Add(behaviour);
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // A field already set by an initializer or the constructor keeps its value.
                if (field.GetValue(behaviour) != null) continue;
                // given holds name, value pairs, so the value sits just after the matching name;
                // an explicit pair wins over shared.
                int at = Array.IndexOf(given, field.Name);
                object value = at >= 0 ? given[at + 1] : null;
                if (at < 0 && !shared.TryGetValue(field.Name, out value))
                {
                    if (field.FieldType == typeof(GameObject)) value = Make(field.Name);
                    else if (typeof(Component).IsAssignableFrom(field.FieldType)) value = Make(field.Name).AddComponent(field.FieldType);
                    else continue;
                    // A new Deck gets a SpriteRenderer like the Deck prefab made in Build.
                    if (value is Deck) ((Deck)value).gameObject.AddComponent<SpriteRenderer>();
                    // Only a Text created here is registered; one that comes from given or shared
                    // is not printed unless Build registers it.
                    if (value is Text) texts[field.Name] = (Text)value;
                }
                field.SetValue(behaviour, value);
            }
            return behaviour;
        }

        private GameObject Make(string name)
        {
            GameObject gameObject = new GameObject(name);
            if (Array.IndexOf(PanelNames, name) >= 0)
            {
                panels[name] = gameObject;
                // Every panel starts hidden except the start menu without continue.
                gameObject.SetActive(name == "startPanelNoContinue");
            }
            return gameObject;
        }

        /// <summary>
        /// Runs a typed line and then a few frames; answers what changed on the screen.
        /// </summary>
        public string Run(string line)
        {
            // For "type 12 3", words is [type, 12, 3] and rest is "12 3"; Program skips blank
            // lines, so words[0] always exists.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Trim().Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "wait":
                    // The clock moves on by the given seconds; the usual frames below still run
                    // after it.
                    Engine.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "rotate":
                    // Any word other than landscape sets portrait.
                    Input.deviceOrientation = rest == "landscape" ? DeviceOrientation.LandscapeLeft : DeviceOrientation.Portrait;
                    break;
                case "type":
                    klondike.input.text = rest;
                    break;
                case "tap":
                    Tap(CardAt(words[1]));
                    break;
                // No Engine.Wait runs between the two taps, so the second OnMouseUp comes less
                // than DoubleTapTime after the first and Card reports a double tap.
                case "doubletap":
                    Tap(CardAt(words[1]));
                    Tap(CardAt(words[1]));
                    break;
                // Card.OnMouseUp drops onto the pile nearest the pointer, so moving the pointer to
                // the named pile's position before the drag and release chooses that pile.
                case "drag":
                    Card card = CardAt(words[1]);
                    Point(card.transform.position);
                    Engine.Send(card.gameObject, "OnMouseDown");
                    Point(Pile(words[2]).transform.position);
                    Engine.Send(card.gameObject, "OnMouseDrag");
                    Engine.Send(card.gameObject, "OnMouseUp");
                    break;
                default:
                    // A line that no behaviour answers returns at once, without running frames.
                    if (!Press(words[0], words)) return "unknown: " + line + "\n";
                    break;
            }
            // Five frames of 0.1 seconds put each line half a second of game time after the one
            // before.
            for (int i = 0; i < FramesPerLine; i++)
            {
                Engine.Wait(FrameTime);
                Engine.Frame();
            }
            return Print();
        }

        /// <summary>
        /// Calls the public method of that name (Type.METHOD picks the behaviour), Klondike's first;
        /// a coroutine is started.
        /// </summary>
        private bool Press(string name, string[] words)
        {
            // "Klondike.Deal" gives [Klondike, Deal] and tries only behaviours whose short type
            // name is Klondike; "Deal" alone tries every behaviour in order.
            string[] parts = name.Split('.');
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (parts.Length == 2 && behaviour.GetType().Name != parts[0]) continue;
                MethodInfo method = behaviour.GetType().GetMethod(parts[parts.Length - 1], BindingFlags.Public | BindingFlags.Instance);
                if (method == null) continue;
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = new object[parameters.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    // Word i + 1 is converted to parameter i's type with invariant culture;
                    // parameters with no word take their default value.
                    args[i] = i + 1 < words.Length
                        ? Convert.ChangeType(words[i + 1], parameters[i].ParameterType, CultureInfo.InvariantCulture)
                        : parameters[i].DefaultValue;
                }
                object result = Engine.Invoke(behaviour, method, args);
                // A method that returns an IEnumerator is started as a coroutine, so it runs over
                // the frames that Run then advances.
                if (result is IEnumerator) behaviour.StartCoroutine((IEnumerator)result);
                // Only the first matching behaviour is called.
                return true;
            }
            return false;
        }

        private void Point(Vector3 world)
        {
            // The point is converted to screen space with this camera; Card converts it back with
            // Camera.main.
            Input.mousePosition = camera.WorldToScreenPoint(world);
        }

        private void Tap(Card card)
        {
            Point(card.transform.position);
            Engine.Send(card.gameObject, "OnMouseDown");
            Engine.Send(card.gameObject, "OnMouseUp");
        }

        /// <summary>
        /// stock, waste, goal0-3 or play0-6.
        /// </summary>
        public Deck Pile(string name)
        {
            // The number is read from the fifth character on, so "goal2" is Foundations[2] and
            // "play3" is PlayCells[3]; any other name is read as a tableau pile.
            if (name == "stock") return klondike.DealerDeck;
            if (name == "waste") return klondike.PrepDeck;
            if (name.StartsWith("goal")) return klondike.Foundations[int.Parse(name.Substring(4))];
            return klondike.PlayCells[int.Parse(name.Substring(4))];
        }

        /// <summary>
        /// PILE[:N], N counting from the pile's bottom; the top card when left out.
        /// </summary>
        public Card CardAt(string name)
        {
            string[] parts = name.Split(':');
            Deck deck = Pile(parts[0]);
            // "play3:0" is the bottom card of play3, "play3" its top; TopCard is null on an empty
            // pile.
            return parts.Length > 1 ? deck.Cards[int.Parse(parts[1])] : deck.TopCard;
        }

        public static string Name(Card card)
        {
            // The stock's base card, Number -1, prints as [] whether or not it is face up.
            if (card.Number == -1) return "[]";
            if (!card.Visible) return "##";
            string[] ranks = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
            // Rank and the suit's first letter: Number 12 of Hearts prints QH, and Clubs,
            // Diamonds, Hearts and Spades give C, D, H and S.
            return ranks[card.Number - 1] + card.Suit.ToString().Substring(0, 1);
        }

        /// <summary>
        /// The piles as a player sees them, face-down cards hidden.
        /// </summary>
        public string Piles()
        {
            // Before any deal there are no foundations, so the piles part is empty and Print
            // reports nothing for it.
            if (klondike.Foundations.Count == 0) return "";
            StringBuilder text = new StringBuilder();
            text.AppendLine("board: " + (klondike.gameOrientation == Orientation.Landscape ? "landscape (turned -90)" : "portrait"));
            List<KeyValuePair<string, Deck>> piles = new List<KeyValuePair<string, Deck>>();
            piles.Add(new KeyValuePair<string, Deck>("stock", klondike.DealerDeck));
            piles.Add(new KeyValuePair<string, Deck>("waste", klondike.PrepDeck));
            for (int i = 0; i < klondike.Foundations.Count; i++) piles.Add(new KeyValuePair<string, Deck>("goal" + i, klondike.Foundations[i]));
            for (int i = 0; i < klondike.PlayCells.Count; i++) piles.Add(new KeyValuePair<string, Deck>("play" + i, klondike.PlayCells[i]));
            foreach (KeyValuePair<string, Deck> pile in piles)
            {
                List<string> cards = new List<string>();
                // Face-down cards in a row collapse into one entry: three hidden under a 5 of
                // spades print as "##x3 5S", and a single one as "##".
                int hidden = 0;
                foreach (Card card in pile.Value.Cards)
                {
                    if (Name(card) == "##")
                    {
                        hidden++;
                        continue;
                    }
                    if (hidden > 0) cards.Add(hidden == 1 ? "##" : "##x" + hidden);
                    hidden = 0;
                    cards.Add(Name(card));
                }
                if (hidden > 0) cards.Add(hidden == 1 ? "##" : "##x" + hidden);
                text.AppendLine("  " + pile.Key.PadRight(6) + string.Join(" ", cards));
            }
            return text.ToString();
        }

        /// <summary>
        /// What changed on the screen since the last print: the piles, the panels shown, the
        /// camera, the look (theme thumbnail, background, card back), whether the game is paused,
        /// and each text.
        /// </summary>
        public string Print()
        {
            Dictionary<string, string> screen = new Dictionary<string, string>();
            screen["piles"] = Piles();
            List<string> shown = new List<string>();
            foreach (string name in PanelNames)
                if (panels[name].activeSelf) shown.Add(name);
            screen["shown"] = "shown: " + string.Join(", ", shown) + "\n";
            screen["camera"] = "camera: " + camera.transform.position + " size " + camera.orthographicSize.ToString("0.##", CultureInfo.InvariantCulture) + "\n";
            string thumb = "";
            // If several thumbnails have an overrideSprite, the last one in the array is reported.
            foreach (GameObject go in side.theme_s)
                if (go.GetComponent<Image>().overrideSprite != null) thumb = go.GetComponent<Image>().overrideSprite.name;
            screen["look"] = "look: thumbnail " + thumb + ", background " + rotation.bgs[0].GetComponent<SpriteRenderer>().sprite.name
                + ", card back " + game.CardSprites[52].name + "\n";
            screen["game"] = "game: " + (GameBehavior.IsPaused ? "paused" : "running") + "\n";
            foreach (KeyValuePair<string, Text> text in texts) screen[text.Key] = text.Key + ": \"" + Escape(text.Value.text) + "\"\n";
            StringBuilder changes = new StringBuilder();
            foreach (KeyValuePair<string, string> part in screen)
            {
                string before;
                // A text is left out until it is first written.
                if (!printed.TryGetValue(part.Key, out before)) before = texts.ContainsKey(part.Key) ? part.Key + ": \"\"\n" : null;
                if (before != part.Value) changes.Append(part.Value);
                // The new value is kept so the next Print reports only later changes.
                printed[part.Key] = part.Value;
            }
            return changes.ToString();
        }

        /// <summary>
        /// Icon-font glyphs (the private use area) are printed as their \u escapes; new lines as \n.
        /// </summary>
        private static string Escape(string text)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in text)
            {
                // Characters from U+E000 to U+F8FF print as a backslash, u and four uppercase hex
                // digits.
                if (c >= '\uE000' && c <= '\uF8FF') escaped.Append("\\u" + ((int)c).ToString("X4"));
                else if (c == '\n') escaped.Append("\\n");
                else escaped.Append(c);
            }
            return escaped.ToString();
        }
    }
}
