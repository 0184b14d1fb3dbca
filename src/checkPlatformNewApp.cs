using UnityEngine;

public class checkPlatformNewApp : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Runs from Start, which only fires on an already active object.
		this.gameObject.SetActive(true);
	}
}
