/*
 * Runs a level's in-game menu: it shows one of the gameplay, pause, complete and game-over panels,
 * picks one of two control layouts from the saved "Control" preference, and applies the saved
 * "sound" preference to the audio listener. Other scripts signal events by setting the static
 * flags Gameover, GameComplete and factoryR, which Update polls every frame, clears, and turns
 * into panel changes and interstitial ads. UI buttons call the public handlers, which set
 * Time.timeScale to freeze or resume play and load scenes. The steering and throttle handlers only
 * set static booleans for other code to read.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour
{
    public Text MissionCom;
    public GameObject GamePlay;
    public GameObject PausePanel;
    public GameObject CompletePanel;
    public GameObject OverPanel;
    public GameObject controlbtns;
    public GameObject steerrincont;
    public GameObject StartMI;

    public float Timer;
    public int Score;

   public bool CheckPause;
   public  bool CheckTime;

    /// <summary>
    /// Static so other scripts can raise it without a reference; Update clears it after handling so
    /// the reaction runs once.
    /// </summary>
    public static bool  Gameover;
    public static bool GameComplete;

    public static bool pressrace;
    public static bool rightpress;
    public static bool leftpress;
    public static bool steerstop;
    public static bool factoryR;

    public string currentLevel;
    public int worldIndex;
    public int levelIndex;
    public ShowAds ads;


	// Use this for initialization
	void Start ()
    {
        ads.ShowBanner();
        // Values other than 0 and 1 leave the volume as it was.
        if (PlayerPrefs.GetInt ("sound") == 1) {
			AudioListener.volume = 1f;
		} else if (PlayerPrefs.GetInt ("sound") == 0) {
			AudioListener.volume = 0f;
		}
        print (PlayerPrefs.GetInt ("Control"));
        StartMI.SetActive (false);
		// Control 0 shows steerrincont and any other value shows controlbtns; since GetInt returns
		// 0 for an unset key, steerrincont is the default. OnClickResume, next and nextm apply the
		// same rule.
		if (PlayerPrefs.GetInt("Control") == 0) {
			controlbtns.SetActive(false);
			steerrincont.SetActive(true);
		}
		else{
			controlbtns.SetActive(true);
			steerrincont.SetActive(false);
		}
		// Static fields keep their values across scene loads, so each new level resets them here.
		factoryR = false;
        pressrace = false;
        rightpress = false;
        steerstop = true;
        leftpress = false;
        GamePlay.SetActive(true);
        PausePanel.SetActive(false);
        CompletePanel.SetActive(false);
        OverPanel.SetActive(false);

        CheckPause = true;
        CheckTime = true;
        Gameover = false;
        GameComplete = false;
        currentLevel = Application.loadedLevelName;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (PlayerPrefs.GetInt ("sound") == 0) {
			AudioListener.volume = 0f;
		}

		else if (PlayerPrefs.GetInt ("sound") == 1) {
			AudioListener.volume = 1f;
		}
		MissionCom.text = "Mission "+ PlayerPrefs.GetInt("MC")+ " Complete";
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // CheckPause is false while paused or after game over, so Escape cannot pause a second
        // time.
        if(Input.GetKeyDown(KeyCode.Escape) && CheckPause)
            OnClickPause();
        if(GameComplete)
        {
            // Cleared before handling so the complete panel and its ad fire only once per signal.
            GameComplete = false;
            CompletePanel.SetActive(true);
            OnClickComplete();
        }

        if(Gameover)
        {
            Gameover = false;
            OnGameOver();
        }
		// Hides both control sets behind StartMI until nextm restores the saved layout.
		if (factoryR) {
			factoryR = false;
			StartMI.SetActive (true);
			steerrincont.SetActive(false);
			controlbtns.SetActive(false);
		ads.ShowInterstitial();
		}
    }

    public void OnClickPause()
    {
        // Time.timeScale keeps its value across scene loads, so every scene-loading handler sets
        // it back to 1 first.
        Time.timeScale = 0f;
        GamePlay.SetActive(false);
        PausePanel.SetActive(true);
        CompletePanel.SetActive(false);
        OverPanel.SetActive(false);
        CheckPause = false;
		steerrincont.SetActive (false);
		controlbtns.SetActive (false);
		ads.ShowInterstitial();
    }

    public void OnClickResume()
    {
        Time.timeScale = 1f;
		if(PlayerPrefs.GetInt("Control") == 0){
			controlbtns.SetActive(false);
			steerrincont.SetActive(true);
		}else{
			controlbtns.SetActive(true);
			steerrincont.SetActive(false);
		}
		GamePlay.SetActive(true);
        PausePanel.SetActive(false);
        CompletePanel.SetActive(false);
        OverPanel.SetActive(false);
        CheckPause = true;
    }
    public void OnClickRestart()
    {
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void OnClickHome()
    {
        Time.timeScale = 1f;
		Application.LoadLevel("truckmain");
    }

    public void OnClickLevels()
    {
        Time.timeScale = 1f;
        Application.LoadLevel("World1");
    }

    public void OnNextClick()
    {
        Time.timeScale = 1f;
        // PlayLevel is stored as text such as "1.1"; adding 0.1 gives 1.2, saved and loaded as
        // scene "Level1.2". A missing or non-numeric value makes float.Parse throw.
        float playLevel = float.Parse(PlayerPrefs.GetString("PlayLevel"), CultureInfo.InvariantCulture);
        float nextLevel = playLevel + 0.1f;
        string nextPlayLevel = nextLevel.ToString(CultureInfo.InvariantCulture);
        PlayerPrefs.SetString("PlayLevel", nextPlayLevel);
        print(PlayerPrefs.GetString("PlayLevel"));

			Application.LoadLevel("Level" + nextPlayLevel);
    }

    public void OnGameOver()
    {
        steerrincont.SetActive(false);
		controlbtns.SetActive(false);
		Gameover = false;
        GamePlay.SetActive(false);
        PausePanel.SetActive(false);
        CompletePanel.SetActive(false);
        OverPanel.SetActive(true);
        CheckPause = false;
        CheckTime = false;
        // Freezing time stops play behind OverPanel; OnClickRestart, OnClickHome and OnClickLevels
        // unfreeze it.
        Time.timeScale = 0f;
		print ("crashed");
        ads.ShowInterstitial();
    }

    public void OnClickComplete()
    {
		steerrincont.SetActive(false);
		controlbtns.SetActive(false);

        CompletePanel.SetActive(true);
        ads.ShowInterstitial();
    }

	public void next(){
		CompletePanel.SetActive(false);
		if(PlayerPrefs.GetInt("Control") == 0){
			controlbtns.SetActive(false);
			steerrincont.SetActive(true);
		}else{
			controlbtns.SetActive(true);
			steerrincont.SetActive(false);
		}
	}

	public void nextm(){
		StartMI.SetActive (false);
		if (PlayerPrefs.GetInt("Control") == 0) {
			controlbtns.SetActive(false);
			steerrincont.SetActive(true);
		}
		else{
			controlbtns.SetActive(true);
			steerrincont.SetActive(false);
		}
    }
    public void UnlockLevels()
    {
        for (int i = 0; i < LockLevel.worlds; i++)
        {
            for (int j = 1; j < LockLevel.levels; j++)
            {
                // For currentLevel "Level2.3", i = 1 and j = 3 match, so key "Level2:4" is set to
                // 1. j runs from 1 up to but not including LockLevel.levels.
                if (currentLevel == ("Level" + (i + 1).ToString()) + ("." + j.ToString()))
                {
                    worldIndex = i + 1;
                    levelIndex = j + 1;
                    PlayerPrefs.SetInt("Level" + worldIndex.ToString() + ":" + levelIndex.ToString(), 1);
    }
	}
	}
    }

    public void OnPressRace()
    {
        pressrace = true;
    }

    public void OnReleaseRace()
    {
        pressrace = false;
    }

    public void OnRightPress()
    {
        // Pressing one direction clears the other so at most one is true; Onbtnrelease sets only
        // steerstop and leaves the direction flags as they were.
        rightpress = true;
        leftpress = false;
        steerstop = false;
    }

	public void Onbtnrelease(){
		steerstop = true;
	}
	public void OnLeftPress()
    {
        rightpress = false;
        leftpress = true;
        steerstop = false;
    }

}
