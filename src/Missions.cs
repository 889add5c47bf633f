/*
 * Seeds the mission PlayerPrefs keys and, each frame, shows only the marker for the current
 * mission, or none while MissionComplete.missionC is set.
 */
using UnityEngine;

public class Missions : MonoBehaviour {
	public GameObject[] cuibes;
	// Use this for initialization
	void Start () {
		if (!PlayerPrefs.HasKey("missions")) {
			PlayerPrefs.SetInt("missions",16);
		}
		

		if (!PlayerPrefs.HasKey("missioncomplete")) {
			PlayerPrefs.SetInt("missioncomplete",0);
		}


		if (!PlayerPrefs.HasKey("MC")) {
			PlayerPrefs.SetInt("MC",0);
		}
		cuibes = GameObject.FindGameObjectsWithTag("missions");

	}
	
	// Update is called once per frame
	void Update () {

		if (MissionComplete.missionC) {
				for (int i =0; i<cuibes.Length; i++)
				{
						cuibes [i].SetActive (false);
				}
				} else {
						for (int i =0; i<cuibes.Length; i++) {
								cuibes [i].SetActive (false);
						}
					if(PlayerPrefs.GetInt("missions") == 0)
						PlayerPrefs.SetInt("missions",16);
						
					// missions counts down, so the index rises with progress: 16 selects index 0
					// and 15 selects index 1; a stored 0 is reset to 16 first.
					int marker = 16 - PlayerPrefs.GetInt ("missions");
					
					cuibes [marker].SetActive (true);
				}
	}
}
