/*
 * Checks each frame whether the attached particle system has finished and, once it has, destroys
 * its own GameObject.
 */
using UnityEngine;
using System;
[Serializable]
public class DestroyScript : MonoBehaviour {
	
	public ParticleSystem ps;
	
	public virtual void Start()
	{
		ps = (ParticleSystem)GetComponent("ParticleSystem");
	}
	public virtual void Update()
	{
		if (ps != null)
		{
			if (!ps.IsAlive())
			{
				Destroy(gameObject);
			}
		}
	}
}
