using System;

[Serializable]
public class SplashScript_Legacy : UnityEngine.MonoBehaviour
{

	public UnityEngine.Transform splash;

	public virtual void LateUpdate()
	{
		UnityEngine.Particle[] particleEmitter_particles = this.GetComponent<UnityEngine.ParticleEmitter>().particles;
		for (var i = 0; (i < this.GetComponent<UnityEngine.ParticleEmitter>().particleCount); i++)
		{
			// Energy above maxEnergy is the hit flag; zeroing it clears the particle and stops a
			// second splash.
			if ((particleEmitter_particles[i].energy > this.GetComponent<UnityEngine.ParticleEmitter>().maxEnergy))
			{
				UnityEngine.Transform effect = (UnityEngine.Transform)(UnityEngine.Object.Instantiate(this.splash, particleEmitter_particles[i].position, UnityEngine.Quaternion.identity));
				particleEmitter_particles[i].energy = ((float)(0));
				UnityEngine.Object.Destroy(effect.gameObject, ((float)(0.5)));
			}
		}
		// The array read above is a copy, so energy changes only take effect once it is assigned
		// back here.
		this.GetComponent<UnityEngine.ParticleEmitter>().particles = particleEmitter_particles;
	}

	public virtual void Main()
	{
	}
}
