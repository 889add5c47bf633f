/*
 * Drives the main menu, where one of the Main, Select_bike, Help and Quit panels is shown at a
 * time and CheckQuit decides whether Escape opens Quit or returns to Main. selectbike picks which
 * Bike entry is visible, and every frame Update re-syncs the arrow buttons and lock overlays from
 * it and from the PlayerPrefs keys "Lock1" and "Lock2". startgame stores the choice as
 * "SelectedTruck" and loads "asfandmain". The "sound" and "Control" keys set the volume and which
 * control object is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu1 : MonoBehaviour {

	public GameObject Main;
	public GameObject Select_bike;
	public GameObject Help;
	public GameObject Quit;
    public GameObject BtnRight, BtnLeft;
    public GameObject Steering, button;
    public GameObject Loading;
    public GameObject mcam;
    public bool CheckQuit;
    /// <summary>
    /// Start and the bike methods index Bike up to 2 and Locked up to 1, so these arrays need at
    /// least three and two entries.
    /// </summary>
    public GameObject[] Bike;
    public GameObject[] Locked;
    public int selectbike;
    public Text bestcoin;
    public ShowAds ads;
	// Use this for initialization
	void Start () {
        ads.ShowBanner();
        Time.timeScale = 1;
        // Only 0 and 1 change the volume; any other stored value leaves it unchanged.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            AudioListener.volume = 0;
        }
        else if (PlayerPrefs.GetInt("sound") == 1) {
            AudioListener.volume = 1;
        }
        // A missing key reads as 0, so steering is the default.
        if(PlayerPrefs.GetInt("Control") == 0)
        {
            Steering.SetActive(true);
            button.SetActive(false);
        }
        else
        {
            Steering.SetActive(false);
            button.SetActive(true);
        }
		Loading.SetActive(false);
        BtnLeft.SetActive(false);
        BtnRight.SetActive(true);
		Main.SetActive(true);
		Select_bike.SetActive (false);
		Help.SetActive (false);
		Quit.SetActive (false);
        selectbike = 0;
		CheckQuit = true;
		Bike [0].SetActive(true);
		Bike [1].SetActive(false);
        Bike[2].SetActive(false);
        Locked[0].SetActive(false);
        Locked[1].SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        // Read every frame, so a value written to "sound" elsewhere takes effect on the next
        // frame.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            AudioListener.volume = 0;
        }
        else if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.volume = 1;
        }
        Unlocking();
        bestcoin.text = "" + PlayerPrefs.GetInt("BestCoin");
        // Hiding the arrow at each end is what keeps selectbike between 0 and 2, since Bikeright
        // and Bikeleft do not bound it themselves.
        if (selectbike == 0)
        {
            BtnLeft.SetActive(false);
            BtnRight.SetActive(true);
        }
        else if (selectbike == 2)
        {
            BtnLeft.SetActive(true);
            BtnRight.SetActive(false);
        }
        else
        {
            BtnLeft.SetActive(true);
            BtnRight.SetActive(true);
        }
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// CheckQuit is true only while Main is showing, so Escape from Main opens Quit and
			// calls ads.ShowInterstitial, while Escape from any other panel returns to Main.
			if(CheckQuit)
			{
				Main.SetActive(false);
				Select_bike.SetActive (false);
				Help.SetActive (false);
				Quit.SetActive (true);
				CheckQuit = false;
                ads.ShowInterstitial();
			}
			else
			{
				Main.SetActive(true);
				Select_bike.SetActive(false);
				Help.SetActive (false);
				Quit.SetActive (false);
				CheckQuit = true;
			}
		}
	}

    public void OnClickPlay()
    {
        Application.LoadLevel("World1");
    }
    public void OnClickSet_bike()
	{

		Main.SetActive (false);
		Select_bike.SetActive (true);
		Help.SetActive (false);
		Quit.SetActive (false);
		CheckQuit = false;
	}
	public void OnClicksetting()
	{

		Main.SetActive (false);
		Select_bike.SetActive (false);
		Help.SetActive (true);
		Quit.SetActive (false);
		CheckQuit = false;
	}
	public void OnClickNo()
	{
		Main.SetActive (true);
		Select_bike.SetActive (false);
		Help.SetActive (false);
		Quit.SetActive (false);
		CheckQuit = true;
	}
	public void OnClickBack()
	{
		Main.SetActive (true);
		Select_bike.SetActive (false);
		Help.SetActive (false);
		Quit.SetActive (false);
		CheckQuit = true;
	}
	public void OnClickYes()
	{
		Application.Quit();
	}
	public void Bikeright()
	{
		// An index past 2 matches no branch, so the displayed bike stays unchanged.
		selectbike++;

		if(selectbike == 1) {
			Bike [0].SetActive(false);
			Bike [1].SetActive(true);
            Bike[2].SetActive(false);
		} else if(selectbike == 2) {
			Bike [0].SetActive(false);
			Bike [1].SetActive(false);
			Bike [2].SetActive(true);
		}
    }

	public void Bikeleft()
	{
		selectbike--;
		if(selectbike == 0) {
			Bike [0].SetActive(true);
			Bike [1].SetActive(false);
			Bike [2].SetActive(false);
		} else if(selectbike == 1) {
			Bike [0].SetActive(false);
			Bike [1].SetActive(true);
			Bike [2].SetActive(false);
		}
    }
	public void startgame()
	{ 
		// A locked bike matches no branch, so the click does nothing; e.g. selectbike 1 with
		// "Lock1" at 0 stays on the menu while Unlocking shows Locked[0].
		if(selectbike == 0) {
			PlayerPrefs.SetInt("SelectedTruck",0);
			Loading.SetActive(true);
			Application.LoadLevel("asfandmain");
		} 
		else if (selectbike==1 && PlayerPrefs.GetInt("Lock1") == 1){

			PlayerPrefs.SetInt("SelectedTruck",1);
			Loading.SetActive(true);
			Application.LoadLevel("asfandmain");
		}
		else if (selectbike==2 && PlayerPrefs.GetInt("Lock2") == 1) {
			
			PlayerPrefs.SetInt("SelectedTruck",2);
			Loading.SetActive(true);
			Application.LoadLevel("asfandmain");
		}
	}
	public void Unlocking()
	{
		// Each overlay shows only when its bike is selected and its lock key is 0 or missing.
		if (PlayerPrefs.GetInt ("Lock1") == 0 && selectbike==1) {
			Locked [0].SetActive (true);
		} else {
			Locked [0].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Lock2") == 0 && selectbike==2) {
			Locked [1].SetActive (true);
		} else {
			Locked [1].SetActive (false);
		}
	}

    public void onclicksteering()
    {
        // Persisted so that Start shows the same control object the next time the menu loads.
        PlayerPrefs.SetInt("Control",0);
        Steering.SetActive(true);
        button.SetActive(false);
    }
    public void onclickbtnc()
    {
        print("1 is set");
        PlayerPrefs.SetInt("Control", 1);
        Steering.SetActive(false);
        button.SetActive(true);
    }
}
