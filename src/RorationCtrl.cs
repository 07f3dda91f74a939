/*
 * Switches start-screen panels and sets backgrounds. Start forces portrait orientation, loads the
 * saved theme and publishes this component as the static instance. The about and back methods swap
 * the about panel with whichever start panel setStartmenu picks from Klondike.Instance.gamestarted
 * at that moment.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FreeCell
{ 
public class RorationCtrl : MonoBehaviour
{
	public GameObject startmenu;
	public GameObject submenu;
	public GameObject pausemenu;
	public GameObject aboutPanel;
	public GameObject helpPanel;
	public GameObject startPanel;
	public GameObject startPanel2;
	public GameObject winPanel;
	public GameObject[] bgs;
	public Sprite[] bg_sprites;
    public Sprite[] cardbacks;
	public static RorationCtrl instance;
	private int theme;

	void Start()
	{
		Screen.orientation = ScreenOrientation.Portrait;
		// A stored value from 1 to 8 is kept; anything else, including the 0 that
		// PlayerPrefs.GetInt returns for a missing key, becomes 1.
		if (PlayerPrefs.GetInt("theme")==1) {
			theme=1;	
		}
		else if (PlayerPrefs.GetInt("theme")==2) {
			theme=2;	
		}
		else if (PlayerPrefs.GetInt("theme")==3) {
			theme=3;	
		}
		else if (PlayerPrefs.GetInt("theme")==4) {
			theme=4;	
		}
		else if (PlayerPrefs.GetInt("theme")==5) {
			theme=5;	
		}
		else if (PlayerPrefs.GetInt("theme")==6) {
			theme=6;	
		}
		else if (PlayerPrefs.GetInt("theme")==7) {
			theme=7;	
		}
		else if (PlayerPrefs.GetInt("theme")==8) {
			theme=8;	
		}
		else {
			theme=1;
		}
		instance=this;

    }

	void setStartmenu()
	{
		if (Klondike.Instance.gamestarted == true)
		{
			startmenu = startPanel;
		}
		else
		{
			startmenu = startPanel2;
		}
	}

	public void about()
	{
		aboutPanel.SetActive(true);
		setStartmenu();
		startmenu.SetActive(false);
	}

    public void back()
	{
		setStartmenu();
		startmenu.SetActive(true);
		aboutPanel.SetActive(false);
	}

	public void setupGameBG()
	{
		if (Klondike.Instance.board.activeSelf == false)
		{
			Klondike.Instance.board.SetActive (true);
		}
	} 

	/// <summary>
	/// Every background gets the first sprite regardless of theme, so bg_sprites needs at least one
	/// element and each object needs a SpriteRenderer.
	/// </summary>
	public void setupMenuBG()
	{
		foreach(GameObject go in bgs)
		{
			go.GetComponent<SpriteRenderer> ().sprite = bg_sprites [0];
		}

	}

	/// <summary>
	/// Builds a thumbnail name: selection adds 8 and appends "-on", the name comes from index mod
	/// 8, and indexes below 100 pad to four digits. For example, 3 gives "_0003_heart-thumb", and 3
	/// selected gives "_0011_heart-thumb-on".
	/// </summary>
	string getFileName(int index, bool selected)
	{
		string name = string.Empty;
		string state = string.Empty;

		if (selected==true)
		{
			index += 8;
			state = "-on";
		}

		switch (index % 8)
		{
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
		}

		if (index < 10)
			return string.Format ("_000{0}_{1}-thumb{2}",index,name,state);
		return string.Format ("_00{0}_{1}-thumb{2}",index,name,state);
	} 
}
		
}
