// Stand-in for Unity's scene manager and video player; it is not Unity. A host registers what
// builds each scene (SceneManager.Register, the stand-in's own); a load happens at the start of the
// next frame, destroys every root object not kept by DontDestroyOnLoad and builds the new scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<(int index, AsyncOperation operation)> pending = new List<(int, AsyncOperation)>();
        static int activeIndex = -1;

        public static void Register(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static Scene GetActiveScene() => new Scene { buildIndex = activeIndex };

        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var operation = new AsyncOperation();
            pending.Add((sceneBuildIndex, operation));
            return operation;
        }

        internal static void LoadPending()
        {
            foreach (var (index, operation) in pending.ToList())
            {
                pending.RemoveAt(0);
                foreach (var root in GameObject.all.Where(g => g.transform.parent == null && !g.keep).ToList()) Object.Destroy(root);
                activeIndex = index;
                GameObject.hold = true;
                scenes[index]();
                GameObject.hold = false;
                foreach (var root in GameObject.all.Where(g => g.transform.parent == null).ToList()) root.Refresh();
                operation.isDone = true;
            }
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    /// <summary>Plays its clip in frame time and raises loopPointReached when it has played.</summary>
    public class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public VideoClip clip;
        public double time;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        private void Update()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (time < clip.length) return;
            isPlaying = false;
            loopPointReached?.Invoke(this);
        }
    }
}
