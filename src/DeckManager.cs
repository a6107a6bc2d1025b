/*
 * Runs a tarot card draw on a UI canvas as one coroutine chain started by Setup. The chain
 * rebuilds a six-card deck, optionally plays a shuffle overlay, slides the deck in, fans the cards
 * out, waits for the player to pick one, then centres, flips and explains that card. Setup stores
 * the card data, a selection callback and an explanation routine, and the chain uses all three at
 * its end. CardSelection gives this manager to every card's SelectableComponent and waits until
 * GetSelectedCard sets selectedCard, which the later steps read. TurnOffFadeout runs separately
 * and lightens the screen that the shuffle darkened.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DeckManager : MonoBehaviour
{
    /// <summary>
    /// Horizontal anchored extent of the fan: cards spread from +xPosLimit to -xPosLimit, and both
    /// the entering deck and the unchosen cards sit at +xPosLimit.
    /// </summary>
    [SerializeField] private float xPosLimit;
    
    [Header("References")]
    [SerializeField] private GameObject cardPrefab;
    [SerializeField] private Image shuffleAnimation;
    
    [Header("Fade")]
    [SerializeField] private Image fadeImage;
    /// <summary>
    /// Overlay darkness on a 0–255 scale, divided by 255 before fading, so 128 gives an alpha of
    /// about 0.5.
    /// </summary>
    [SerializeField] private float targetFade;

    [Header("Scale")]
    [SerializeField] private float smallScale;
    [SerializeField] private float largeScale;
    
    [Header("Duration")]
    [SerializeField] private float handsFadeDuration;
    [SerializeField] private float animationHoldDuration;
    [SerializeField] private float slideInDuration;
    [SerializeField] private float openDuration;
    [SerializeField] private float highlightDuration;
    [SerializeField] private float revealDuration;

    private List<Card> deck = new List<Card>();
    private TarotCardData tarotCardData;
    private UnityAction<int> cardSelectionFunction;
    /// <summary>
    /// Yielded as a nested coroutine after the reveal, so the chain resumes only once this routine
    /// finishes.
    /// </summary>
    private IEnumerator cardExplanation;
    private Card selectedCard; // Cada carta tem um SelectableComponent
    
    public void Setup(TarotCardData tarotCardData, UnityAction<int> cardSelectionFunction, IEnumerator cardExplanationRoutine)
    {
        this.tarotCardData = tarotCardData;
        this.cardSelectionFunction = cardSelectionFunction;
        cardExplanation = cardExplanationRoutine;
        
        StartShuffle();
    }
    
    private void StartShuffle()
    {
        // Destroys the previous cards first, so a repeated Setup does not leave old cards on
        // screen.
        EmptyDeck();
        CreateDeck(6);

        StartCoroutine(ShuffleSequence());
    }

    private void CreateDeck(int nCards)
    {
        if (!cardPrefab)
            return;

        // A fresh list replaces the old one, whose cards EmptyDeck has already destroyed.
        deck = new List<Card>();

        // Cards spawn far above the view and stay inactive until ApproachDeck and OpenCards place
        // and show them.
        Vector3 position = new Vector3(0f, 1000f, 0f);
        
        for (int i = 0; i < nCards; i++)
        {
            GameObject inst = Instantiate(cardPrefab, position, Quaternion.identity, GetComponent<RectTransform>());
            RectTransform instRectTransform = inst.GetComponent<RectTransform>();
            Vector3 tempAnchoredPos = instRectTransform.anchoredPosition3D;
            // Zeroes the anchored depth so every card lies on the canvas plane.
            instRectTransform.anchoredPosition3D = new Vector3(tempAnchoredPos.x, tempAnchoredPos.y, 0);
            
            Card card = inst.GetComponent<Card>();
            card.SetBackSide();
            deck.Add(card);
            inst.SetActive(false);
        }
        
        // Cleared so that CardSelection's wait does not pass at once on a repeated Setup.
        selectedCard = null;
    }
    
    private void EmptyDeck()
    {
        if (deck == null)
            return;

        foreach (var card in deck)
        {
            Destroy(card.gameObject);
        }
    }
    
    private IEnumerator ShuffleSequence()
    {
        // Without a shuffleAnimation image this step is skipped, and the random material
        // assignment done at its end is skipped with it.
        if (shuffleAnimation)
        {
            yield return ShuffleAnimation();
        }
        
        yield return ApproachDeck();

        yield return OpenCards(); // Inicia os "colliders"
        
        yield return CardSelection(); // Aguarda até uma carta ser selecionada
        
        yield return HighlightCard(); // Move ela para a posição central no deque e mostra que ela foi selecionada
        
        yield return RevealCard(); // Mostra ela para o usuário

        // The front image is set only after the flip and the explanation runs next. The buttons
        // that call cardSelectionFunction are set up last.
        selectedCard.SetupCardImage(tarotCardData);

        yield return cardExplanation;
        
        selectedCard.SetupCardButtons(cardSelectionFunction);
    }

    private IEnumerator ShuffleAnimation()
    {
        FMODUnity.RuntimeManager.PlayOneShot("event:/SFX/SFX Gameplay/baralho/baralho_embaralhar");
        
        shuffleAnimation.color = new Color(1f, 1f, 1f, 0f);
        shuffleAnimation.gameObject.SetActive(true);
        shuffleAnimation.DOFade(1f, handsFadeDuration);
        fadeImage?.DOFade(targetFade / 255f, handsFadeDuration);
        
        // The wait covers the fade-in plus the hold, so the hands stay fully visible for
        // animationHoldDuration.
        yield return new WaitForSeconds(animationHoldDuration + handsFadeDuration);
        
        bool doneFading = false;
        // The completion callback lets the coroutine resume exactly when the fade-out ends, before
        // the overlay is deactivated.
        shuffleAnimation.DOFade(0f, handsFadeDuration).OnComplete(() => doneFading = true);

        yield return new WaitUntil(() => doneFading);
        shuffleAnimation.gameObject.SetActive(false);
        
        // Muda as imagens depois que a animação termina
        for (int i = 0; i < deck.Count; i++)
        {
            deck[i].SetCardMaterialBack();
            deck[i].SetCardMaterialRandom();
        }
    }

    private IEnumerator ApproachDeck()
    {
        FMODUnity.RuntimeManager.PlayOneShot("event:/SFX/SFX Gameplay/baralho/baralho_espalhar");
        
        yield return new WaitForSeconds(0.22f); // Importante para sincronizar o SFX com o primeiro movimento da cena
        
        bool doneSlidingIn = false;
        // Only the first card is shown here: it starts low at the right edge (y -750) and rises to
        // y -250.
        Vector2 anchoredPosition = new Vector2(xPosLimit, -750f); // Escondida na direita
        float targetYPos = -250f; // necessário para colocar as cartas ao centro da tela, não comprometendo mais posições no código
        
        var card = deck[0];
        RectTransform rt0 = card.GetComponent<RectTransform>();
        rt0.gameObject.SetActive(true);
        rt0.localScale = Vector3.one * smallScale;
        rt0.anchoredPosition = anchoredPosition;
        rt0.DOAnchorPosY(targetYPos, slideInDuration).SetEase(Ease.OutCirc).OnComplete(() => doneSlidingIn = true);

        yield return new WaitUntil(() => doneSlidingIn);
    }
    
    private IEnumerator OpenCards()
    {
        bool done = false;
        for (int i = 0; i < deck.Count; i++)
        {
            // Every card first snaps to deck[0]'s position and scale, so the fan opens out of the
            // single card that slid in.
            deck[i].transform.position = deck[0].transform.position;
            deck[i].transform.localScale = deck[0].transform.localScale;
            deck[i].gameObject.SetActive(true);
            
            var element = deck[i].GetComponent<RectTransform>();
            // Spacing is even from +xPosLimit to -xPosLimit. With six cards and xPosLimit 400 the
            // x values are 400, 240, 80, -80, -240 and -400.
            var xPos = xPosLimit - 2f * xPosLimit * i / (deck.Count - 1);
            element.DORotate(Vector3.forward * Random.Range(-1f, 1f), openDuration);
            // done is set by the first move to complete. All the moves share openDuration, so they
            // end together.
            element.DOAnchorPosX(xPos, openDuration).OnComplete(() => done = true);
        }

        yield return new WaitUntil(() => done);
    }

    private IEnumerator CardSelection()
    {
        // Ativa
        foreach (var card in deck)
        {
            var selectableComponent = card.GetComponent<SelectableComponent>();
            // Passing this manager lets the card report back through GetSelectedCard.
            selectableComponent.SetSelectable(true, this);
        }
        
        // Aguarda até uma carta ser selecionada
        yield return new WaitWhile(() => selectedCard == null);

        // Desativa
        foreach (var card in deck)
        {
            var selectableComponent = card.GetComponent<SelectableComponent>();
            selectableComponent.SetSelectable(false, this);
        }
    }

    // Função chamada pelos botões
    public void GetSelectedCard(SelectableComponent selectedCard)
    {
        // Stores the Card on the clicked component's object. A non-null value ends CardSelection's
        // wait.
        this.selectedCard = selectedCard.GetComponent<Card>();
    }

    private IEnumerator HighlightCard()
    {
        bool done = false;
        for (int i = 0; i < deck.Count; i++)
        {
            if (deck[i] == selectedCard)
            {
                continue;
            }

            var rt = deck[i].GetComponent<RectTransform>();
            rt.DORotate(Vector3.zero, highlightDuration);
            // Unchosen cards straighten and gather at the right edge while the chosen one moves to
            // the anchored centre.
            rt.DOAnchorPosX(xPosLimit, highlightDuration);
        }
        
        var selectedRT = selectedCard.GetComponent<RectTransform>();
        selectedRT.DORotate(Vector3.zero, highlightDuration);
        selectedRT.DOAnchorPos(Vector3.zero, highlightDuration);
        // Completion is tied to the scale tween. The other tweens share highlightDuration.
        selectedRT.DOScale(largeScale, highlightDuration).OnComplete(() => done = true);
        
        yield return new WaitUntil(() => done);
    }
    
    private IEnumerator RevealCard()
    {
        selectedCard.anim.enabled = false;
        bool done = false;
        Sequence sequence = DOTween.Sequence();
        sequence.Append(selectedCard.transform.DOLocalRotate(Vector3.up * 90f, revealDuration/2f));
        sequence.AppendCallback(() => selectedCard.transform.localEulerAngles = Vector3.up * 270f);
        sequence.AppendCallback(() => selectedCard.SetFrontImage(tarotCardData));
        // The image swap happens while the card is edge-on at 90 degrees. Jumping to 270, also
        // edge-on, lets the second half finish at 360 with the front facing the viewer.
        sequence.Append(selectedCard.transform.DOLocalRotate(new Vector3(0f, 360f, 0f), revealDuration/2f, RotateMode.FastBeyond360));

        foreach (var card in deck)
        {
            if (card != selectedCard)
            {
                var rt = card.transform;
                // Join places each drop at the start of the last appended tween, which is the
                // second half of the flip. With revealDuration 1, the flip ends at 1s and the
                // drops end at 1.5s.
                sequence.Join(rt.DOMoveY(-750f, revealDuration));
            }
        }
        
        // done waits for the whole sequence, including the drops.
        sequence.OnComplete(() => done = true);
        
        yield return new WaitUntil(() => done);
    }

    public void TurnOffFadeout()
    {
        // Returns the overlay darkened in ShuffleAnimation to transparent.
        fadeImage?.DOFade(0f, handsFadeDuration);
    }

}
