/*
 * Wraps a button's interactable flag and plays an optional particle effect for 17 seconds before
 * stopping it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Radio : MonoBehaviour
{
    [SerializeField] private Button button;
    [SerializeField] private ParticleSystem particleSystem;

    public void SetInteractable(bool value)
    {
        button.interactable = value;
    }

    public void PlayParticles()
    {
        // With no particle system assigned, the call does nothing.
        if (particleSystem == null)
        {
            return;
        }
        StartCoroutine(ParticlesPlayRoutine());
    }

    private IEnumerator ParticlesPlayRoutine()
    {
        particleSystem.Play();
        yield return new WaitForSeconds(17);
        particleSystem.Stop();
    }
}
