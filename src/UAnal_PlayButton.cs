/*
 * Sends a "PlayButton" analytics event with no parameters on every click on this collider.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class UAnal_PlayButton : MonoBehaviour {

    void OnMouseDown()
    {
        Analytics.CustomEvent("PlayButton");
    }

}
