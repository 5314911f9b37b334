/*
 * Spawns the splash prefab at each legacy emitter particle whose energy exceeds the emitter's
 * maxEnergy, then zeroes that particle's energy.
 */
using System;

[Serializable]
public class SplashScript_Legacy : UnityEngine.MonoBehaviour
{

	public UnityEngine.Transform splash;

	public virtual void LateUpdate()
	{
		UnityEngine.Particle[] particles = this.GetComponent<UnityEngine.ParticleEmitter>().particles;
		for (var i = 0; i < this.GetComponent<UnityEngine.ParticleEmitter>().particleCount; i++)
		{
			if (particles[i].energy > this.GetComponent<UnityEngine.ParticleEmitter>().maxEnergy)
			{
				UnityEngine.Transform effect = UnityEngine.Object.Instantiate(this.splash, particles[i].position, UnityEngine.Quaternion.identity);
				particles[i].energy = 0f;
				// Each spawned splash is destroyed half a second later.
				UnityEngine.Object.Destroy(effect.gameObject, 0.5f);
			}
		}
		// The edited array is assigned back so the zeroed energies reach the emitter.
		this.GetComponent<UnityEngine.ParticleEmitter>().particles = particles;
	}

	public virtual void Main()
	{
	}
}
