/*
 * Removes itself on start, and its OnDestroy then deactivates the GameObject.
 */
using UnityEngine;

public class RZ_HandKiller : MonoBehaviour 
{
	void Start () 
	{
		Destroy(this);
	}

	void OnDestroy() 
	{
		transform.gameObject.SetActive(false);
	}
	
	
}
