/*
 * Broadcasts closeEventName to all PlayMaker FSMs when the app pauses, and openEventName when it
 * resumes. An empty name sends nothing.
 */
using UnityEngine;

public class RZ_ApplicationStateSender : MonoBehaviour 
{
	public string openEventName;
	public string closeEventName;
	
	void OnApplicationPause(bool pauseStatus) 
	{
		string eName = pauseStatus ? closeEventName : openEventName;
		if (!string.IsNullOrEmpty(eName))
		{
			PlayMakerFSM.BroadcastEvent(eName);
		}
	}
}
