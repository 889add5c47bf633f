using UnityEngine;

public class ROTATE : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // One degree per frame about local Y; speed scales with frame rate.
        transform.Rotate(0, 1, 0);
	}
}
