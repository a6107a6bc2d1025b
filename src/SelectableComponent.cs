/*
 * Makes a card rise on hover and report itself to a DeckManager when submitted. SetSelectable must
 * run after OnEnable has cached the RectTransform; it records the current position as the rest
 * height and arms or disarms selection. Once submitted, the card stops responding until
 * SetSelectable is called again.
 */
using DG.Tweening;
using FMODUnity;
using UnityEngine;

public class SelectableComponent : MonoBehaviour
{
    [SerializeField] private float highlightYoffset;
    [SerializeField] private float highlightDuration;
    private RectTransform rectTransform;
    private Vector2 startingPos;
    private bool selectable;
    private DeckManager deckManager;


    void OnEnable()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void SetSelectable(bool value, DeckManager deckManager)
    {
        this.deckManager = deckManager;
        startingPos = rectTransform.anchoredPosition;
        selectable = value;

        // If the pointer is already over the card when it becomes selectable, no enter event
        // fires, so the highlight is applied here.
        if (value && IsPointerOverObject(Input.mousePosition))
        {
            OnPointerEnter();
        }
    }

    private bool IsPointerOverObject(Vector2 touchPosition)
    {
        //Set up the new Pointer Event
        var pointerEventData = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        //Set the Pointer Event Position to the given screen position
        pointerEventData.position = touchPosition;

        //Create a list of Raycast Results
        var results = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();

        //Raycast using all raycasters of the current event system
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(pointerEventData, results);

        //Check whether any result hit this GameObject
        foreach (var result in results)
        {
            // Only a hit on this exact GameObject counts; a hit on a child does not.
            if (result.gameObject == gameObject)
                return true;
        }

        return false;
    }

    public void OnSubmit()
    {
        if (!selectable)
        {
            return;
        }

        deckManager.GetSelectedCard(this);
        // Moving to the last sibling draws the card on top of the other cards.
        transform.SetAsLastSibling();
        RuntimeManager.PlayOneShot("event:/SFX/SFX Gameplay/baralho/baralho_escolher_carta");
        // Cleared after reporting, so pointer exit no longer lowers the card and a second submit
        // is ignored.
        selectable = false;
    }

    public void OnPointerEnter()
    {
        if (!selectable)
        {
            return;
        }
        rectTransform.DOAnchorPosY(startingPos.y + highlightYoffset, highlightDuration);
        RuntimeManager.PlayOneShot("event:/SFX/SFX Gameplay/baralho/baralho_hover_carta");
    }

    public void OnPointerExit()
    {
        if (!selectable)
        {
            return;
        }
        rectTransform.DOAnchorPosY(startingPos.y, highlightDuration);
    }
}
