/*
 * Runs a Klondike solitaire game on a Unity board: menu buttons, seeded dealing, moves with undo,
 * drag rules, automatic moves to the foundations, win scoring, orientation layout and sound. A
 * deal starts when a menu handler such as randomClicked, winningClicked, replayHand or
 * sidenewClicked clears the board with destroy and starts the NewGame coroutine with a seed.
 * NewGame builds the decks, deals the seven columns, puts the remaining cards in the stock,
 * computes which cards may be dragged and lays out the board. Player input arrives at OnClick,
 * OnDoubleClick and CardDrag, which build Move objects and pass each to DoMove; DoMove executes
 * it, pushes it on the Moves stack, recomputes dragability and checks for a win. Win sends the
 * reversed move list to the server and shows a score panel; the static Instance, Score and drawNum
 * are shared with other classes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace FreeCell
{
    public class Klondike : MonoBehaviour
    {
    /// <summary>
    /// FixedUpdate postpones board relayout while this is true.
    /// </summary>
    public static bool cardOnHand=false;
    public Camera thiscamera;
    public GameObject board;
    public GameObject startmenu;
    public GameObject submenu;
    public GameObject pausemenu;

    public GameObject startPanel;
    public GameObject startPanelNoContinue;
    public GameObject gamemenu;
    public GameObject gamemenuLand;
    public GameObject sidemenu2;
    public GameObject glassdoor;
    public GameObject winPanel;
    public GameObject multiWinPanel;
    public GameObject winPanelNewBest;
    public Text winScoreText;
    public Text multiWinText;
    public Text multiScoreText;
    public Text winPanelNewBestText;
    public Text sidemenuSolutionText;
    public InputField input;

	public GameObject menu;
    public GameObject sidegoingback;
    public GameObject solutionUI;


    private float starttime;
    /// <summary>
    /// Chooses which start panel setStartmenu shows; NewGame sets it, and Win and quitDaily clear
    /// it.
    /// </summary>
    public bool gamestarted= false;
    /// <summary>
    /// True when the current deal's seed came from the server's winning-deal request;
    /// sidenewClicked and solutionClicked branch on it.
    /// </summary>
    public bool winningdeal = false;


    public GameObject loadingPanel;
    public GameObject loadingCard;

    private string timeMsg;
    public Text displayingTime;
    public Text displayingTimeLand;

    public Text displayingScore;
    public Text displayingScoreLand;

    public Text dailydTime;
    public Text dailyTimeLand;

    public Text dailyScore;
    public Text dailyScoreLand;

    public Text mdisplayingTime;
    public Text mdisplayingTimeLand;
    public Text mdisplayingScore;
    public Text mdisplayingScoreLand;
    public Text modisplayingScore;
    public Text modisplayingScoreLand;


    public Text drawOne;
    public Text drawThree;

    public Text sound1;
    public Text sound2;
    public Text sound3;
    public Text sound4;
    /// <summary>
    /// Whole seconds from deal start to win, set by Win and posted to the leaderboard by the
    /// new-best handlers.
    /// </summary>
    public static int Score;

    public bool opponentWin = false;
    public bool iWin = false;
    public bool tie = false;


    public bool isMute;
    private string soundStr;

    /// <summary>
    /// Waste pile (DeckType.Prep); NewGame fans up to three of its cards sideways.
    /// </summary>
    public Deck PrepDeck;
    /// <summary>
    /// Stock pile, drawn invisible; it holds the undealt cards on top of a base card numbered -1
    /// that marks it as empty.
    /// </summary>
    public Deck DealerDeck;
    /// <summary>
    /// Persistent deck that creates and shuffles the cards; destroy and NewGame destroy every other
    /// Deck but keep this one.
    /// </summary>
    public Deck Dealer;
    /// <summary>
    /// The seven tableau columns, indexed 0 to 6 in deal order.
    /// </summary>
    public List<Deck> PlayCells;
    /// <summary>
    /// The four foundation decks; CheckWin counts their cards.
    /// </summary>
    public List<Deck> Foundations;
    /// <summary>
    /// Set by the constructor so other classes can reach the running game.
    /// </summary>
    public static Klondike Instance;
    /// <summary>
    /// Orientation value chosen in FixedUpdate; lastOrientation is the one boardLayout was last run
    /// for.
    /// </summary>
    public int gameOrientation;
    private int lastOrientation;
    public bool HasWon;
    private List<Move> solution;
    /// <summary>
    /// While true, NewGame replays stored moves every half second, DoMove skips CheckWin and Update
    /// hides the landscape game menu.
    /// </summary>
    public bool playSolution;
    /// <summary>
    /// Index of the next stored move passed to myJsonHelper.nextMove; reset to 0 by NewGame.
    /// </summary>
    private int playSolutionCounter;
    /// <summary>
    /// Keeps Autocomplete from starting a second CheckForFoundationMoves chain while one is
    /// running.
    /// </summary>
    private bool isAutocompleteRunning;
    /// <summary>
    /// Set by PauseGame and cleared by UnpauseGame; OnClick ignores clicks while it is set.
    /// </summary>
    private bool isPaused;
    public bool cameraMoving;
    public bool cameraMovingBack;
    /// <summary>
    /// While true, FixedUpdate ignores device orientation.
    /// </summary>
    public bool menuMode;
    private bool multiMode;
    private bool dailyMode;
    private float cameraMaxMovingDistance;
    private float cameraMovingSpeed;
    /// <summary>
    /// Time.time when the deal began; Update's clock and Win's score both measure from it.
    /// </summary>
    public float passedTime;
    private RectTransform rectTransform;
    private float speed;
    private float x;
    private float camerasize_p;
    private float camerasize_l;
    private float width;
    private float height;
    private float maxd_p;
    private float maxd_l;
    /// <summary>
    /// Second within the minute (0 or 30) at which Update next lowers multiplier.
    /// </summary>
    private int nextMultiplierChangeTime;
    public bool multiGameFound;
    public System.Action OnWin;
    /// <summary>
    /// Invoked for each card whose flag CalculateDragableCards sets.
    /// </summary>
    public System.Action<Card, bool> OnCardDragableUpdate;
    public bool isTablet;
    private side_menu sideCtrl;
    public bool _orientationChanged;
    public GameObject leaderboard;
    public GameObject canvas;
    /// <summary>
    /// Undo history: DoMove pushes, Undo pops, and uploadGame sends the moves oldest first.
    /// </summary>
    public Stack<Move> Moves = new Stack<Move>();
    /// <summary>
    /// Starts at 101 for each deal and falls by one every half minute, down to 1.
    /// </summary>
    public int multiplier = 101;

    /// <summary>
    /// Instance refers to the most recently constructed Klondike.
    /// </summary>
    public Klondike()
    {
        Instance = this;
    }

    private static int Cells = 4;
    /// <summary>
    /// Number of foundations built by NewGame, also passed to Dealer.CreateCards.
    /// </summary>
    private static int Suits = 4;
    /// <summary>
    /// Number of tableau columns; the deal loop gives column i exactly i + 1 cards.
    /// </summary>
    private static int Stacks = 7;
    /// <summary>
    /// Cards moved per stock click, 1 or 3; static, and OnClick reads it on every click, so a
    /// change applies from the next click.
    /// </summary>
    public static int drawNum = 3;

    /// <summary>
    /// Seed of the current deal; replayHand and solutionClicked re-deal it, and uploadGame and the
    /// solution request send it.
    /// </summary>
    public int handSeed { get; set; }

    /// <summary>
    /// Uses startPanel while a game is in progress and startPanelNoContinue otherwise.
    /// </summary>
    private void setStartmenu()
    {
        if (gamestarted)
        {
            startmenu = startPanel;
        }
        else
        {
            startmenu = startPanelNoContinue;
        }
    }

	private void setSidemenu()
	{
		menu = sidemenu2;
	}

	/// <summary>
	/// Sound is on only when PlayerPrefs "volume" is 1; a missing key reads as 0 and mutes. Width
	/// and height are swapped so width is always the shorter side. A short/long ratio of at least
	/// 0.75 counts as a tablet: 1536x2048 gives 0.75 and qualifies, 1080x1920 gives 0.5625 and does
	/// not.
	/// </summary>
	private void Start()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        if (PlayerPrefs.GetInt("volume") == 1) unMute();
        else mute();
        width = Screen.width;
        height = Screen.height;

        if (width > height)
        {
            float t = width;
            width = height;
            height = t;
        }

        if(Mathf.Min((float)Screen.width/Screen.height, (float)Screen.height/Screen.width)>=0.75f)
        {
            isTablet = true;
        }

        // For 1080x1920: camerasize_p = max(5.68, 3.2*1920/1080 = 5.69) = 5.69, camerasize_l =
        // max(3.2, 5.68*1080/1920 = 3.195) = 3.2, maxd_p = 1.6*1080*5.69/1920 = 5.12, and the
        // moving speed is 5.12/4 = 1.28.
        camerasize_p = Mathf.Max(5.68f, 3.2f * height / width);
        camerasize_l = Mathf.Max(3.2f, 5.68f * width / height);
        maxd_p = 1.6f * width * camerasize_p / height;
        maxd_l = 1.6f * height * camerasize_l / width;
        cameraMaxMovingDistance = maxd_p;
        cameraMovingSpeed= cameraMaxMovingDistance / 4;
        iWin = false;
        opponentWin = false;

        sideCtrl = sidemenu2.GetComponent<side_menu>();
        sideCtrl.changeTheme();
    }

    /// <summary>
    /// Both flags are cleared before homeClicked so the start menu opens without the Continue
    /// option.
    /// </summary>
    public void quitDaily()
    {
        dailyMode = false;
        gamestarted = false;
        homeClicked();
    }

    /// <summary>
    /// With the draw-option submenu open this only closes it; otherwise it pauses GameBehavior and
    /// hides the board and game menus. setStartmenu runs again before the panel is shown, so the
    /// choice matches gamestarted at that moment.
    /// </summary>
    public void homeClicked()
    {
        setStartmenu();
        if(multiWinPanel.activeSelf)multiWinPanel.SetActive(false);
        if (leaderboard.activeSelf) leaderboard.SetActive(false);
        if (winPanel.activeSelf) winPanel.SetActive(false);
        if (submenu.activeSelf)
        {
            submenu.SetActive(false);
        }
        else
        {
            GameBehavior.Pause();
            RorationCtrl.instance.setupMenuBG();
            board.SetActive(false);
            if (gamemenu.activeSelf) gamemenu.SetActive(false);
            if (gamemenuLand.activeSelf) gamemenuLand.SetActive(false);
        }
        setStartmenu();
        startmenu.SetActive(true);
    }

    /// <summary>
    /// Posts Score under the name typed in input, then returns to the start menu; it pauses only if
    /// GameBehavior is not already paused.
    /// </summary>
    public void newBestHomeClicked()
    {
        setStartmenu();
        if (!GameBehavior.IsPaused) GameBehavior.Pause();
        RorationCtrl.instance.setupMenuBG();
        board.SetActive(false);
        if (gamemenuLand.activeSelf) gamemenuLand.SetActive(false);
        canvas.GetComponent<UI_manager>().post_score(Score,input.text);
        setStartmenu();

        winPanelNewBest.SetActive(false);
        startmenu.SetActive(true);
    }

    /// <summary>
    /// Leaves the win panel for the draw-option submenu; drawSet refreshes the option labels before
    /// it appears.
    /// </summary>
    public void winNewgameClicked()
    {
        if (!GameBehavior.IsPaused) GameBehavior.Pause();
        RorationCtrl.instance.setupMenuBG();
        board.SetActive(false);
        if (gamemenuLand.activeSelf) gamemenuLand.SetActive(false);
        winPanelNewBest.SetActive(false);
        drawSet();
        submenu.SetActive(true);
        winPanel.SetActive(false);
    }

    /// <summary>
    /// Same path as winNewgameClicked, but posts Score with the typed name first.
    /// </summary>
    public void newBestNewGameClicked()
    {
        if (!GameBehavior.IsPaused) GameBehavior.Pause();
        RorationCtrl.instance.setupMenuBG();
        board.SetActive(false);
        if (gamemenuLand.activeSelf) gamemenuLand.SetActive(false);
        canvas.GetComponent<UI_manager>().post_score(Score,input.text);
        winPanelNewBest.SetActive(false);
        drawSet();
        submenu.SetActive(true);
        winPanelNewBest.SetActive(false);
    }

    /// <summary>
    /// Posts Score with the typed name, then opens the leaderboard through highscoreClicked.
    /// </summary>
    public void newBestPostClicked()
    {
        if (!GameBehavior.IsPaused) GameBehavior.Pause();
        RorationCtrl.instance.setupMenuBG();
        board.SetActive(false);
        if (gamemenuLand.activeSelf) gamemenuLand.SetActive(false);
        canvas.GetComponent<UI_manager>().post_score(Score,input.text);
        winPanelNewBest.SetActive(false);
        highscoreClicked();
    }

    /// <summary>
    /// When GameBehavior is paused this resumes the hidden board; otherwise there is nothing to
    /// resume and it opens the new-game submenu.
    /// </summary>
    public void continueClicked()
    {
		if (GameBehavior.IsPaused)
		{
            sideCtrl.changeTheme();
			GameBehavior.Unpause();
            if (startmenu.activeSelf) {
                startmenu.SetActive(false);
            }
            if (pausemenu.activeSelf)
            {
                pausemenu.SetActive(false);
            }
			board.SetActive(true);
            gamemenuLand.SetActive(true);
        }
        else
        {
            newgameClicked();
        }

    }
    /// <summary>
    /// Pause clears every card's drag flag before the board is hidden behind the pause menu.
    /// </summary>
    public void timepauseClicked(){
        RorationCtrl.instance.setupMenuBG();
        Pause();
        board.SetActive(false);
        if (gamemenu.activeSelf) gamemenu.SetActive(false);
        if (gamemenuLand.activeSelf) gamemenuLand.SetActive(false);
        pausemenu.SetActive(true);
    }



    public void newgameClicked()
    {
        RorationCtrl.instance.setupMenuBG();
		startmenu.SetActive (false);
        drawSet();
        submenu.SetActive(true);

    }

    /// <summary>
    /// Fetches the daily deal seed from the server and hands it to MultiGame.startMulti instead of
    /// NewGame, with dailyMode set.
    /// </summary>
    public void dailyClicked(){
        int d_seed = myJsonHelper.getSeed("http://api.carddeals.example/api/winningdeals/get_deal_of_the_day");
        startmenu.SetActive(false);
        submenu.SetActive(false);
        board.SetActive(true);
        dailyMode = true;
        RorationCtrl.instance.setupGameBG();
        MultiGame.Instance().startMulti(d_seed);
    }

    /// <summary>
    /// Clears the current board before MultiplayerCtrl signs in and starts matchmaking.
    /// </summary>
    public void multiClicked()
    {
        destroy();
        submenu.SetActive(false);
        multiWinPanel.SetActive(false);
        MultiplayerCtrl.Instance.SignInAndStartMPG(); 
    }
   
    public void multimatchfound(){
    }

    public void multiCancelClicked(){
    }

    /// <summary>
    /// Hides the start menu and has UI_manager fetch the player's high scores for the leaderboard.
    /// </summary>
    public void highscoreClicked()
    {
        startmenu.SetActive(false);
        leaderboard.SetActive(true);
        canvas.GetComponent<UI_manager>().retrieve_user_high_score();
    }

    public void drawChangeOne(){
        drawNum = 1;
        drawSet();
    }

    public void drawChangeThree(){
        drawNum = 3;
        drawSet();
    }

    /// <summary>
    /// Swaps the glyph pair on the two labels to match drawNum; any value other than 1 or 3 leaves
    /// the labels unchanged.
    /// </summary>
    private void drawSet(){
        if (drawNum == 3)
        {
            drawOne.text = "\uF111 1 CARD";
            drawThree.text = "\uF058 3 CARDS";
        }
        else if (drawNum == 1)
        {
            drawOne.text = "\uF058 1 CARD";
            drawThree.text = "\uF111 3 CARDS";
        }


    }

    /// <summary>
    /// Chooses the glyph order for the sound label from isMute; Update calls this each frame and
    /// copies the result to all four labels.
    /// </summary>
    private void soundSet()
    {
        if (isMute)
        {
            soundStr = "SOUND: \uF111 ON \uF058 OFF";
        }
        else if (!isMute)
        {
            soundStr = "SOUND: \uF058 ON \uF111 OFF";
        }
    }

    /// <summary>
    /// mute and unMute also write the choice to PlayerPrefs, so Start restores it next launch.
    /// </summary>
    public void changeSoundSet()
    {
        isMute = !isMute;
        if (isMute) mute();
        else unMute();
    }

    /// <summary>
    /// Random.Range with integers excludes the upper bound, so seeds run 1 to 19999. winningdeal is
    /// cleared before the coroutine body runs, because NewGame first waits half a second.
    /// </summary>
    public void randomClicked()
    {
        submenu.SetActive(false);
        board.SetActive(true);
        destroy ();
        loadingPanel.SetActive (true);
        if (GameBehavior.IsPaused)
        {
            GameBehavior.Unpause();
        }
        StartCoroutine(NewGame(Random.Range (1,20000)));
        winningdeal = false;
        setSidemenu();
    }

    /// <summary>
    /// Asks the server for a winning-deal seed for this device and draw option, then deals it
    /// locally through the same seeded shuffle as a random deal.
    /// </summary>
    public void winningClicked()
    {
        submenu.SetActive(false);
		loadingPanel.SetActive(true);
        board.SetActive(true);

        destroy();

        if (GameBehavior.IsPaused)
        {
            GameBehavior.Unpause();
        }

        Debug.Log("draw #"+drawNum);

        Debug.Log("http://api.carddeals.example/api/winningdeals/get_winning_deal_for_device/device_id/" + UnityEngine.SystemInfo.deviceUniqueIdentifier + "/draw_option/" + drawNum);

        int w_seed = myJsonHelper.getSeed("http://api.carddeals.example/api/winningdeals/get_winning_deal_for_device/device_id/" + UnityEngine.SystemInfo.deviceUniqueIdentifier + "/draw_option/" + drawNum);

        Debug.Log("got seed:" + w_seed);
        StartCoroutine(NewGame(w_seed));
        winningdeal = true;
        setSidemenu();
    }

    /// <summary>
    /// NewGame seeds System.Random with handSeed, so the replay shuffles from the same seed as the
    /// original deal.
    /// </summary>
    public void replayHand()
    {
		destroy();
        loadingPanel.SetActive(true);
        UnpauseGame();
        menuMode = false;
		sideCtrl.slideOut();
        StartCoroutine(NewGame(handSeed));
    }


	/// <summary>
	/// Deals a fresh random seed, or asks the server for another winning deal when the current one
	/// came from there; winningClicked runs destroy again itself.
	/// </summary>
	public void sidenewClicked()
	{
		destroy ();
        loadingPanel.SetActive(true);
        if (menu.activeSelf){
			menu.GetComponent<side_menu>().changeSideMenu();
		}
        menuMode = false;
		UnpauseGame();
		sideCtrl.slideOut();
        if (!winningdeal)
        {
            StartCoroutine(NewGame(Random.Range(1, 20000)));

        }
        else
        {
            winningClicked();
        }
	}

    /// <summary>
    /// Only for server deals: the stored moves for handSeed and drawNum are loaded into
    /// myJsonHelper first, then the hand is re-dealt with playSolution set, so NewGame's playback
    /// loop replays them from the opening position.
    /// </summary>
    public void solutionClicked()
    {
        if (winningdeal)
        {
            loadingPanel.SetActive(true);
            myJsonHelper.clearMoves();
            myJsonHelper.loadMoves("http://api.carddeals.example/api/winningdeals/get_winning_deal_by_seed_id/seed_id/" + handSeed + "/draw_option/" + drawNum);
            Debug.Log("loadMoves finishes");
            playSolution = true;
            replayHand();
        }
        
    }

    /// <summary>
    /// Tries a double-click on each tableau top card in column order, then on the waste top card,
    /// and stops at the first that adds to Moves; if nothing moved it clicks the stock to draw or
    /// recycle.
    /// </summary>
    public void hintClicked()
    {
        int movesBefore = Moves.Count();
        foreach (Deck d in PlayCells)
        {
            if (d.TopCard != null)
            {
                OnDoubleClick(d.TopCard);
            }
            if (Moves.Count() > movesBefore) return;
        }
        if (PrepDeck.TopCard != null)
        {
            OnDoubleClick(PrepDeck.TopCard);
        }
        if (Moves.Count() > movesBefore) return;
        OnClick(DealerDeck.TopCard);
    }

    /// <summary>
    /// Clearing playSolution ends NewGame's playback loop at its next check and gives control back
    /// to the player.
    /// </summary>
    public void solutionPause() {
        playSolution = false;
        solutionUI.SetActive(false);
        gamemenuLand.SetActive(true);
    }



    /// <summary>
    /// Shows the board and resets multiplier but deals nothing; dealing happens only in NewGame.
    /// </summary>
    public void Newgame()
    {
		board.SetActive(true);
        multiplier = 101;
        if (GameBehavior.IsPaused)
        {
            GameBehavior.Unpause();
        }
		startmenu.SetActive (false);


    }

    /// <summary>
    /// Destroys every Card and every Deck except Dealer and empties the card and deck lists. Unity
    /// performs Destroy at the end of the frame, so the objects still exist during the current
    /// frame.
    /// </summary>
    public void destroy()
    {
        foreach (Card card in FindObjectsOfType<Card>())
        {
            Destroy(card.gameObject);
        }
        foreach (Deck deck in FindObjectsOfType<Deck>())
        {
            if (deck != Dealer)
            {
                Destroy(deck.gameObject);
            }
        }
        GameBehavior.Cards.Clear();
        Foundations.Clear();
        PlayCells.Clear();
    }



   /// <summary>
   /// The half-second wait lets the loading panel show and lets objects destroyed by destroy
   /// disappear before the new board is built. Cards and decks are destroyed again here, so
   /// starting NewGame without destroy also gives a clean board.
   /// </summary>
   public IEnumerator NewGame(int seed)
    {
        yield return new WaitForSeconds(0.5f);
        Debug.Log("new game"+drawNum);
        loadingPanel.SetActive(false);
        starttime = Time.time;
        gamestarted = true;
        handSeed = seed;

        GetComponent<AudioSource>().Play();
        passedTime = Time.time;
        HasWon = false;
        multiplier = 101;

        playSolutionCounter = 0;

        foreach (Card card in FindObjectsOfType<Card>())
            Destroy(card.gameObject);
        foreach (Deck deck in FindObjectsOfType<Deck>())
        {
            if(deck != Dealer)
                Destroy(deck.gameObject);
        }
        GameBehavior.Cards.Clear();
        Moves = new Stack<Move>();
        solution = new List<Move>();
        Foundations.Clear();
        // Foundations stack cards almost exactly on top of each other (Y spacing 0.001).
        for (int i = 0; i < Suits; i++)
        {
            Deck deck = Instantiate(GameBehavior.Instance.DeckPrefab).GetComponent<Deck>();
            deck.CardSpacerY = 0.001f;
            deck.MaxCardsSpace = 15;
            deck.Type = DeckType.Goal;
            deck.Index = i;
            Foundations.Add(deck);
        }

        PrepDeck = Instantiate(GameBehavior.Instance.DeckPrefab).GetComponent<Deck>();
        PrepDeck.CardSpacerX = 0.33f;
        PrepDeck.MaxCardsSpace = 3;
        PrepDeck.Type = DeckType.Prep;
        // The stock deck is drawn fully transparent, so only its cards show.
        DealerDeck = Instantiate(GameBehavior.Instance.DeckPrefab).GetComponent<Deck>();
        DealerDeck.GetComponent<SpriteRenderer>().color = Color.clear;

        PlayCells.Clear();
        // Tableau columns fan cards downward by 0.2 per card, with up to 13 spaced.
        for (int i = 0; i < Stacks; i++)
        {
            Deck deck = Instantiate(GameBehavior.Instance.DeckPrefab).GetComponent<Deck>();
            deck.enabled = true;
            deck.CardSpacerY = -0.2f;
            deck.MaxCardsSpace = 13;
            deck.Index = i;
            deck.Type = DeckType.Play;
            PlayCells.Add(deck);

            
        }
        
        Dealer.CreateCards(Suits);

        // mute and unMute set volume on the cards that exist now, so the sound state is applied
        // again after CreateCards.
        if (isMute) mute();
        else unMute();

        System.Random random = new System.Random(seed);
        Dealer.Shuffle(3, random);
        Dealer.FlipAllCards();

        Dealer.CardSpacerX = 0.0f;
        Dealer.MaxCardsSpace = 20;
        // In pass level, one card goes to each column from level to 6, and the first card of the
        // pass is turned face up first. Pass 0 deals columns 0 to 6 with column 0's card visible,
        // pass 1 deals columns 1 to 6 with column 1's visible, and pass 6 deals only column 6.
        // Column i ends with i + 1 cards, its top one face up, 28 cards in all.
        for (int level = 0,counter = 0; level < Stacks; level++ )
        {
            for (counter = 0; counter + level < Stacks; counter++) {
                if (counter == 0) {
                    Dealer.TopCard.Visible = true;
                }
                Dealer.Draw(PlayCells[counter + level],1);
            }
        }


        // The base card (sprite 54, Number -1) goes first into the stock; OnClick treats a top
        // card numbered -1 as the signal to recycle the waste.
        Card baseCard = Instantiate(GameBehavior.Instance.CardPrefab).GetComponent<Card>();
        baseCard.GetComponent<SpriteRenderer>().sprite = GameBehavior.Instance.CardSprites[54];
        baseCard.Number = -1;
        baseCard.Deck = DealerDeck;
        baseCard.MoveToFirst();
        // Setting Deck must take the card out of Dealer.Cards, since the loop runs until Dealer is
        // empty.
        while (Dealer.Cards.Count > 0)
        {
            Dealer.BottomCard.Deck = DealerDeck;
        }
        CalculateDragableCards();


        boardLayout();
        sideCtrl.changeTheme();
        loadingPanel.SetActive(false);
        // During playback one stored move is applied every half second; a null move calls
        // solutionPause, which clears playSolution and ends the loop.
        if (playSolution)
        {
            solutionUI.SetActive(true);
            solutionUI.GetComponent<SolutionUIOrientationChange>().changeSolutionUI();
        }
        while (playSolution)
        {
            yield return new WaitForSeconds(0.5f);
            // Records the waste size before each replayed move, as OnClick does before a stock
            // click.
            markCard.Push(PrepDeck.Cards.Count);
            Move move = myJsonHelper.nextMove(playSolutionCounter);
            playSolutionCounter++;
            if (move != null)
            {
                DoMove(move);
            }
            else {
                solutionPause() ;
            }

        }

    }

    /// <summary>
    /// Layout supplies positions for the current orientation: at least 4 foundation entries and 7
    /// tableau entries, with waste index 0 for the waste pile and index 1 for the stock. Each deck
    /// is also parented to this object and scaled by layout_ratio.
    /// </summary>
    public void boardLayout()
    {
        Layout layout = new Layout();
        layout.calculate(gameOrientation);
        // Layout is applied only after NewGame has created the decks. Landscape turns every
        // deck by -90 degrees.
        if (Foundations != null && PrepDeck != null && DealerDeck != null && PlayCells != null)
        {
            switch (gameOrientation)
            {
                case Orientation.Portrait:
                    Dealer.transform.localEulerAngles = new Vector3(0, 0, 0);
                    thiscamera.orthographicSize = layout.camera_size;
                    for (int i = 0; i < Foundations.Count; i++)
                    {
                        Foundations[i].transform.position = new Vector3(layout.foundation_position_x[i],
                                                 layout.foundation_position_y[i], 0);
                        Foundations[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                        Foundations[i].transform.parent = this.transform;
                        Foundations[i].transform.localScale = new Vector3(layout.layout_ratio,
                                                 layout.layout_ratio, 1f);
                    }

                    PrepDeck.transform.position = new Vector3(layout.waste_position_x[0],
                                                 layout.waste_position_y[0], 0);
                    PrepDeck.transform.localEulerAngles = new Vector3(0, 0, 0);
                    PrepDeck.transform.parent = this.transform;
                    PrepDeck.transform.localScale = new Vector3(layout.layout_ratio,
                                             layout.layout_ratio, 1f);

                    DealerDeck.transform.position = new Vector3(layout.waste_position_x[1],
                                                 layout.waste_position_y[1], 0);
                    DealerDeck.transform.localEulerAngles = new Vector3(0, 0, 0);
                    DealerDeck.transform.parent = this.transform;
                    DealerDeck.transform.localScale = new Vector3(layout.layout_ratio,
                                             layout.layout_ratio, 1f);

                    for (int i = 0; i < PlayCells.Count; i++)
                    {
                        PlayCells[i].transform.position = new Vector3(layout.tableau_position_x[i],
                                                 layout.tableau_position_y[i], 0);
                        PlayCells[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                        PlayCells[i].transform.parent = this.transform;
                        PlayCells[i].transform.localScale = new Vector3(layout.layout_ratio,
                                                 layout.layout_ratio, 1f);
                    }

                    gamemenuLand.SetActive(true);
                    break;
                case Orientation.Landscape:
                    Dealer.transform.localEulerAngles = new Vector3(0, 0, -90);
                    thiscamera.orthographicSize = layout.camera_size;
                    for (int i = 0; i < Foundations.Count; i++)
                    {
                        Foundations[i].transform.position = new Vector3(layout.foundation_position_x[i],
                                                 layout.foundation_position_y[i], 0);
                        Foundations[i].transform.localEulerAngles = new Vector3(0, 0, -90);
                        Foundations[i].transform.parent = this.transform;
                        Foundations[i].transform.localScale = new Vector3(layout.layout_ratio,
                                                 layout.layout_ratio, 1f);
                    }

                    PrepDeck.transform.position = new Vector3(layout.waste_position_x[0],
                                                 layout.waste_position_y[0], 0);
                    PrepDeck.transform.localEulerAngles = new Vector3(0, 0, -90);
                    PrepDeck.transform.parent = this.transform;
                    PrepDeck.transform.localScale = new Vector3(layout.layout_ratio,
                                             layout.layout_ratio, 1f);

                    DealerDeck.transform.position = new Vector3(layout.waste_position_x[1],
                                                 layout.waste_position_y[1], 0);
                    DealerDeck.transform.localEulerAngles = new Vector3(0, 0, -90);
                    DealerDeck.transform.parent = this.transform;
                    DealerDeck.transform.localScale = new Vector3(layout.layout_ratio,
                                             layout.layout_ratio, 1f);

                    for (int i = 0; i < PlayCells.Count; i++)
                    {
                        PlayCells[i].transform.position = new Vector3(layout.tableau_position_x[i],
                                                 layout.tableau_position_y[i], 0);
                        PlayCells[i].transform.localEulerAngles = new Vector3(0, 0, -90f);
                        PlayCells[i].transform.parent = this.transform;
                        PlayCells[i].transform.localScale = new Vector3(layout.layout_ratio,
                                                 layout.layout_ratio, 1f);
                    }
                    gamemenuLand.SetActive(true);
                    break;

            }

        }
        // Playback controls are rearranged for the new orientation while a solution is showing.
        if(playSolution && solutionUI.activeSelf){
            solutionUI.GetComponent<SolutionUIOrientationChange>().changeSolutionUI();
        }
    }



    /// <summary>
    /// The clock shows minutes and zero-padded seconds since passedTime: at t = 125.7 it shows
    /// 2:05.
    /// </summary>
    void Update()
    {

        float t = Time.time - passedTime;
        int minutes = Mathf.FloorToInt(t / 60.0f);
        int seconds = Mathf.FloorToInt(t) % 60;
        if (seconds < 10)
        {
            timeMsg = "\uF044   " + minutes.ToString() + ":0" + seconds.ToString();
        }
        else
        {
            timeMsg = "\uF044   " + minutes.ToString() + ":" + seconds.ToString();
        }

        // Fires when the clock's seconds reach the target, which then moves 30 seconds on.
        // Starting from target 0 the first frame of a deal lowers 101 to 100, 0:30 gives 99 and
        // 1:00 gives 98, never going below 1.
        if (nextMultiplierChangeTime == seconds && multiplier > 1) {
            nextMultiplierChangeTime = (nextMultiplierChangeTime + 30) % 60;

            multiplier--;

        }

        displayingTimeLand.text = timeMsg;
        soundSet();
        sound1.text = soundStr;
        sound2.text = soundStr;
        sound3.text = soundStr;
        sound4.text = soundStr;

        if (playSolution) {
            gamemenuLand.SetActive(false);
        }


    }



    /// <summary>
    /// Only LandscapeLeft and Portrait count; face-up, face-down, upside-down and other
    /// orientations return early and keep the current layout. Relayout also waits while a card is
    /// held.
    /// </summary>
    private void FixedUpdate()
    {
        if (!menuMode)
        { 
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
            {
                gameOrientation = Orientation.Landscape;
            }
            else if (Input.deviceOrientation == DeviceOrientation.Portrait)
            {
                gameOrientation = Orientation.Portrait;
            }
            else {
                return;
            }

            if (lastOrientation != gameOrientation && cardOnHand == false)
            {
                _orientationChanged = true;
                boardLayout();
                sideCtrl.changeSideMenu();
                lastOrientation = gameOrientation;
            }
        }
    }

    public void PauseGame()
    {
        gamemenuLand.SetActive(false);
        isPaused = true;
        Pause();
    }
    /// <summary>
    /// Both known orientations restore play the same way; any other gameOrientation value leaves
    /// the drag flags cleared.
    /// </summary>
    public void UnpauseGame()
    {
        isPaused = false;



        if (gameOrientation == Orientation.Portrait)
        {
            UnPause();
        }
        else if (gameOrientation == Orientation.Landscape)
        {
            UnPause();
        }
    }

    /// <summary>
    /// Needs a dealt board, since it reads PrepDeck and DealerDeck. Flags are cleared directly
    /// without calling OnCardDragableUpdate.
    /// </summary>
    public void Pause()
    {
        foreach(Card card in PrepDeck.Cards)
        {
            card.IsDragable = false;
        }
        foreach(Deck deck in Foundations)
        {
            foreach(Card card in deck.Cards)
            {
                card.IsDragable = false;
            }
        }
        
        foreach(Deck deck in PlayCells)
        {
            foreach(Card card in deck.Cards)
            {
                card.IsDragable = false;
            }
        }
        
        foreach(Card card in DealerDeck.Cards)
        {
            card.IsDragable = false;
        }
        GameBehavior.Pause();
    }
    /// <summary>
    /// Drag flags are rebuilt from the board before GameBehavior resumes.
    /// </summary>
    public void UnPause()
    {
        CalculateDragableCards();
        GameBehavior.Unpause();
    }

    /// <summary>
    /// Checks whether cards can be automatically moved to the goal pile and moves them.
    /// If the parameter is 'true' limits automated moves to safe moves only.
    /// </summary>
    public void Autocomplete(bool onlySafe = true)
    {
        // A call while a chain is already running is ignored.
        if (!isAutocompleteRunning)
            StartCoroutine(CheckForFoundationMoves(onlySafe));
    }
    /// <summary>
    /// The moves are uploaded before the score panel appears. Score truncates elapsed time to whole
    /// seconds, so 185.9 s gives 185; UI_manager.checkScore decides whether the new-best panel with
    /// name entry opens.
    /// </summary>
    public void Win()
    {
        HasWon = true;
        GetComponent<AudioSource>().Play();
        gamestarted = false;
        board.SetActive(false);
        uploadGame();
        if (glassdoor.activeSelf) glassdoor.SetActive(false);
        Score = (int)(Time.time - passedTime);
        if (canvas.GetComponent<UI_manager>().checkScore(Score))
        {
            winPanelNewBest.SetActive(true);
            winPanelNewBestText.text = canvas.GetComponent<UI_manager>().getTime(Score);
        }
        else { 
            
            winPanel.SetActive(true);
            winScoreText.text = "YOUR SCORE: " + canvas.GetComponent<UI_manager>().getTime(Score);


        }

    }

    #region Private Methods


    /// <summary>
    /// Counts the decks with no cards; an empty list gives 0.
    /// </summary>
    private int CountEmpty(List<Deck> decks)
    {
        int c = 0;
        foreach (Deck d in decks)
            if (d.Cards.Count == 0) c++;
        return c;
    }
    /// <summary>
    /// Returns true only when a legal move was made. Columns accept a King when empty, or a card of
    /// the other colour numbered one lower than their top card, for example a 6 on a 7. Foundations
    /// accept an Ace when empty, or the next higher card of the same suit, and only when the
    /// dragged card is its deck's top card. A face-down card exposed in the source deck is turned
    /// up as a separate Move. Dropping on the card's own deck, the waste or the stock returns
    /// false.
    /// </summary>
    public bool CardDrag(Card card, Deck targetDeck)
    {
        if (card.Deck != targetDeck)
        {
            bool fromGoal = card.Deck.TopCard == card;
            Deck srcDeck = card.Deck;
            foreach (Deck deck in PlayCells)
            {
                if (deck == targetDeck)
                {
                    if (targetDeck.Cards.Count == 0)
                    {
                        if (card.Rank == CardRank.King)
                        {
                            if (DoStackMove(card, targetDeck))
                            {
                                if(srcDeck.Cards.Count>0 && !srcDeck.TopCard.Visible)
                                    DoMove(Move.Flip(srcDeck.TopCard));
                                return true;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else if (targetDeck.TopCard.Color != card.Color && card.Number + 1 == targetDeck.TopCard.Number)
                    {
                        if (DoStackMove(card, targetDeck) && srcDeck.Cards.Count > 0 && !srcDeck.TopCard.Visible)
                            DoMove(Move.Flip(srcDeck.TopCard));
                        return true;
                    }
                }
            }
            foreach (Deck deck in Foundations)
            {
                if (deck == targetDeck && fromGoal)
                {
                    if (targetDeck.Cards.Count == 0)
                    {
                        if (card.Rank == CardRank.Ace)
                        {
                            DoMove(Move.Single(card, deck, -1));
                            if (srcDeck.Cards.Count > 0 && !srcDeck.TopCard.Visible)
                                DoMove(Move.Flip(srcDeck.TopCard));
                            return true;
                        }
                    }
                    else if (targetDeck.TopCard.Suit == card.Suit && card.Number - 1 == targetDeck.TopCard.Number)
                    {
                        DoMove(Move.Single(card, deck, -1));
                        if (srcDeck.Cards.Count > 0 && !srcDeck.TopCard.Visible)
                            DoMove(Move.Flip(srcDeck.TopCard));
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Collects the card and every card above it in its deck, in order, into one Stack move before
    /// executing it, so undo restores the whole run in one step; it returns true in all cases.
    /// </summary>
    public bool DoStackMove(Card card, Deck targetDeck) {

            Move move = Move.Stack(card.Deck, targetDeck);
            for (int i = card.Deck.Cards.IndexOf(card); i < card.Deck.Cards.Count; i++) {
                move.Cards.Add(card.Deck.Cards[i]);
            }
            DoMove(move);
        
        return true;
    }

    /// <summary>
    /// After a win the drag flags and win check are left alone, so Win runs once per deal; during
    /// playback the win check is skipped.
    /// </summary>
    public void DoMove(Move move)
    {
        move.Execute();
        Moves.Push(move); // For undo logic
        if (!HasWon)
        {
            CalculateDragableCards();
            if(!playSolution)CheckWin();
        }
    }

    /// <summary>
    /// Flips the hidden top cards of the play decks
    /// </summary>
    private void checkTopCards()
    {
        foreach (Deck deck in PlayCells)
        {
            if (deck.Cards.Count > 0 && !deck.TopCard.Visible)
            {
                DoMove(Move.Flip(deck.TopCard));
            }
        }
    }
    /// <summary>
    /// Handles leftclicks on the given card
    /// </summary>
    /// <param name="card"></param>
    public void OnClick(Card card)
    {
        if (card.Deck == DealerDeck && !isPaused)
        {
            markCard.Push(PrepDeck.Cards.Count);
            // Each drawn card is turned, moved to the waste, and turned again if it is still face
            // down.
            if (DealerDeck.Cards.Count >= 4)
            {
                Move move = Move.Multi();
                for (int i = 0; i < drawNum; i++) {
                    move.AddSubmove(Move.Flip(DealerDeck.TopCard));
                    move.AddSubmove(Move.Single(DealerDeck.TopCard, PrepDeck, -1));
                    if (!PrepDeck.TopCard.Visible) move.AddSubmove(Move.Flip(PrepDeck.TopCard));
                }
                DoMove(move);
                PrepDeck.UpdateCards();

            }
            else if (DealerDeck.Cards.Count > 0 && !isPaused)
            {
                // Only the base card is left, so the waste is turned and moved back card by card
                // onto the stock, which reverses its order.
                if(DealerDeck.TopCard.Number == -1)
                {
                    Move move = Move.Multi();
                    while (PrepDeck.Cards.Count>0)
                    {
                        move.AddSubmove(Move.Flip(PrepDeck.TopCard));
                        move.AddSubmove(Move.Single(PrepDeck.TopCard, DealerDeck, -1));
                    }
                    DoMove(move);
                }
                else
                {
                    Move move = Move.Multi();
                    // Fewer than three real cards remain: with draw three, all of them except the
                    // base card go to the waste (for example base plus two cards moves both); with
                    // draw one, a single card goes.
                    if (drawNum == 3)
                    {
                        while (DealerDeck.Cards.Count > 1)
                        {
                        move.AddSubmove(Move.Single(DealerDeck.TopCard, PrepDeck, -1));
                            if (!PrepDeck.TopCard.Visible) move.AddSubmove(Move.Flip(PrepDeck.TopCard));
                        }
                    }
                    else if(drawNum == 1)
                    {
                        move.AddSubmove(Move.Single(DealerDeck.TopCard, PrepDeck, -1));
                        if (!PrepDeck.TopCard.Visible) move.AddSubmove(Move.Flip(PrepDeck.TopCard));
                    }
                    DoMove(move);
                    PrepDeck.UpdateCards();
                }
            }
        }
        else
        {
            // A click elsewhere only turns up a face-down top card.
            if (!isPaused && card == card.Deck.TopCard)
            {
                if (!card.Visible)
                    DoMove(Move.Flip(card));
            }
        }
    }

    /// <summary>
    /// Works only on cards already marked dragable. A top card goes first to a foundation: an Ace
    /// to the first empty one, any other card onto a foundation of its suit one lower. If none
    /// accepts it, the card and all cards above it go to the first other column whose top is one
    /// higher and of the other colour, or for a King to the first empty column. Only one move is
    /// made, and newly exposed cards are turned up.
    /// </summary>
    public void OnDoubleClick(Card card)
    {
        if (card.IsDragable)
        {
            if (card.Deck.TopCard == card)
            {
                if (card.Rank == CardRank.Ace)
                {
                    foreach (Deck deck in Foundations)
                    {
                        if (!deck.HasCards)
                        {
                            DoMove(Move.Single(card, deck, -1));

                            checkTopCards();
                            return;
                        }
                    }
                }
                else
                {
                    foreach (Deck deck in Foundations)
                    {
                        if (deck.HasCards && deck.TopCard.Suit == card.Suit &&
                            deck.TopCard.Number == card.Number - 1)
                        {
                            DoMove(Move.Single(card, deck, -1));

                            checkTopCards();
                            return;
                        }
                    }
                }
            }
            foreach (Deck deck in PlayCells)
            {
                if (deck != card.Deck && deck.HasCards && deck.TopCard.Number == card.Number + 1 &&
                    deck.TopCard.Color != card.Color)
                {
                    if (DoStackMove(card, deck))
                        checkTopCards();
                    return;
                }
                else if(deck.TopCard == null && card.Rank == CardRank.King)
                {
                    if (DoStackMove(card, deck))
                        checkTopCards();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// A win needs at least 13 cards on each of the four foundations.
    /// </summary>
    private bool CheckWin()
    {
        foreach (Deck deck in Foundations)
        {
            if (deck.Cards.Count < 13) return false;
        }
        Win();
        return true;
    }

    /// <summary>
    /// Calculates the cards that can be drag by pointing device
    /// </summary>
    protected void CalculateDragableCards()
    {
        
        // Each column is scanned from its top card down. A card stays dragable while every card
        // above it forms a valid run; the first break, a face-down card below or a wrong sequence,
        // makes every lower card undraggable. Column hidden, red 9, black 8, red 7 gives red 7,
        // black 8 and red 9 dragable, the hidden card not.
        foreach (Deck deck in PlayCells)
        {
            bool dragable = true;

            for (int c = deck.Cards.Count - 1; c >= 0; c--)
            {
                deck.Cards[c].IsDragable = dragable;
                if (OnCardDragableUpdate != null) OnCardDragableUpdate(deck.Cards[c], dragable);
                if (dragable)
                {
                    if (c != 0)
                    {
                        if (!deck.Cards[c-1].Visible || IsWrongPlacement(deck.Cards[c], deck.Cards[c - 1]))
                        {
                            dragable = false;
                        }
                    }

                }
            }
        }

        // Only the top card of each foundation and of the waste is set dragable here; their other
        // cards keep whatever flag they already had.
        foreach (Deck deck in Foundations)
        {
            if(deck.TopCard != null){
                deck.TopCard.IsDragable = true;
                if (OnCardDragableUpdate != null) OnCardDragableUpdate(deck.TopCard,true);
            }
        }

        if (PrepDeck != null && PrepDeck.TopCard != null)
        {
            PrepDeck.TopCard.IsDragable = true;
            if (OnCardDragableUpdate != null) OnCardDragableUpdate(PrepDeck.TopCard, true);
        }
    }

    /// <summary>
    /// Checks whether cards are in a valid position
    /// </summary>
    /// <param name="card1">Card on top</param>
    /// <param name="card2">Card on the bottom</param>
    /// <returns>True if card placement is wrong</returns>
    public bool IsWrongPlacement(Card card1, Card card2)
    {
        // A red 6 lying on a black 7 is valid and returns false; two cards of the same colour, or
        // any gap in numbers, return true.
        if (card1.Color != card2.Color && card1.Number + 1 == card2.Number)
            return false;
        else
            return true;
    }

    #endregion

    #region Undo
    /// <summary>
    /// Waste size before each stock click and each replayed move; Undo pops one entry whenever it
    /// reverts a Multi move.
    /// </summary>
    public Stack<int> markCard = new Stack<int>();
    /// <summary>
    /// Moves and flips cards back to last move
    /// </summary>
    public void Undo()
    {
        if (Moves.Count > 0)
        {
            Move move = Moves.Pop();
            if (move.Type == MoveType.Multi)
            {
                markCard.Pop();
            }
            move.Undo();
            // A flip pushed right after a move turns up the card that move exposed, so undoing the
            // flip also undoes the move before it.
            if (Moves.Count > 0 && move.Type == MoveType.Flip)
            {
                Move move2 = Moves.Pop();
                move2.Undo();
            }
            CalculateDragableCards();
        }
    }

    #endregion

    #region Autocompletion

    /// <summary>
    /// Checks if cards may be automatically moved to foundation deck and does so if possible
    /// Coroutine - If cards were moved check is retried after deck cards are ready to enable chain moving from deck to goal
    /// </summary>
    /// <param name="onlySafe">If True watches out for dangerous cards</param>
    /// <returns></returns>

    private IEnumerator CheckForFoundationMoves(bool onlySafe)
    {
        isAutocompleteRunning = true;
        bool recurse = false;
        // Each pass moves at most one top card per column, waiting 0.1 s after each move. Another
        // pass starts on a fresh coroutine while something moved and the game is not won, and the
        // running flag is cleared only by a pass that moved nothing or ended in a win.
        foreach (Deck deck in PlayCells)
        {
            if (CheckDeck(deck, onlySafe))
            {
                // Delay after each move
                yield return new WaitForSeconds(0.1f);
                recurse = true;
            }
        }
        // if a card has been moved, recurse after animations are complete to enable chain moves from deck to goal
        if (recurse && !HasWon)
        {
            StartCoroutine(CheckForFoundationMoves(onlySafe));
        }
        else
            isAutocompleteRunning = false;
    }

    /// <summary>
    /// A face-down top card is turned up as its own Move even when it cannot then go to a
    /// foundation.
    /// </summary>
    private bool CheckDeck(Deck deck, bool onlySafe)
    {
        if (deck.HasCards)
        {
            Card card = deck.TopCard;
            if (!card.Visible)
            {
                DoMove(Move.Flip(card));
            }
            Deck goalDeck = GetGoalDeckForCard(card);
            if (goalDeck != null && (!onlySafe || IsCardSafeToMove(card)))
            {
                DoMove(Move.Single(deck.TopCard, goalDeck, -1));
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks for the rank one lower in the opposite colour: for a red 5, any column for which Has
    /// reports a black 4 means the 5 stays.
    /// </summary>
    private bool IsCardSafeToMove(Card cardToMove)
    {
        CardRank potential = cardToMove.Rank - 1;
        CardColor oppColor = cardToMove.Color == CardColor.Black ? CardColor.Red : CardColor.Black;
        // check playing decks for possible cards to move topcard to. 
        foreach (Deck deck in PlayCells)
        {
            // if potential exists, don't move
            if (deck.Has(potential, oppColor))
            {
                return false;
            }
        }
        // this card is safe to move
        return true;
    }

    /// <summary>
    /// Returns the first foundation in list order that accepts the card: an empty one for an Ace,
    /// or one whose top card has the same suit and is one lower; otherwise null.
    /// </summary>
    public Deck GetGoalDeckForCard(Card card)
    {
        foreach (Deck goal in Foundations)
        {
            if (!goal.HasCards && card.Rank == CardRank.Ace)
            {
                return goal;
            }
            if (goal.HasCards && goal.TopCard.Suit == card.Suit && goal.TopCard.Number == card.Number - 1)
            {
                return goal;
            }
        }
        return null;
    }

    #endregion

    public void uploadGame(){
        // Enumerating a Stack yields the newest move first, so the copy is reversed into the order
        // the moves were played before it is sent with the seed, device identifier and draw
        // option.
        List<Move> submitMoves = new List<Move>(Moves);
        submitMoves.Reverse();
        myJsonHelper.send_request("http://api.carddeals.example/api/winningdeals/add_or_update_deal_json", submitMoves,handSeed,SystemInfo.deviceUniqueIdentifier,drawNum);

    }

    /// <summary>
    /// Returns from the pause menu to the start menu; the board is kept, so Continue can resume it.
    /// </summary>
    public void Quit()
    {
        pausemenu.SetActive(false);
        setStartmenu();
        startmenu.SetActive(true);
    }



    /// <summary>
    /// Saves 0 under "volume" and silences this object and every existing card; NewGame reapplies
    /// the state to cards it creates.
    /// </summary>
    public void mute()
    {
        isMute = true;
        PlayerPrefs.SetInt("volume", 0);
        GetComponent<AudioSource>().volume = 0f;
        foreach (Card card in FindObjectsOfType<Card>())
        {
            card.GetComponent<AudioSource>().volume = 0f;
            
        }
    }

    /// <summary>
    /// Saves 1 under "volume" and sets full volume on this object and every existing card.
    /// </summary>
    public void unMute()
    {
        isMute = false;
        PlayerPrefs.SetInt("volume", 1);
        GetComponent<AudioSource>().volume = 1.0f;
        foreach (Card card in FindObjectsOfType<Card>())
        {
            card.GetComponent<AudioSource>().volume = 1.0f;
        }


    }
}
}
