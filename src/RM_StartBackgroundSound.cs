/*
 * Starts playing the AudioSource on the same GameObject when the component starts.
 */
using UnityEngine;

public class RM_StartBackgroundSound : MonoBehaviour 
{
	void Start ()
	{
		transform.GetComponent<AudioSource>().Play();	
	}
}
