/*
 * Drives one tarot card on screen: its shader material, its art and the clickable option buttons
 * placed over it. SetupCardImage must run before SetupCardButtons, because it clears old buttons,
 * creates a fresh list and stores the card data that SetupCardButtons reads. When clicked, each
 * option button plays its sound, stops its hover sound, ends the floating animation, passes its
 * option index to the callback and hides the card.
 */
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
    [SerializeField] private RawImage cardImage;
    [SerializeField] private Sprite backSprite;
    [SerializeField] private InfoLabel infoLabel;
    public Animator anim;
    
    [Header("Buttons")]
    [SerializeField] private GameObject buttonPrefab;
    [SerializeField] private List<TarotCardButton> buttons;
    
    private TarotCardData cardData;
    private Material mat;

    private void OnEnable()
    {
    }

    private void GetMaterial()
    {
        // Copies the shared material so shader values set on this card do not change other images
        // that use the same material.
        mat = new Material(cardImage.material);
        cardImage.material = mat;
    }

    public void SetCardMaterialBack()
    {
        if (mat == null) GetMaterial();
        mat.SetFloat("_BackTurned", 1f);
    }

    public void SetCardMaterialRandom()
    {
        if (mat == null) GetMaterial();
        // Each axis gets a value in -500..500; z and w stay 0.
        mat.SetVector("_RandomOffset", new Vector4(Random.Range(-500f, 500f), Random.Range(-500f, 500f)));
    }

    public void SetupCardImage(TarotCardData tarotCardData)
    {
        if (buttons != null)
        {
            for (var i = buttons.Count - 1; i >= 0; i--)
            {
                Destroy(buttons[i].gameObject);
            }
        }
        buttons = new List<TarotCardButton>();

        cardData = tarotCardData;
        // Without an Animator the card data is still stored, and the floating animation is simply
        // not started.
        if (!anim) return;
        anim.enabled = true;
        anim.SetBool("Floating", true);
    }
    
    public void SetupCardButtons(UnityAction<int> cardSelectionFunction)
    {
        for (int i = 0; i < cardData.options.Count; i++)
        {
            // Copied on each pass so every click handler reports its own option index rather than
            // the loop's final value.
            var index = i;
            var buttonObject = Instantiate(buttonPrefab, this.transform);
            var tarotButton = buttonObject.GetComponent<TarotCardButton>();
            // Equal min and max anchors pin the button to the option's normalized position, and a
            // zero anchoredPosition centers it there.
            tarotButton.rectTransform.anchorMax = cardData.options[i].position;
            tarotButton.rectTransform.anchorMin = cardData.options[i].position;
            tarotButton.rectTransform.anchoredPosition = Vector2.zero;
            buttons.Add(tarotButton);
            
            tarotButton.info = cardData.options[index].text;
            tarotButton.SetSelectionListener(infoLabel);
            
            tarotButton.button.onClick.AddListener(() =>
            {
                RuntimeManager.PlayOneShot(tarotButton.clickEvent);
                tarotButton.hoverEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                anim.SetBool("Floating", false);
                cardSelectionFunction(index);
                gameObject.SetActive(false);
            });
            
            var chosen = ChoicesManager.ChoiceAlreadySelected(InkDirector.currentClient.name, InkDirector.currentCardData.name, i);
            tarotButton.SetVisualComponents(chosen);
        }
    }

    public void SetBackSide()
    {
        cardImage.texture = backSprite.texture;
    }

    public void SetFrontImage(TarotCardData tarotCardData)
    {
        GetComponent<RawImage>().material.SetFloat("_BackTurned", 0f);
        cardImage.texture = tarotCardData.image.texture;
    }
}
