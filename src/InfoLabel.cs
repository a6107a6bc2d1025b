using DG.Tweening;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class InfoLabel : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI infoDisplay;
    [SerializeField] private float fadeDuration;
    
    [SerializeField, Space(10)] private bool hideOnStart;
    
    private CanvasGroup canvasGroup;

    // Start is called before the first frame update
    void Start()
    {
        // With no text display the label turns itself off, and the other methods are never called.
        if (!infoDisplay)
        {
            gameObject.SetActive(false);
            return;
        }
        
        canvasGroup = GetComponent<CanvasGroup>();

        if (hideOnStart)
        {
            // Passing the text on display makes the text check in Hide match at startup, whatever
            // placeholder it holds, so the label fades out.
            Hide(infoDisplay.text);
        }
    }

    public void Show(string s)
    {
        // The new text replaces the old one, so Hide only works for whoever last called Show.
        infoDisplay.text = s;
        
        canvasGroup.DOFade(1f, fadeDuration);
    }

    public void Hide(string s)
    {
        // Comparo a string para permitir que o último hover dispare o fade out, então o display é limpo, e finaliza.
        if (infoDisplay.text != s)
            return;
        
        infoDisplay.text = "";
        
        canvasGroup.DOFade(0f, fadeDuration);
    }
}
