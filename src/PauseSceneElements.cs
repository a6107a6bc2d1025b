/*
 * Switches the pause menu between its main page, credits, controls and a confirmation overlay,
 * with a semi-transparent backdrop that fades in and out behind them. The credits, controls,
 * return and confirm methods turn the other panels off, so one page shows at a time. Backdrop
 * fades run as a coroutine, and CloseAll and OpenPause stop any running coroutine before starting
 * a new one. A separate master fade can darken the whole screen to black.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PauseSceneElements : MonoBehaviour
{
    [SerializeField] private GameObject pauseObjects;
    [SerializeField] private Image pauseFade;
    [SerializeField] private GameObject masterFadeObject;
    [SerializeField] private Image masterFade;
    [SerializeField] private AnimationCurve fadeCurve;
    [SerializeField] private GameObject creditsObject;
    [SerializeField] private GameObject controlsObject;
    [SerializeField] private GameObject confirmScreenObject;
    [SerializeField] private ConfirmOverlay confirmOverlay;
    [SerializeField] private EndGameManager endGameManager;
    /// <summary>
    /// Uses activeInHierarchy, so this is false whenever a parent is inactive, even if the overlay
    /// object itself is active.
    /// </summary>
    public bool IsOnConfirmOverlay => confirmScreenObject.activeInHierarchy;

    private void OnEnable()
    {
        // Enabling resets everything to closed: panels off, backdrop fading from its current color
        // to clear, and the master fade hidden.
        CloseAll();
        masterFadeObject.SetActive(false);
    }

    public void OpenPause()
    {
        pauseObjects.SetActive(true);
        // Fades the backdrop to 80% black over 0.44 s, starting from whatever color it currently
        // has. A fade still running is stopped first, so the two cannot fight.
        StopAllCoroutines();
        StartCoroutine(PauseFadeControll(0.44f, new Color(0f, 0f, 0f, 0.8f)));
    }

    public void OpenCredits()
    {
        creditsObject.SetActive(true);
        controlsObject.SetActive(false);
        pauseObjects.SetActive(false);
    }
    public void OpenControls()
    {
        creditsObject.SetActive(false);
        controlsObject.SetActive(true);
        pauseObjects.SetActive(false);
    }

    public void ReturnToPause()
    {
        creditsObject.SetActive(false);
        controlsObject.SetActive(false);
        pauseObjects.SetActive(true);
    }

    public void CloseAll()
    {
        pauseObjects.SetActive(false);
        creditsObject.SetActive(false);
        controlsObject.SetActive(false);
        confirmScreenObject.SetActive(false);
        StopAllCoroutines();
        StartCoroutine(PauseFadeControll(0.44f, Color.clear));
    }

    public void CloseConfirmScreen()
    {
        confirmScreenObject.SetActive(false);
    }

    public void OpenConfirmScreenQuitInterupt()
    {
        pauseObjects.SetActive(false);
        creditsObject.SetActive(false);
        controlsObject.SetActive(false);
        confirmScreenObject.SetActive(true);
        confirmOverlay.OpenQuitInterupt();
    }
    
    public void OpenConfirmScreenQuitFinal()
    {
        pauseObjects.SetActive(false);
        creditsObject.SetActive(false);
        controlsObject.SetActive(false);
        // The final quit prompt also hides the end-game screen, which the other confirm variants
        // leave alone.
        endGameManager.Hide();
        confirmScreenObject.SetActive(true);
        confirmOverlay.OpenQuitFinal();
    }

    public void OpenConfirmScreenRestart()
    {
        pauseObjects.SetActive(false);
        creditsObject.SetActive(false);
        controlsObject.SetActive(false);
        confirmScreenObject.SetActive(true);
        confirmOverlay.OpenRestart();
    }

    /// <summary>
    /// Fades the master overlay from transparent to black along fadeCurve. Nothing here hides
    /// it again. OnEnable is what deactivates it.
    /// </summary>
    public IEnumerator MasterDarkenMasterFade(float duration)
    {
        masterFadeObject.SetActive(true);
        masterFade.gameObject.SetActive(true);
        var initColor = Color.clear;
        var finalColor = Color.black;
        float t = 0f;
        while (t < 1f)
        {
            // fadeCurve reshapes the linear progress, so the easing is set in the inspector.
            masterFade.color = Color.Lerp(initColor, finalColor, fadeCurve.Evaluate(t));
            t += Time.deltaTime / duration;
            yield return null;
        }

        masterFade.color = finalColor;
    }
    private IEnumerator PauseFadeControll(float duration, Color finalColor)
    {
        pauseFade.gameObject.SetActive(true);
        // Starting from the current color lets a fade reverse partway without a jump, for example
        // when the menu is closed during the 0.44 s open fade.
        var initColor = pauseFade.color;
        var t = 0f;
        while (t < 1f)
        {
            pauseFade.color = Color.Lerp(initColor, finalColor, fadeCurve.Evaluate(t));
            t += Time.deltaTime / duration;
            yield return null;
        }

        // The loop exits with t just under 1, and the curve may not end at 1, so the target color
        // is forced here.
        pauseFade.color = finalColor;
        // Only a fade to clear deactivates the backdrop. Fading to the pause tint leaves it on.
        if (finalColor == Color.clear)
        {
            pauseFade.gameObject.SetActive(false);
        }
    }
}
