/*
 * Opens one confirmation panel in one of three modes by choosing which confirm and cancel buttons
 * are visible. Restart and the interrupting quit pair with the pause cancel button, while the
 * final quit pairs with the end-game cancel button. Every method sets all five buttons, so nothing
 * shown by an earlier mode stays visible.
 */
using UnityEngine;

public class ConfirmOverlay : MonoBehaviour
{
    [SerializeField] private GameObject restartButton;
    [SerializeField] private GameObject quitButtonFinal;
    [SerializeField] private GameObject quitButtonInterupt;
    [SerializeField] private GameObject cancelButtonPause;
    [SerializeField] private GameObject cancelButtonEndGame;
    [SerializeField] private GameObject mainPanel;

    public void OpenRestart()
    {
        restartButton.SetActive(true);
        quitButtonFinal.SetActive(false);
        quitButtonInterupt.SetActive(false);
        cancelButtonPause.SetActive(true);
        cancelButtonEndGame.SetActive(false);
        mainPanel.SetActive(true);
    }

    public void OpenQuitFinal()
    {
        restartButton.SetActive(false);
        quitButtonFinal.SetActive(true);
        quitButtonInterupt.SetActive(false);
        cancelButtonPause.SetActive(false);
        cancelButtonEndGame.SetActive(true);
        mainPanel.SetActive(true);
    }

    public void OpenQuitInterupt()
    {
        restartButton.SetActive(false);
        quitButtonFinal.SetActive(false);
        quitButtonInterupt.SetActive(true);
        cancelButtonPause.SetActive(true);
        cancelButtonEndGame.SetActive(false);
        mainPanel.SetActive(true);
    }
}
