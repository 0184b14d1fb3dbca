/*
 * Particle hits on an object with a BoxCollider activate this object's first child; every hit logs
 * both collider lookups.
 */
using UnityEngine;

public class Brizgi : MonoBehaviour
{
	private void OnParticleCollision(GameObject collider)
	{
		Debug.Log(collider.GetComponent<BoxCollider>());
		Debug.Log(collider.GetComponent<SphereCollider>());
		if (collider.GetComponent<BoxCollider>())
		{
			base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
	}
}
