/*
 * Keeps itself across scene loads and moves to the next scene in build order: it fades the image
 * to opaque, loads the scene asynchronously, waits one more frame, then fades the image out. A
 * shared done flag, set by each tween's completion callback, holds the coroutine at each wait.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TransitionCanvas : MonoBehaviour {

    [SerializeField]
    private RawImage fadeImage;

    [SerializeField]
    private float fadeDuration;

    private bool done = false;

	private void Awake () {
        DontDestroyOnLoad(gameObject);
    }

    public void LoadNextScene() {

        int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;

        StartCoroutine(LoadSequence(currentSceneIndex + 1));
    }

    private IEnumerator LoadSequence(int index) {

        // Reset first, since an earlier run leaves the flag true and the wait would pass at once.
        this.done = false;

        Color newColor = this.fadeImage.color;
        newColor.a = 1;
        this.fadeImage.DOColor(newColor, this.fadeDuration).OnComplete(() => {
            this.done = true;
        });

        yield return new WaitUntil(() => {
            return this.done;
        });   

        AsyncOperation operation = SceneManager.LoadSceneAsync(index);
        while(!operation.isDone) {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();

        this.done = false;
        
        this.fadeImage.DOFade(0f, this.fadeDuration).OnComplete(() => {
            this.done = true;
        });

        yield return new WaitUntil(() => {
            return this.done;
        });
    }
}
