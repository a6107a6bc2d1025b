/*
 * Plays through the game in one coroutine: the language menu unless a selection was already
 * confirmed, then for each client in list order a bell, the client's fade-in and a random card
 * dealt by DeckManager, waiting until SelectOption records a choice before fading the client out,
 * and finally the end screen. currentClient and currentCardData hold the reading in progress for
 * other components. Restart and Quit each darken the master fade before reloading the active scene
 * or quitting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game: the language menu, then one card reading per client in order, then the end
/// screen. Card reads the current client and card data from here.
/// </summary>
public class InkDirector : MonoBehaviour
{
    /// <summary>
    /// Static, so after a reload they keep the last reading's values until the loop assigns new
    /// ones.
    /// </summary>
    public static ClientData currentClient;
    public static TarotCardData currentCardData;

    [SerializeField] private List<ClientData> clients;
    [SerializeField] private float timeBetweenClients;
    [SerializeField] private float masterFadeDuration;

    [Header("References")]
    [SerializeField] private LanguageController languageController;
    [SerializeField] private BackgroundObjects backgroundObjects;
    [SerializeField] private ImageFadeEffect clientImage;
    [SerializeField] private HistoryManager historyManager;
    [SerializeField] private DeckManager deckManager;
    [SerializeField] private EndGameManager endGameManager;
    [SerializeField] private PauseSceneElements pauseSceneElements;

    /// <summary>
    /// Cleared before each deal and set by SelectOption; the loop waits on it.
    /// </summary>
    private bool optionChosen;

    private void Start()
    {
        StartCoroutine(GameRoutine());
    }

    private IEnumerator GameRoutine()
    {
        // After a restart the language is already chosen, so the menu is skipped.
        if (LanguageConfig.selectionConfirm)
        {
            languageController.QuickHideMenus();
        }
        else
        {
            StartCoroutine(languageController.ShowButtons());
            yield return new WaitUntil(() => LanguageConfig.selectionConfirm);
        }

        foreach (var client in clients)
        {
            currentClient = client;
            // Room objects stay non-interactive from the bell until the chosen option, then are
            // enabled again during the pause between clients.
            backgroundObjects.BackgroundIsInteractible = false;
            backgroundObjects.RingBell();

            clientImage.GetComponent<Image>().sprite = client.image;
            clientImage.FadeIn();
            yield return new WaitUntil(() => clientImage.tweenComplete);
            historyManager.AddLine(TMProUtilities.ColorText(client.ClientName, client.clientColor));

            currentCardData = client.GetRandomCard();
            optionChosen = false;
            // ExplainCard() only creates the iterator here; its body, which adds the card name to
            // the history, runs when DeckManager enumerates it.
            deckManager.Setup(currentCardData, SelectOption, ExplainCard());
            yield return new WaitUntil(() => optionChosen);

            deckManager.TurnOffFadeout();
            clientImage.FadeOut();
            backgroundObjects.BackgroundIsInteractible = true;
            yield return new WaitForSeconds(timeBetweenClients);
        }

        endGameManager.Show();
    }

    private IEnumerator ExplainCard()
    {
        historyManager.AddLine(currentCardData.screenCardName);
        yield break;
    }

    private void SelectOption(int index)
    {
        // The index comes from the deck and selects from currentCardData.options; it is stored
        // under the client and card names and its text goes to the history.
        ChoicesManager.SaveChoice(currentClient.name, currentCardData.name, index);
        historyManager.AddLine(currentCardData.options[index].text);
        optionChosen = true;
    }

    public void Restart()
    {
        StartCoroutine(RestartRoutine());
    }

    private IEnumerator RestartRoutine()
    {
        yield return pauseSceneElements.MasterDarkenMasterFade(masterFadeDuration);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Quit()
    {
        StartCoroutine(QuitRoutine());
    }

    private IEnumerator QuitRoutine()
    {
        // The music fade starts at once and runs alongside the screen fade of the same duration.
        BGMPlayer.instance.FadeStopMusic(masterFadeDuration);
        yield return pauseSceneElements.MasterDarkenMasterFade(masterFadeDuration);
        Application.Quit();
    }
}
