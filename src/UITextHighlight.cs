/*
 * Grows an icon on a button when the pointer enters or the button is selected, and shrinks and
 * hides it on exit or deselection. Each change kills the running sequence and starts a new one
 * from the icon's current height, so rapid enter and exit never stack tweens. Awake and OnDisable
 * collapse the icon to zero height and hide it, so every highlight starts from that state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UITextHighlight : MonoBehaviour, ISelectHandler, IDeselectHandler, IPointerEnterHandler, IPointerExitHandler{

    [SerializeField]
    private GameObject highlightIcon;

    [SerializeField]
    private float duration;

    [SerializeField]
    private float targetY = 10;

    private Sequence highlightSequence;

    private EventSystem eventSystem;

    private Button button;

    private void Awake() {
        this.eventSystem = EventSystem.current;
        this.button = this.GetComponent<Button>();

        if(this.highlightIcon) {
            this.highlightIcon.SetActive(false);
            RectTransform rectT = this.highlightIcon.GetComponent<RectTransform>();
            rectT.sizeDelta = new Vector2(rectT.sizeDelta.x, 0);
        }
    }

    void OnDisable() {
        if(!this.highlightIcon) { return; }

        this.highlightIcon.SetActive(false);
        RectTransform rectT = this.highlightIcon.GetComponent<RectTransform>();
        rectT.sizeDelta = new Vector2(rectT.sizeDelta.x, 0);
    }

    private void Select() {
        // Clearing another object's selection fires its OnDeselect, so hovering here doesn't leave
        // a keyboard-selected button highlighted too.
        if(this.eventSystem && this.eventSystem.currentSelectedGameObject != this.gameObject) {
            this.eventSystem.SetSelectedGameObject(null);
        }

        if(!this.highlightIcon) { return; }

        this.highlightIcon.SetActive(true);
        if(this.highlightSequence != null) {
            // Kill(false) neither jumps to the end nor runs OnComplete, so a pending hide from
            // Deselect can't fire after the icon reappears.
            this.highlightSequence.Kill(false);
        }

        RectTransform rectTransform;
        rectTransform = this.highlightIcon.GetComponent<RectTransform>();

        this.highlightSequence = DOTween.Sequence();

        this.highlightSequence.Append(rectTransform.DOSizeDelta(new Vector2(rectTransform.sizeDelta.x, this.targetY), this.duration));
    }

    private void Deselect() {

        if(!this.highlightIcon) { return; }

        if(this.highlightSequence != null) {
            this.highlightSequence.Kill(false);
        }

        RectTransform rectTransform;
        rectTransform = this.highlightIcon.GetComponent<RectTransform>();

        this.highlightSequence = DOTween.Sequence();

        // Shrinking takes half the time: with duration 0.4 the icon collapses in 0.2 seconds.
        this.highlightSequence.Append(rectTransform.DOSizeDelta(new Vector2(rectTransform.sizeDelta.x, 0), this.duration/2));

        this.highlightSequence.OnComplete(() => {
            this.highlightIcon.SetActive(false);
        });
    }

    public void OnPointerEnter(PointerEventData eventData) {
        this.Select();
    }

    public void OnSelect(BaseEventData eventData) {
        this.Select();
    }

    public void OnPointerExit(PointerEventData eventData) {
        this.Deselect();
    }

    public void OnDeselect(BaseEventData eventData) {
        this.Deselect();
    }
}
