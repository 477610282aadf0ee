[System.Serializable]
public class rainscript : UnityEngine.MonoBehaviour
{
	public float burstEnergy = 10.0F;
	public UnityEngine.Transform explosionObject;
	
	/// <summary>
	/// Particles whose energy is above burstEnergy are turned yellow, can spawn explosionObject,
	/// and are then dropped from the emitter.
	/// </summary>
	public virtual void LateUpdate()
	{
		UnityEngine.Particle[] particles = particleEmitter.particles;
		var aliveIndex = new int[particles.Length];
		int aliveParticleCount = 0;
		// Loops up to particleCount rather than the array length, so only live particles are
		// checked.
		for (int i = 0; i < particleEmitter.particleCount; i++)
		{
		    if (particles[i].energy > burstEnergy) 
			{
				// Apply any effects on the affected particles (i.e. make them yellow)
		        particles[i].color = UnityEngine.Color.yellow;
				// May as well instantiate something where the particle used to be ;)
				if(explosionObject) UnityEngine.Object.Instantiate(explosionObject, particles[i].position, UnityEngine.Quaternion.identity);
		    }
			else
			{
				// Stores the indices of the particles that survive, so the emitter can be rebuilt
				// with them in their original order.
				aliveIndex[aliveParticleCount++] = i;
			}
		}
		// Create a new array that only contains unaffected particles
		UnityEngine.Particle[] newParticles = new UnityEngine.Particle[aliveParticleCount];
		for (int i = 0; i < aliveParticleCount; i++)
		{
			newParticles[i] = particles[aliveIndex[i]];
		}
		particleEmitter.particles = newParticles;
	}
	
}
