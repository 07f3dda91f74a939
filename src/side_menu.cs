/*
 * Drives a slide-in side menu for a card game. It lays out the menu's buttons and eight theme
 * thumbnails as fractions of the screen size for portrait or landscape, then animates the panel
 * and the main camera together frame by frame. slideIn and slideOut set the sliding_in or
 * sliding_out flag, toggle sidegoingback and pause or unpause the game; Update then calls the
 * orientation's move or back step each frame until that step snaps to its end position and clears
 * the flag. Menu buttons hand off to the shared Klondike and RorationCtrl instances to replay or
 * redeal a hand, show the solution or help, and toggle sound. The theme is an index from 1 to 8,
 * saved in PlayerPrefs and applied to the thumbnails, the background sprites and the card-back
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FreeCell
{
	public class side_menu : MonoBehaviour {

		/// <summary>
		/// RectTransform of the sidemenu background, fetched again by each layout pass; the slide
		/// steps move this object's own RectTransform instead.
		/// </summary>
		RectTransform rectTransform;
		/// <summary>
		/// Per-frame step: the camera moves by speed world units and the panel by speed × 100
		/// pixels. Each layout recomputes it as 0.8 of the screen side the menu slides along,
		/// divided by 400; e.g. a 1080-pixel-wide portrait screen gives 2.16, so the panel moves
		/// 216 pixels a frame.
		/// </summary>
		float speed;
		bool finished = false;
		public Camera camera;
		public GameObject sidemenu;
		public GameObject menu;
		public GameObject replay_hand;
		public GameObject new_game;
		public GameObject solution;
		public GameObject help;
		public GameObject theme;
		public GameObject sound;
		public GameObject sidegoingback;
		public Text solutionText;
		/// <summary>
		/// Eight theme thumbnail buttons indexed 0 to 7, where index theme_index - 1 is the
		/// selected one; the layout loops read exactly eight entries.
		/// </summary>
		public GameObject[] theme_s;
		/// <summary>
		/// Set by slideIn and slideOut, always to opposite values; Update checks sliding_in first.
		/// </summary>
		public bool sliding_in = false;
		public bool sliding_out = false;
		public int game_mode{ get; set;}
		/// <summary>
		/// 1-based theme number from 1 to 8; bg_sprites and cardbacks are read at theme_index - 1.
		/// </summary>
		public int theme_index{ get; set;}
		public Sprite[] bg_sprites;
		public Sprite[] cardbacks;
		public GameObject[] bgs;
		public Camera thisCamera;

		// Use this for initialization
		void Start() {
			PlayerPrefs.DeleteKey ("theme");

			// Because the key was just deleted, GetInt returns its default of 0, which the range
			// check below turns into 1.
			theme_index = PlayerPrefs.GetInt ("theme");
			if (theme_index > 8 || theme_index < 1) {
				theme_index = 1;
			}

			// Lays out the menu for the current orientation before any slide can start.
			changeSideMenu ();
			sliding_in = false;
			sliding_out = false;

			// The camera's orthographic size comes from a Layout computed for portrait; the slide
			// targets in portrait_move and landscape_move scale with it.
			Layout layout = new Layout ();
			layout.calculate(Orientation.Portrait);
			camera.orthographicSize = layout.camera_size;

		}

		// Update is called once per frame
		void Update() {
			// Each frame advances one step of the active slide; the step method clears its flag
			// once it snaps to the end, which stops further calls.
			if (sliding_in) {
				
					switch(Klondike.Instance.gameOrientation) {
	
						case Orientation.Portrait:
						portrait_move();

	                    break;
	
						case Orientation.Landscape:
						landscape_move();
						break;
						}
			} else if (sliding_out) {
				switch (Klondike.Instance.gameOrientation) {
					case Orientation.Portrait:
						portrait_back ();
						break;
					case Orientation.Landscape:
						landscape_back();
						break;
				}
			}
		}

		public void changeSideMenu() {
			if (!Klondike.Instance.winningdeal) {
				// 56/255 gives a dark grey for the solution entry when the deal is not a winning
				// one; winning deals show it white.
				float alpha = 56.0f / 255;
				solutionText.color = new Color (alpha, alpha, alpha);
			} else {
				solutionText.color = Color.white;
			}
			// Layout reads Screen.width and Screen.height at call time, so calling this again
			// after a rotation or resize rebuilds positions and speed for the new size.
			switch(Klondike.Instance.gameOrientation) {
	                    case Orientation.Portrait:
	                        init_portrait();
	                    break;
				
						case Orientation.Landscape:
						init_landscape();
						break;
						}
		}

		/// <summary>
		/// Each of the eight handlers saves its fixed theme number to PlayerPrefs, writes it out
		/// with Save, then applies it.
		/// </summary>
		public void changeTheme1() {
			PlayerPrefs.SetInt ("theme", 1);
			PlayerPrefs.Save ();
			theme_index = 1;
			changeTheme ();
		}
		public void changeTheme2() {
			PlayerPrefs.SetInt ("theme", 2);
			PlayerPrefs.Save ();
			theme_index = 2;
			changeTheme ();
		}
		public void changeTheme3() {
			PlayerPrefs.SetInt ("theme", 3);
			PlayerPrefs.Save ();
			theme_index = 3;
			changeTheme ();
		}
		public void changeTheme4() {
			PlayerPrefs.SetInt ("theme", 4);
			PlayerPrefs.Save ();
			theme_index = 4;
			changeTheme ();
		}
		public void changeTheme5() {
			PlayerPrefs.SetInt ("theme", 5);
			PlayerPrefs.Save ();
			theme_index = 5;
			changeTheme ();
		}
		public void changeTheme6() {
			PlayerPrefs.SetInt ("theme", 6);
			PlayerPrefs.Save ();
			theme_index = 6;
			changeTheme ();
		}
		public void changeTheme7() {
			PlayerPrefs.SetInt ("theme", 7);
			PlayerPrefs.Save ();
			theme_index = 7;
			changeTheme ();
		}
		public void changeTheme8() {
			PlayerPrefs.SetInt ("theme", 8);
			PlayerPrefs.Save ();
			theme_index = 8;
			changeTheme ();
		}

		public void changeTheme() {
			// Only the selected thumbnail gets the "-on" image, as overrideSprite; the others
			// clear any override so a previously selected one shows its plain sprite again.
			for (int i = 0; i < 8; i++) {
				if (i == theme_index - 1) {
					theme_s [i].GetComponent<Image> ().overrideSprite = Resources.Load<Sprite> ("Theme Thumbs/" + getFileName (i, true));
				} else {
					theme_s [i].GetComponent<Image> ().overrideSprite = null;
					theme_s [i].GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Theme Thumbs/" + getFileName (i, false));
				}
			}

			foreach (GameObject go in bgs) {
				go.GetComponent<SpriteRenderer> ().sprite = bg_sprites [theme_index - 1];
			}

			// Slot 52 of CardSprites holds the card back; only cards with Visible false are given
			// the new back, so face-up cards keep their faces.
			GameBehavior.Instance.CardSprites [52] = cardbacks[theme_index - 1];
			Card[] cards = GameObject.FindObjectsOfType<Card>();
			foreach (Card card in cards) {
				if (!card.Visible) {
					card.GetComponent<SpriteRenderer> ().sprite = GameBehavior.Instance.CardSprites [52];
				}
			}
			// Choosing a theme also closes the menu.
			slideOut ();
		}

		void init_portrait() {
			//sidemenu background
			rectTransform =  sidemenu.GetComponent<RectTransform>();
			// The panel is 0.8 of the screen wide and placed at x = 1.4 × width, the same position
			// portrait_back returns it to.
			rectTransform.sizeDelta = new Vector2(0.8f * Screen.width, Screen.height);
			rectTransform.anchoredPosition = new Vector2(1.4f * Screen.width, 0.5f * Screen.height);
			speed = 0.8f * Screen.width / 400;
			finished = false;

			// setting buttons of side menu.
			RectTransform rectTransform_MENU = menu.GetComponent<RectTransform> ();
			// Six buttons, each 0.12 of the height tall, are stacked downward from y = 0.94 in
			// steps of 0.12: 0.94, 0.82, 0.70, 0.58, 0.46, 0.34.
			rectTransform_MENU.sizeDelta = new Vector2(0.8f * Screen.width, 0.12f * Screen.height);
			rectTransform_MENU.transform.localEulerAngles = new Vector3 (0, 0, 0);
			rectTransform_MENU.anchoredPosition = new Vector2(0.40f * Screen.width, 0.940f * Screen.height);

			RectTransform rectTransform_replay_hand = replay_hand.GetComponent<RectTransform> ();
			rectTransform_replay_hand.sizeDelta = new Vector2(0.8f * Screen.width, 0.12f * Screen.height);
			rectTransform_replay_hand.transform.localEulerAngles = new Vector3 (0, 0, 0);
			rectTransform_replay_hand.anchoredPosition = new Vector2 (0.40f * Screen.width, 0.820f * Screen.height);

			RectTransform rectTransform_new_game = new_game.GetComponent<RectTransform> ();
			rectTransform_new_game.sizeDelta = new Vector2(0.8f * Screen.width,0.12f * Screen.height);
			rectTransform_new_game.transform.localEulerAngles = new Vector3 (0, 0, 0);
			rectTransform_new_game.anchoredPosition = new Vector2 (0.40f * Screen.width, 0.700f * Screen.height);

			RectTransform rectTransform_solution = solution.GetComponent<RectTransform> ();
			rectTransform_solution.sizeDelta = new Vector2(0.8f * Screen.width, 0.12f * Screen.height);
			rectTransform_solution.transform.localEulerAngles = new Vector3 (0, 0, 0);
			rectTransform_solution.anchoredPosition = new Vector2 (0.40f * Screen.width, 0.580f * Screen.height);

			RectTransform rectTransform_help = help.GetComponent<RectTransform> ();
			rectTransform_help.sizeDelta = new Vector2(0.8f * Screen.width, 0.12f * Screen.height);
			rectTransform_help.transform.localEulerAngles = new Vector3 (0, 0, 0);
			rectTransform_help.anchoredPosition = new Vector2 (0.40f * Screen.width, 0.460f * Screen.height);

			RectTransform rectTransform_theme = theme.GetComponent<RectTransform> ();
			rectTransform_theme.sizeDelta = new Vector2(0.8f * Screen.width, 0.12f * Screen.height);
			rectTransform_theme.transform.localEulerAngles = new Vector3 (0, 0, 0);
			rectTransform_theme.anchoredPosition = new Vector2 (0.40f * Screen.width, 0.340f * Screen.height);

			RectTransform rectTransform_sound = sound.GetComponent<RectTransform> ();
			// The sound control is 0.608 of the width by 0.09 of the height, placed near the
			// bottom at y = 0.045.
			rectTransform_sound.sizeDelta = new Vector2(0.760f * 0.8f * Screen.width , 0.06f * 1.500f * Screen.height);
			rectTransform_sound.transform.localEulerAngles = new Vector3 (0, 0, 0);
			rectTransform_sound.anchoredPosition = new Vector2 (0.40f * Screen.width, 0.045f * Screen.height);

			RectTransform[] rect_theme_s = new RectTransform[8];
			// Square thumbnails take the smaller of the two limits so they fit on both tall and
			// wide screens.
			float size = Mathf.Min(0.14400001f * Screen.width, 0.0792f * Screen.height);
			for (int i = 0; i < 8; i++) {
				rect_theme_s [i] = theme_s [i].GetComponent<RectTransform> ();
				rect_theme_s [i].sizeDelta = new Vector2 (size, size);
				// Two rows of four: column i % 4 steps x by 0.21 of the panel width from 0.185,
				// and row i / 4 (integer division) sets y. E.g. i = 5 gives x = 0.395 × 0.8 =
				// 0.316 of the width and y = 0.09 + (0.695 - 0.39) × 0.24 = 0.1632 of the height;
				// row 0 sits at 0.2568.
				rect_theme_s [i].anchoredPosition = new Vector2((0.185f + (i % 4) * 0.210f) * 0.8f * Screen.width, (0.09f + (0.695f - (i / 4) * 0.39f) * 0.24f) * Screen.height);

				rect_theme_s [i].transform.localEulerAngles = new Vector3 (0, 0, 0);
				if (i == (theme_index - 1)) {
					theme_s [i].GetComponent<Image> ().overrideSprite = Resources.Load<Sprite> ("Theme Thumbs/" + getFileName (i, true));
				} 
				else {
					theme_s [i].GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Theme Thumbs/" + getFileName (i, false));
				}
			}

		}

		void init_landscape() {
			//sidemenu background
			rectTransform =  sidemenu.GetComponent<RectTransform>();
			// In landscape the panel spans the full width and 0.8 of the height and is placed
			// below at y = -0.4 × height, the spot landscape_back returns it to; speed is based on
			// height since the panel slides vertically.
			rectTransform.sizeDelta = new Vector2(Screen.width, 0.8f * Screen.height);
			rectTransform.anchoredPosition = new Vector2(0.5f * Screen.width, -0.4f * Screen.height);
			speed = 0.8f * Screen.height / 400;
			finished = false;

			//setting Menu button.
			RectTransform rectTransform_MENU = menu.GetComponent<RectTransform>();
			rectTransform_MENU.sizeDelta = new Vector2(0.8f * Screen.height, 0.17f * Screen.width);
			// Buttons are rotated -90 degrees, so their sizeDelta x runs along the screen height
			// and y along the width.
			rectTransform_MENU.transform.localEulerAngles = new Vector3(0, 0 , -90);
			rectTransform_MENU.anchoredPosition = new Vector2(0.9150f * Screen.width, 0.4f * Screen.height);

			RectTransform rectTransform_replay_hand = replay_hand.GetComponent<RectTransform>();
			// Four buttons share one row at y = 0.624 of the height, stepping x left by 0.2075 of
			// the width from 0.72625; theme and sound sit in a lower row at y = 0.224.
			rectTransform_replay_hand.sizeDelta = new Vector2(0.352f * Screen.height, 0.2075f * Screen.width);
			rectTransform_replay_hand.transform.localEulerAngles = new Vector3(0, 0, -90);
			rectTransform_replay_hand.anchoredPosition = new Vector2(0.72625f * Screen.width, 0.624f * Screen.height);

			RectTransform rectTransform_new_game = new_game.GetComponent<RectTransform>();
			rectTransform_new_game.sizeDelta = new Vector2(0.352f * Screen.height, 0.2075f * Screen.width);
			rectTransform_new_game.transform.localEulerAngles = new Vector3(0, 0, -90);
			rectTransform_new_game.anchoredPosition = new Vector2( 0.51875f * Screen.width, 0.624f * Screen.height);

			RectTransform rectTransform_solution = solution.GetComponent<RectTransform>();
			rectTransform_solution.sizeDelta = new Vector2(0.352f * Screen.height, 0.2075f * Screen.width);
			rectTransform_solution.transform.localEulerAngles = new Vector3(0, 0, -90);
			rectTransform_solution.anchoredPosition = new Vector2(0.31125f * Screen.width, 0.624f * Screen.height);

			RectTransform rectTransform_help = help.GetComponent<RectTransform>();
			rectTransform_help.sizeDelta = new Vector2(0.352f * Screen.height, 0.2075f * Screen.width);
			rectTransform_help.transform.localEulerAngles = new Vector3(0, 0, -90);
			rectTransform_help.anchoredPosition = new Vector2(0.10375f * Screen.width, 0.624f * Screen.height);

			RectTransform rectTransform_theme = theme.GetComponent<RectTransform>();
			rectTransform_theme.sizeDelta = new Vector2(0.448f * Screen.height, 0.2075f * Screen.width);
			rectTransform_theme.transform.localEulerAngles = new Vector3(0, 0, -90);
			rectTransform_theme.anchoredPosition = new Vector2(0.72625f * Screen.width, 0.224f * Screen.height);

			RectTransform rectTransform_sound = sound.GetComponent<RectTransform>();
			rectTransform_sound.sizeDelta = new Vector2(0.448f * Screen.height, 0.1826f * Screen.width);
			rectTransform_sound.transform.localEulerAngles = new Vector3(0, 0, -90);
			rectTransform_sound.anchoredPosition = new Vector2(0.10375f * Screen.width, 0.224f * Screen.height);

			// setting theme_list 8 theme and unselected 7 theme.
			RectTransform[] rect_theme_s = new RectTransform[8];
			float size = Mathf.Min(0.08064001f * Screen.height, 0.13695f * Screen.width);
			for (int i = 0; i < 8; i++) {
				rect_theme_s [i] = theme_s [i].GetComponent<RectTransform> ();
				rect_theme_s [i].sizeDelta = new Vector2 (size, size);
				rect_theme_s [i].transform.localEulerAngles = new Vector3 (0, 0, -90);
				// Rows come from 1 - i / 4, so thumbnails 0-3 sit at x = 0.86 × 0.415 + 0.2075 ≈
				// 0.564 of the width and 4-7 at about 0.276; column i % 4 sets y from 0.185 ×
				// 0.448 ≈ 0.083 of the height up to 0.815 × 0.448 ≈ 0.365.
				rect_theme_s [i].anchoredPosition = new Vector2 (((0.165f +(1-i/4) * 0.695f) * 0.415f + 0.2075f) * Screen.width, (0.185f +(i%4) * 0.210f) * 0.560f * 0.8f * Screen.height);

				if (i == (theme_index - 1)) {
					theme_s [i].GetComponent<Image> ().overrideSprite = Resources.Load<Sprite> ("Theme Thumbs/" + getFileName (i, true));
				} 
				else {
					theme_s [i].GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Theme Thumbs/" + getFileName (i, false));
				}
			}
		}

		// side menu moves when the menu button cliked.
		void portrait_move() {
			// The target camera x is 1.6 × width × orthographicSize / height, the panel's 0.8 of
			// the width converted to world units, since the visible height spans 2 ×
			// orthographicSize. E.g. 1080 × 1920 with size 5 gives 4.5. Once less than one step
			// remains, camera and panel snap to their ends and the slide stops.
			if (camera.transform.position.x > 1.6f * Screen.width * camera.orthographicSize /Screen.height - speed) {
				sliding_in = false;
				// sidegoingback is sized to the left 0.2 of the screen, the strip beside the open
				// panel.
				sidegoingback.SetActive (true);
				sidegoingback.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0.2f * Screen.width, Screen.height);
				sidegoingback.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.1f * Screen.width, 0.5f * Screen.height);
				camera.transform.position = new Vector3 (1.6f * Screen.width * camera.orthographicSize / Screen.height, 0, -50);
				GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.6f * Screen.width, 0.5f * Screen.height);
			}else {
				camera.transform.position += new Vector3 (speed, 0, 0);
				// The panel moves left by speed × 100 pixels while the camera moves speed world
				// units, clamped at its open position of 0.6 × width.
				float xPos = GetComponent<RectTransform> ().anchoredPosition.x - speed * 100;
				if (xPos < 0.6f * Screen.width) {
					GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.6f * Screen.width, 0.5f * Screen.height);
				} else {
					GetComponent<RectTransform> ().anchoredPosition = new Vector2 (xPos, 0.5f * Screen.height);
				}
			}
		}

		void landscape_move() {
			// The landscape target is y = -1.6 × orthographicSize, i.e. 0.8 of the visible height,
			// reached when less than one step remains.
			if (camera.transform.position.y < -1.6f * camera.orthographicSize + speed) {
				sliding_in = false;
				sidegoingback.SetActive (true);
				sidegoingback.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Screen.width, 0.2f* Screen.height);
				sidegoingback.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.5f * Screen.width, 0.9f * Screen.height);
				camera.transform.position = new Vector3 (0, -1.6f * camera.orthographicSize, -50);
				GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.5f * Screen.width, 0.4f * Screen.height);
			} else {
				camera.transform.position -= new Vector3 (0, speed, 0);
				// The panel rises by speed × 100 pixels, clamped at its open position of 0.4 ×
				// height.
				float yPos = GetComponent<RectTransform> ().anchoredPosition.y + speed * 100;
				if (yPos > 0.4f * Screen.height) {
					GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.5f * Screen.width, 0.4f * Screen.height);
				} else {
					GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.5f * Screen.width, yPos);
				}
			}

		}

		// side menu comes back when if click OK button..

		void portrait_back() {
			// Panel and camera move independently; the camera reaching x = 0 ends the slide and
			// forces the panel to its closed spot even if it has not arrived.
			float xPos = GetComponent<RectTransform> ().anchoredPosition.x + speed * 100;
			if (xPos >= 1.4f * Screen.width) {
				GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1.4f * Screen.width, 0.5f * Screen.height);
			} else {
				GetComponent<RectTransform> ().anchoredPosition = new Vector2 (xPos, 0.5f * Screen.height);
			}
			xPos = camera.transform.position.x - speed;
			// Stops when less than one step would remain to the origin, snapping the camera back
			// to (0, 0, -50).
			if (xPos < speed) {
				camera.transform.position = new Vector3 (0, 0, -50);
				sliding_out = false;
				GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1.4f * Screen.width, 0.5f * Screen.height);
			} else {
				camera.transform.position = new Vector3 (xPos, 0, -50);
			}
		}

		void landscape_back() {
			float yPos = GetComponent<RectTransform> ().anchoredPosition.y - speed * 100;
			// Clamped at the parked position, -0.4 x height, as the reset below.
			if (yPos <= -0.4f * Screen.height) {
				GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.5f * Screen.width, -0.4f * Screen.height);
			} else {
				GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.5f * Screen.width, yPos);
			}
			yPos = camera.transform.position.y + speed;
			// Mirrors portrait_back on y: the slide stops once the camera is within one step of 0.
			if (yPos > -speed) {
				camera.transform.position = new Vector3 (0, 0, -50);
				sliding_out = false;
				GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.5f * Screen.width, -0.4f * Screen.height);
			} else {
				camera.transform.position = new Vector3 (0, yPos, -50);
			}
		}

		// tap the menu button in game.
		public void slideIn() {
			sliding_in = true;
			sliding_out = false;
			// Relayout recomputes speed, the button positions and the sidemenu background for the
			// current orientation and screen size before the slide starts.
			changeSideMenu ();
			sidegoingback.SetActive (true);
			Klondike.Instance.menuMode = true;
			// menuMode and PauseGame are set on the shared Klondike instance; slideOut reverses
			// both.
			Klondike.Instance.PauseGame ();
		}

		// tap the OK button in side menu.
		public void slideOut() {
			sliding_out = true;
			sliding_in = false;
			sidegoingback.SetActive (false);
			Klondike.Instance.menuMode = false;
			Klondike.Instance.UnpauseGame ();
			Klondike.Instance.gamemenuLand.SetActive (true);		// lets the game return after the device is rotated.
		}

		public void replayHand() {
			// Clears the current deal before sliding out and restarting with the same handSeed;
			// NewGame runs as a coroutine on this component.
			Klondike.Instance.destroy ();
			if (sliding_in || sliding_out) {
				sliding_in = false;
				slideOut ();
			} else {
				slideOut ();
			}
			StartCoroutine ( Klondike.Instance.NewGame (Klondike.Instance.handSeed));
		}

		public void sidenewClicked() {
			Klondike.Instance.destroy ();
			Klondike.Instance.menu.GetComponent<side_menu> ().changeSideMenu ();
			Klondike.Instance.menuMode = false;
			Klondike.Instance.UnpauseGame ();
			slideOut ();
			// Random.Range with ints excludes the maximum, so the new deal seed is 1 to 19999.
			StartCoroutine ( Klondike.Instance.NewGame (Random.Range(1, 20000)));
		}

		public void solutionClicked() {
			// Restarts the same hand first, then hides both game menus and shows the solution UI
			// in their place.
			replayHand();
			if (Klondike.Instance.gamemenu.activeSelf) {
				Klondike.Instance.gamemenu.SetActive (false);
			}
			if (Klondike.Instance.gamemenuLand.activeSelf) {
				Klondike.Instance.gamemenuLand.SetActive (false);
			}
			RorationCtrl.instance.setupGameBG();
			Klondike.Instance.solutionUI.SetActive (true);
		}

		public void help_click() {
			Debug.Log ("help clicked");
			// The board and the help panel are toggled as a pair; hidehelp restores both.
			Klondike.Instance.board.SetActive (false);
			RorationCtrl.instance.helpPanel.SetActive (true);
		}

		public void hidehelp() {
			Klondike.Instance.board.SetActive (true);
			RorationCtrl.instance.helpPanel.SetActive (false);
		}

		public void changeSoundSet() {
			// The flag is flipped before it is applied, so each call switches between mute and
			// unmute.
			Klondike.Instance.isMute = !Klondike.Instance.isMute;
			if (Klondike.Instance.isMute) {
				Klondike.Instance.mute ();
			} else {
				Klondike.Instance.unMute ();
			}
		}

		string getFileName(int index, bool selected) {
			string name = string.Empty;
			string state = string.Empty;
			if (selected) {
				// Selected thumbnails are numbered 8 to 15; index % 8 still picks the same name.
				index += 8;
				state = "-on";
			}
			switch (index % 8) {
			case 0:
				name = "default";
				break;
			case 1:
				name = "anchor";
				break;
			case 2:
				name = "plane";
				break;
			case 3:
				name = "heart";
				break;
			case 4:
				name = "rocket";
				break;
			case 5:
				name = "paw";
				break;
			case 6:
				name = "star";
				break;
			case 7:
				name = "duck";
				break;
			default:
				break;
			}
			// Pads to four digits: 0-9 get three zeros and 10-15 get two. E.g. index 2 gives
			// "_0002_plane-thumb" unselected and "_0010_plane-thumb-on" selected.
			if (index < 10) {
				return string.Concat (
					string.Format ("_000{0}_", index),
					name,
					string.Format ("-thumb{0}", state)
				);
			} else {
				return string.Concat (
					string.Format ("_00{0}_", index),
					name,
					string.Format ("-thumb{0}", state)
				);
			}
		}
	}
}
