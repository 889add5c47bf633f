/*
 * Keeps the sound-on and sound-off icons matched to AudioListener.volume, checking again every
 * frame, and offers two public handlers that set the global volume to 0 or 1 and store the choice
 * under the sound key.
 */
using UnityEngine;

public class soundmute : MonoBehaviour {

	// Use this for initialization
	public GameObject soundON;
	public GameObject soundOFf;
	void Start () {
		if (!PlayerPrefs.HasKey("sound")) {
			PlayerPrefs.SetInt("sound",1);
		}
		
		// Only an exact volume of 0 counts as muted.
		if (AudioListener.volume == 0) {
			soundON.SetActive(false);
			soundOFf.SetActive(true);
		}
		
		
		else {soundON.SetActive(true);
			soundOFf.SetActive(false);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (AudioListener.volume == 0) {
			soundON.SetActive(false);
			soundOFf.SetActive(true);
		}
		
		else{soundON.SetActive(true);
			soundOFf.SetActive(false);
		}
	}

	public void audiolistenerMUTe()
	{	
		PlayerPrefs.SetInt("sound",0);
		AudioListener.volume = 0;
		soundON.SetActive(false);
		soundOFf.SetActive(true);
	}
	public void audiolistenerON()
	{
		PlayerPrefs.SetInt("sound",1);
		AudioListener.volume = 1;  
		soundON.SetActive(true);
		soundOFf.SetActive(false);
	}
}
