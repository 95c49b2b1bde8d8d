/*
 * Plays the emit sound when any particle enters the trigger and the explosion sound when any
 * leaves it; one callback can play both.
 */
using UnityEngine;

public class FireWorks : MonoBehaviour
{

    [SerializeField] private ParticleSystem ps;
    [SerializeField] private AudioSource emit;
    [SerializeField] private AudioSource explosion;

    void OnParticleTrigger()
    {
        if (ps.GetSafeTriggerParticlesSize(ParticleSystemTriggerEventType.Enter) > 0)
        {
            emit.Play();
        }
        if (ps.GetSafeTriggerParticlesSize(ParticleSystemTriggerEventType.Exit) > 0)
        {
            explosion.Play();
        }
    }
}
