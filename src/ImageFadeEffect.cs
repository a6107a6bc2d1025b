/*
 * Fades the Image in from transparent or out to transparent with DOTween, and sets tweenComplete
 * when the tween ends so callers can poll it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ImageFadeEffect : MonoBehaviour
{
    [SerializeField] private float fadeInDuration;
    [SerializeField] private float fadeOutDuration;

    Image image;
    [HideInInspector] public bool tweenComplete;

    void OnEnable()
    {
        image = GetComponent<Image>();
    }

    public void FadeIn()
    {
        if (image == null)
            image = GetComponent<Image>();
        
        tweenComplete = false;        

        // The object is activated before the fade so the fade-in is visible.
        gameObject.SetActive(true);
        image.color = new Color(1f,1f,1f,0f);
        image?.DOFade(1f, fadeInDuration).OnComplete(()=> tweenComplete = true);
    }

    public void FadeOut()
    {
        tweenComplete = false;
        // Starts from opaque white whatever the current color is.
        image.color = Color.white;
        image?.DOFade(0f, fadeOutDuration).OnComplete(() =>
             {
                 tweenComplete = true;
                 // The object is deactivated only after the fade-out ends.
                 gameObject.SetActive(false);
             });
    }
}
