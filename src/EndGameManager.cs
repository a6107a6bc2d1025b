/*
 * Fades a CanvasGroup in from fully transparent when shown, or simply deactivates it when hidden.
 */
using DG.Tweening;
using UnityEngine;

public class EndGameManager : MonoBehaviour
{
    [SerializeField] private CanvasGroup fadeOutObject;
    [SerializeField] private float fadeDuration = 1f;
    [SerializeField] private RectTransform originalThanksText;

    public void Show()
    {
        // Without an assigned group, Show does nothing.
        if (!fadeOutObject)
        {
            return;
        }
        
        fadeOutObject.alpha = 0f;
        fadeOutObject.gameObject.SetActive(true);
        fadeOutObject.DOFade(1f, fadeDuration);
    }
    
    public void Hide()
    {
        fadeOutObject.gameObject.SetActive(false);
    }
    
    public void PassThankYouTextUp()
    {
    }
}
