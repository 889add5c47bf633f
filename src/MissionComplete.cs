/*
 * Reacts to the trigger zones that a delivery run passes through. Entering a zone tagged
 * missionComplete counts a finished mission in PlayerPrefs, shows AliveMission, hides the three
 * wood loads and raises the static missionC flag. Missions reads that flag every frame to hide its
 * markers. Entering a zone tagged factory lowers the flag, reloads the wood and hides AliveMission
 * again. GameMenu's static GameComplete and factoryR flags carry each event on to the menu.
 */
using UnityEngine;

public class MissionComplete : MonoBehaviour {
	/// <summary>
	/// Static, so Missions can read it without a reference; it is true between a delivery and the
	/// next factory visit.
	/// </summary>
	public static bool missionC = false;
	public GameObject AliveMission;

	public GameObject truck;

	public GameObject Wood1;
	public GameObject Wood2;
	public GameObject Wood3;
	// Use this for initialization
	void Start () {
		AliveMission.SetActive (false);
		// The truck is looked up by tag here, so any Inspector value is replaced, and both trigger
		// branches need an object tagged Truck to exist.
		truck = GameObject.FindGameObjectWithTag("Truck");
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other)
	{	
		if (other.gameObject.tag == "missionComplete") 
		{



			// MC is a running total of completed missions; Missions seeds it to 0 at start.
			int addmission = PlayerPrefs.GetInt ("MC");
			addmission++;
			PlayerPrefs.SetInt ("MC", addmission);
			AliveMission.SetActive (true);
			GameMenu.GameComplete = true; print (GameMenu.GameComplete);
			// The truck is frozen on every axis here and set back to None before this method
			// returns.
			truck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ  |RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX  |  RigidbodyConstraints.FreezeRotationY ;

			Wood1.SetActive (false);
			Wood2.SetActive (false);
			Wood3.SetActive (false);
			missionC = true;
				
			int missionsLeft = PlayerPrefs.GetInt("missions");
			// missions counts down from 16, so this is the count before the current delivery; a
			// stored 11 sets Lock1 and a stored 6 sets Lock2.
			if(missionsLeft == 11)
			{
				PlayerPrefs.SetInt("Lock1",1);
			}
			if(missionsLeft == 6)
			{
				PlayerPrefs.SetInt("Lock2",1);
			}

			if (missionsLeft == 15) {
				PlayerPrefs.SetInt ("missions", 1);
			}
			
				// The decremented value is what gets saved, e.g. 16 becomes 15, which moves the
				// Missions marker from index 0 to index 1.
				missionsLeft--;
			PlayerPrefs.SetInt("missions",missionsLeft);

			print("Level Complete");
			truck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

		}
		// Reaching the factory clears missionC so that Missions shows the next marker again, and
		// it re-enables the three wood objects.
		if(other.gameObject.tag == "factory" )
		{
			missionC = false;
			GameMenu.factoryR = true;
			truck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ  |RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX  |  RigidbodyConstraints.FreezeRotationY ;
			truck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ  |RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX  |  RigidbodyConstraints.FreezeRotationY ;

			Wood1.SetActive (true);
			Wood1.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ  |RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX  |  RigidbodyConstraints.FreezeRotationY ;
			
			Wood2.SetActive (true);
			Wood2.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ  |RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX  |  RigidbodyConstraints.FreezeRotationY ;
			 
			Wood3.SetActive (true);
			Wood3.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ  |RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX  |  RigidbodyConstraints.FreezeRotationY ;

			truck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ  |RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX  |  RigidbodyConstraints.FreezeRotationY ;
			truck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ  |RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX  |  RigidbodyConstraints.FreezeRotationY ;

			print ("Factory Reached");
			AliveMission.SetActive (false);
			// Each wood body is frozen on activation and then released here, so it is simulated
			// freely once this branch ends.
			Wood1.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			Wood2.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			Wood3.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			
			truck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		}
	}
}
