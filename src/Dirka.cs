using UnityEngine;

public class Dirka : MonoBehaviour
{
	private void Start()
	{
		this.part = this.PS.GetComponent<ParticleSystem>();
		// The buffer is sized to the particle count at Start, and again on a hit when the count
		// has changed, so every live particle is read and set back.
		this.p = new ParticleSystem.Particle[this.part.particleCount];
	}

	private void OnParticleCollision(GameObject collider)
	{
		this.col = collider;
	}

	private void Update()
	{
		// col is set by the collision callback and cleared after one pass, so this runs once per
		// frame that had a hit.
		if (this.col)
		{
			if (this.p.Length != this.part.particleCount)
			{
				this.p = new ParticleSystem.Particle[this.part.particleCount];
			}
			this.part.GetParticles(this.p);
			for (int i = 0; i < this.p.Length; i++)
			{
				Vector3 worldPosition = this.PS.transform.TransformPoint(this.p[i].position);
				if (Mathf.Abs(worldPosition.y) - Mathf.Abs(base.gameObject.transform.position.y) < 0.0001)
				{
					this.part.SetParticles(this.p, this.p.Length);
				}
			}
			this.col = null;
		}
	}

	public GameObject PS;

	private ParticleSystem part;

	private ParticleSystem.Particle[] p;

	private GameObject col;
}
