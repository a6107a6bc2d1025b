/*
 * Plays the attached video while fading the optional overlay image to transparent. When the video
 * reaches its end, it asks the transition canvas to load the next scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

[RequireComponent(typeof(VideoPlayer))]
public class SplashScreenManager : MonoBehaviour
{

    [SerializeField] private RawImage fadeImage;
    [SerializeField] private float fadeDuration;
    [SerializeField] private TransitionCanvas transitionCanvas;
    
    private VideoPlayer videoPlayer;
    // Start is called before the first frame update
    void Start()
    {
        

        videoPlayer = GetComponent<VideoPlayer>();
        if (fadeImage)
        {
            fadeImage.DOFade(0, fadeDuration);
        }
        
        videoPlayer.Play();
        // loopPointReached fires when playback reaches the end of the clip.
        videoPlayer.loopPointReached += EndReached;
    }

    private void EndReached(VideoPlayer vp)
    {
        transitionCanvas.LoadNextScene();
    }
}
