/*
 * Groups the clickable background props and toggles them together: setting
 * BackgroundIsInteractible passes the same flag to the radio, frog, lamp and the Buttons on the
 * bell and samambaia objects. RingBell plays the entry sound and triggers the bell's Pressed
 * animation 0.095 seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using FMODUnity;
using UnityEngine.Events;

public class BackgroundObjects : MonoBehaviour
{
    private bool backgroundIsInteractible;
    public bool BackgroundIsInteractible
    {
        get => backgroundIsInteractible;
        set
        {
            backgroundIsInteractible = value;
            radio.SetInteractable(value);
            // bell and samambaia are plain GameObjects, so each needs a Button component for this
            // lookup.
            bell.GetComponent<Button>().interactable = value;
            samambaia.GetComponent<Button>().interactable = value;
            frog.SetInteractable(value);
            lamp.interactable = value;
        }
    }

    public GameObject bell;
    public Frog frog;
    public GameObject samambaia;
    public Radio radio;
    public Button lamp;

    public void RingBell()
    {
        RuntimeManager.PlayOneShot("event:/SFX/SFX Gameplay/personagem_entra");
        StartCoroutine(DelayActionBy(0.095f, () =>
        {
            bell.GetComponent<Animator>()?.SetTrigger("Pressed");
        }));
        
    }

    private IEnumerator DelayActionBy(float time, UnityAction unityAction)
    {
        yield return new WaitForSeconds(time);
        unityAction();
    }
}
