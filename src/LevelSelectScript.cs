/*
 * Hides the loading object and, when the loaded scene is named "World" plus a number from 1 to
 * LockLevel.worlds, records that number and hides the lock overlays of levels marked unlocked in
 * PlayerPrefs. Button handlers load level scenes, and Selectlevel also stores the chosen level
 * under "PlayLevel".
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectScript : MonoBehaviour {
    public GameObject loading;
    int worldIndex;
    int levelIndex;
    public static float lev;
    public static bool checklevel=true;
    void Start () 
    {
        loading.SetActive(false);
        for (int i = 1; i <= LockLevel.worlds; i++)
	    {
		    //If so, get the current world index
		    if(Application.loadedLevelName == "World" + i)
		    {
			    worldIndex = i;
			    CheckLockedLevels();
		    }
	    }
    }
    void Update()
    {
    }
    public void Selectlevel(string worldLevel)
    {
        // Resets the time scale so that a paused game does not start the loaded level frozen.
        Time.timeScale = 1;
        loading.SetActive(true);
        Application.LoadLevel("Level" + worldLevel);
        checklevel = false;
        PlayerPrefs.SetString("PlayLevel", worldLevel);

	}

	void CheckLockedLevels()
    {
        // Starts at level 2; e.g. in World1, i = 1 checks key "Level1:2" and hides "LockedLevel2".
        for (int i = 1; i < LockLevel.levels; i++)
        {
            levelIndex = i + 1;
            if (PlayerPrefs.GetInt("Level" + worldIndex.ToString() + ":" + levelIndex.ToString()) == 1)
            {
                GameObject.Find("LockedLevel" + (i + 1)).active = false;
                Debug.Log("Unlocked");
            }
        }

       
    }

	public void OnClickMission1()
	{
		Application.LoadLevel("Level1.1");
	}
	public void OnClickMission2()
	{
		Application.LoadLevel("Level1.2");
	}
	public void OnClickMission3()
	{
		Application.LoadLevel("Level1.3");
	}
	public void OnClickMission4()
	{
		Application.LoadLevel("Level1.4");
	}
	public void OnClickMission5()
	{
		Application.LoadLevel("Level1.5");
	}
	public void OnClickMission6()
	{
        Application.LoadLevel("Level1.6");
	}
    public void OnHomeClick()
    {
        Application.LoadLevel("asifmain");
    }

}
