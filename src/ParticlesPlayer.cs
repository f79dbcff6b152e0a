/*
 * Drives one particle system: it emits a burst of a given size at once, or turns looping playback
 * on and off.
 */
using UnityEngine;

public class ParticlesPlayer : MonoBehaviour
{
    public ParticleSystem particles;

    public void ShowParticles(int count = 10)
    {
        particles.Emit(count);
    }

    public void StartContinuousEmission()
    {
        particles.loop = true;
        particles.Play();
    }

    public void StopEmission()
    {
        particles.loop = false;
        particles.Stop();
    }
}
