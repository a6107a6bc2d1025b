/*
 * Tarot card button that, once given a label through SetSelectionListener, shows its info on
 * select and hides it on deselect while starting and stopping an FMOD hover sound. The sound
 * instance is created in Awake, stopped on disable and released on destroy.
 */
using DG.Tweening;
using FMOD.Studio;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

public class TarotCardButton : MonoBehaviour
{
    public Button button;
    [SerializeField] private TextMeshProUGUI tmPro;
    public RectTransform rectTransform;
    public string info;
    public RuntimeAnimatorController runtimeAnimatorController;

    [Header("FMOD")]
    [EventRef]
    public string hoverEvent;
    [EventRef]
    public string clickEvent;

    public EventInstance hoverEventInstance;

    public string Text
    {
        get => tmPro.text;
        set => tmPro.text = value;
    }

    private InfoLabel label;
    public void SetSelectionListener(InfoLabel label)
    {
        this.label = label;
    }

    private void Awake()
    {
        hoverEventInstance = RuntimeManager.CreateInstance(hoverEvent);
    }

    public void OnSelect()
    {
        // Without a label, selection does nothing, and the sound does not play either.
        if (label == null)
        {
            return;
        }
        label.Show(info);
        hoverEventInstance.start();
    }

    public void OnDeselect()
    {
        if (label == null)
        {
            return;
        }

        label.Hide(info);
        // ALLOWFADEOUT lets the event's own fade finish instead of cutting the sound off.
        hoverEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }
    private void OnDisable()
    {
        hoverEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }

    private void OnDestroy()
    {
        hoverEventInstance.release();
    }

    public void SetVisualComponents(bool alreadySelected)
    {
        // Only already-selected cards that have an Animator get the alternate animator controller.
        if (!alreadySelected)
        {
            return;
        }

        var animator = GetComponent<Animator>();
        if (!animator)
        {
            return;
        }

        animator.runtimeAnimatorController = runtimeAnimatorController;
    }
}
