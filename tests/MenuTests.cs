/*
 * Checks the menus and screen layout of a launched scene: the start panels, deal options, pausing,
 * the sliding side menu, help and about, sound, themes, turning the device, the timer, the cursor
 * and ExampleGui's bar. Most tests press UI handlers by name through Run, then read panel
 * visibility and text. Layout checks compare RectTransform sizes and positions through ToString,
 * so they match only as far as that text does. Volume and other settings are read from the test's
 * prefs file at launch, so writing that file before Launch sets the starting state.
 */
using System.IO;
using System.Linq;
using FreeCell;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs 1, 2 and 17 to 26: launch, the menus, the side menu, help, about, sound, themes,
    /// turning the device, the timer, the cursor and ExampleGui's bar.
    /// </summary>
    public class MenuTests : SceneTest
    {
        [Fact]
        public void LaunchShowsTheStartMenuMutedInThemeOneWithEverythingLaidOut()
        {
            Launch();
            Assert.True(game.startPanelNoContinue.activeSelf);
            Assert.False(game.startPanel.activeSelf);
            // With no saved volume the game launches muted, its AudioSource at volume 0.
            Assert.True(game.isMute);
            Assert.Equal(0f, game.GetComponent<AudioSource>().volume);
            Assert.Equal("SOUND: \uF111 ON \uF058 OFF", game.sound1.text);
            Assert.Equal(1, scene.side.theme_index);
            // Theme 1 puts the first card back in CardSprites[52], the slot after the 52 faces.
            Assert.Same(scene.rotation.cardbacks[0], scene.game.CardSprites[52]);
            // 864 is 0.8 of the 1080 width; 918 is 0.85 of 1080 and 1852.8 is 0.965 of 1920.
            Assert.Equal(new Vector2(864, 1920).ToString(), scene.side.sidemenu.GetComponent<RectTransform>().sizeDelta.ToString());
            Assert.Equal(new Vector2(918, 1852.8f).ToString(), scene.position.menu.GetComponent<RectTransform>().anchoredPosition.ToString());
            Assert.False(game.isTablet);

            // A saved volume of 1 launches with sound; a tablet has its own layout.
            File.WriteAllText(prefs, "volume=1\ntheme=4\n");
            // A 1536 by 2048 screen is taken as a tablet; theme_index still reads 1 after this
            // launch.
            Launch(1, 1536, 2048);
            Assert.False(game.isMute);
            Assert.Equal(1, scene.side.theme_index);
            Assert.True(game.isTablet);
        }

        [Fact]
        public void NewGameMenuAndDrawOption()
        {
            Launch();
            Run("newgameClicked");
            Assert.True(game.submenu.activeSelf);
            Assert.False(game.startPanelNoContinue.activeSelf);
            Assert.Equal("\uF111 1 CARD", game.drawOne.text);
            Assert.Equal("\uF058 3 CARDS", game.drawThree.text);
            // drawChangeOne sets the static drawNum, which Launch resets to 3, and the two option
            // texts swap their glyphs.
            Run("drawChangeOne");
            Assert.Equal(1, Klondike.drawNum);
            Assert.Equal("\uF058 1 CARD", game.drawOne.text);
            Assert.Equal("\uF111 3 CARDS", game.drawThree.text);
            Run("drawChangeThree");
            Assert.Equal(3, Klondike.drawNum);
            Assert.Equal("\uF111 1 CARD", game.drawOne.text);
        }

        [Fact]
        public void HomeContinuePauseAndQuit()
        {
            Launch();
            Run("randomClicked", "tap stock");
            string board = scene.Piles();
            // homeClicked pauses and shows the start panel with Continue; continueClicked brings
            // back the same board, drawn waste included.
            Run("homeClicked");
            Assert.True(GameBehavior.IsPaused);
            Assert.True(game.startPanel.activeSelf);
            Assert.False(game.board.activeSelf);
            Run("continueClicked");
            Assert.False(GameBehavior.IsPaused);
            Assert.True(game.board.activeSelf);
            Assert.False(game.startPanel.activeSelf);
            Assert.Equal(board, scene.Piles());

            // The timer's pause button also pauses, and while paused even the waste's top card
            // cannot be dragged; Quit goes from the pause menu to the start panel.
            Run("timepauseClicked");
            Assert.True(game.pausemenu.activeSelf);
            Assert.True(GameBehavior.IsPaused);
            Assert.False(scene.CardAt("waste").IsDragable);
            Run("Quit");
            Assert.False(game.pausemenu.activeSelf);
            Assert.True(game.startPanel.activeSelf);
        }

        [Fact]
        public void SideMenuSlidesOverFramesReplaysAndDealsANewHand()
        {
            Launch();
            Run("randomClicked");
            string dealt = scene.Piles();
            int seed = game.handSeed;
            // slideIn is called directly so one engine frame can be stepped: the camera is then
            // partway, between 0.1 and 5, on its way to 5.12.
            scene.side.slideIn();
            Engine.Frame();
            Assert.InRange(scene.camera.transform.position.x, 0.1f, 5f);
            // wait 0 lets the slide finish: the menu's anchored x ends at 0.6 of the 1080 width,
            // 648, with the game paused in menu mode.
            Run("wait 0");
            Assert.Equal(5.12f, scene.camera.transform.position.x, 2);
            Assert.Equal(0.6f * 1080, scene.side.GetComponent<RectTransform>().anchoredPosition.x, 1);
            Assert.True(GameBehavior.IsPaused);
            Assert.True(game.menuMode);
            // slideOut puts the camera back at 0 and unpauses.
            Run("slideOut");
            Assert.Equal(0f, scene.camera.transform.position.x);
            Assert.False(GameBehavior.IsPaused);

            // replayHand deals the same seed again, so the double tap is undone and the camera
            // returns to 0.
            Run("doubletap play0", "slideIn", "replayHand");
            Assert.Equal(dealt, scene.Piles());
            Assert.Equal(0f, scene.camera.transform.position.x);
            // sidenewClicked deals a new seed; 28 cards on the piles show a full deal.
            Run("slideIn", "sidenewClicked");
            Assert.NotEqual(seed, game.handSeed);
            Assert.Equal(28, game.PlayCells.Sum(pile => pile.Cards.Count));
            Assert.False(GameBehavior.IsPaused);
        }

        [Fact]
        public void HelpAndAbout()
        {
            Launch();
            // help_click hides the board behind the help panel and hidehelp restores it; about and
            // back do the same over the start menu.
            Run("randomClicked", "help_click");
            Assert.False(game.board.activeSelf);
            Assert.True(scene.rotation.helpPanel.activeSelf);
            Run("hidehelp");
            Assert.True(game.board.activeSelf);
            Assert.False(scene.rotation.helpPanel.activeSelf);

            Launch();
            Run("about");
            Assert.True(scene.rotation.aboutPanel.activeSelf);
            Assert.False(game.startPanelNoContinue.activeSelf);
            Run("back");
            Assert.True(game.startPanelNoContinue.activeSelf);
            Assert.False(scene.rotation.aboutPanel.activeSelf);
        }

        [Fact]
        public void SoundSetMutesAndUnmutesTheGameAndEveryCardAndIsSaved()
        {
            Launch();
            // changeSoundSet toggles the sound: unmuted, the game's and every card's AudioSource
            // are at volume 1; the side menu's handler toggles the same isMute back.
            Run("randomClicked", "changeSoundSet");
            Assert.False(game.isMute);
            Assert.All(Object.FindObjectsOfType<Card>(), card => Assert.Equal(1f, card.GetComponent<AudioSource>().volume));
            Assert.Equal(1f, game.GetComponent<AudioSource>().volume);
            Assert.Equal("SOUND: \uF058 ON \uF111 OFF", game.sound4.text);
            Run("side_menu.changeSoundSet");
            Assert.True(game.isMute);
            Assert.All(Object.FindObjectsOfType<Card>(), card => Assert.Equal(0f, card.GetComponent<AudioSource>().volume));
            // A third toggle unmutes again; after PlayerPrefs.Save a relaunch with the same prefs
            // file starts unmuted.
            Run("changeSoundSet");
            PlayerPrefs.Save();
            Launch();
            Assert.False(game.isMute);
        }

        [Fact]
        public void ThemeMarksItsThumbnailAndChangesBackgroundsAndCardBacks()
        {
            Launch();
            // changeTheme5 picks index 4: only that thumbnail gets the marked sprite, every
            // background takes bg_sprites[4], and face-down cards take cardbacks[4] while face-up
            // ones keep their faces.
            Run("randomClicked", "slideIn", "changeTheme5");
            for (int i = 0; i < 8; i++)
            {
                Sprite marked = scene.side.theme_s[i].GetComponent<Image>().overrideSprite;
                if (i == 4) Assert.Equal("Theme Thumbs/_0012_rocket-thumb-on", marked.name);
                else Assert.Null(marked);
            }
            Assert.All(scene.side.bgs, bg => Assert.Same(scene.side.bg_sprites[4], bg.GetComponent<SpriteRenderer>().sprite));
            Assert.Same(scene.side.cardbacks[4], game.DealerDeck.TopCard.GetComponent<SpriteRenderer>().sprite);
            Assert.Same(scene.side.cardbacks[4], game.PlayCells[6].BottomCard.GetComponent<SpriteRenderer>().sprite);
            Assert.NotSame(scene.side.cardbacks[4], game.PlayCells[6].TopCard.GetComponent<SpriteRenderer>().sprite);
            // Picking a theme closes the side menu: its back cover is hidden and the camera is
            // back at 0.
            Assert.False(scene.side.sidegoingback.activeSelf);
            Assert.Equal(0f, scene.camera.transform.position.x);
        }

        [Fact]
        public void TurningTheDeviceLaysOutBoardMenusAndSolutionBarButNotWhileACardIsHeld()
        {
            Launch();
            Run("randomClicked");
            Card held = game.PlayCells[0].TopCard;
            // While a card is held, turning the device leaves the piles unturned; after release
            // and a second, the turn is laid out.
            Engine.Send(held.gameObject, "OnMouseDown");
            Run("rotate landscape");
            Assert.Equal(0f, game.PlayCells[0].transform.localEulerAngles.z);
            Engine.Send(held.gameObject, "OnMouseUp");
            Run("wait 1");
            // In landscape every pile and card turns to -90 degrees, the camera size is 3.2 and
            // the side menu becomes 1080 by 1536.
            Assert.All(game.PlayCells, pile => Assert.Equal(-90f, pile.transform.localEulerAngles.z));
            Assert.Equal(-90f, game.PlayCells[0].TopCard.transform.localEulerAngles.z);
            Assert.Equal(3.2f, scene.camera.orthographicSize, 2);
            Assert.Equal(new Vector2(1080, 1536).ToString(), scene.side.sidemenu.GetComponent<RectTransform>().sizeDelta.ToString());
            Assert.Equal(-90f, scene.position.home.transform.localEulerAngles.z);
            // The home label moves its glyph to the other side in landscape and back in portrait.
            Assert.Equal("HOME   \uf137", scene.position.homeText.text);
            // changeSolutionUI is called directly to lay out the solution bar for the current
            // turn.
            scene.solution.changeSolutionUI();
            Assert.Equal(-90f, scene.solution.Background.transform.localEulerAngles.z);
            Run("rotate portrait");
            Assert.Equal(0f, game.Foundations[0].transform.localEulerAngles.z);
            Assert.Equal("\uf137   HOME", scene.position.homeText.text);

            Launch(1, 1536, 2048);
            Run("randomClicked", "rotate landscape");
            // On the tablet in landscape the menu anchors at 0.965 of 1536 across and 0.15 of 2048
            // up.
            Assert.Equal(new Vector2(0.965f * 1536, 0.15f * 2048).ToString(), scene.position.menu.GetComponent<RectTransform>().anchoredPosition.ToString());
        }

        [Fact]
        public void TimerShowsMinutesAndSecondsAndTheMultiplierFallsEveryThirtySeconds()
        {
            Launch();
            Run("randomClicked");
            int multiplier = game.multiplier;
            // The multiplier falls by one at 30 seconds; 30 + 34 more, plus the second the frames
            // after the deal take, gives 65 seconds, shown as 1:05.
            Run("wait 30");
            Assert.Equal(multiplier - 1, game.multiplier);
            Run("wait 34");
            Assert.Equal("\uF044   1:05", game.displayingTimeLand.text);
        }

        [Fact]
        public void CursorFollowsThePointer()
        {
            Launch();
            // The pointer at the 1080 by 1920 top-right corner maps to world x 3.2 and y 5.69 (3.2
            // scaled by 1920/1080), with the cursor at z 950.
            Input.mousePosition = new Vector3(1080, 1920);
            Run("wait 0");
            Vector3 cursor = Object.FindObjectsOfType<MouseCursorBehavior>()[0].transform.position;
            Assert.Equal(3.2f, cursor.x, 2);
            Assert.Equal(5.69f, cursor.y, 2);
            Assert.Equal(950f, cursor.z, 2);
        }

        [Fact]
        public void ExampleGuiBuildsTheBlackNewGameBar()
        {
            Launch();
            // CreateMenu(0) builds the black New Game bar, 0.774 by 0.09 of the screen, with its
            // text on a child object.
            ExampleGui gui = new GameObject("gui").AddComponent<ExampleGui>();
            gui.CreateMenu(0);
            Assert.Equal("New Game", gui.text.text);
            Assert.Equal(Color.black.ToString(), gui.new_game.color.ToString());
            Assert.Equal(new Vector2(0.774f * 1080, 0.09f * 1920).ToString(), gui.GetComponent<RectTransform>().sizeDelta.ToString());
            // An object holds one graphic: the text has its own, over the bar's rect.
            Assert.Equal(new Vector2(0.5f, 0.49f * 1920).ToString(), gui.text.GetComponent<RectTransform>().anchoredPosition.ToString());

            // OnGUI builds it again each frame.
            Engine.Call(gui, "OnGUI");
            Engine.Call(gui, "OnGUI");
            // Building again each frame must raise no error and keep the text.
            Assert.Empty(Engine.Errors);
            Assert.Equal("New Game", gui.text.text);
        }
    }
}
