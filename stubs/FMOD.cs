// Stand-in for the FMOD audio engine and its Unity integration: no sound is made. It keeps each event
// instance's state and writes a line to the log for each one-shot, each instance started, stopped,
// paused or released, each bus volume and each parameter set. It is not FMOD.
using System;
using UnityEngine;

namespace FMOD
{
    public enum RESULT { OK, ERR_INVALID_HANDLE }
}

namespace FMOD.Studio
{
    public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

    /// <summary>A default instance has no handle, so every call on it is refused.</summary>
    public struct EventInstance
    {
        internal class State
        {
            public string path;
            public float volume = 1f;
        }

        internal State state;

        RESULT Log(string what)
        {
            if (state == null) return RESULT.ERR_INVALID_HANDLE;
            Debug.Log($"FMOD: {state.path} {what}");
            return RESULT.OK;
        }

        public RESULT start() => Log("started");
        public RESULT stop(STOP_MODE mode) => Log("stopped");
        public RESULT setPaused(bool paused) => Log(paused ? "paused" : "unpaused");

        public RESULT release()
        {
            var result = Log("released");
            state = null;
            return result;
        }

        public RESULT getVolume(out float volume)
        {
            volume = state?.volume ?? 0f;
            return state == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setVolume(float volume)
        {
            if (state == null) return RESULT.ERR_INVALID_HANDLE;
            state.volume = volume;
            return RESULT.OK;
        }
    }

    public struct Bus
    {
        internal string path;

        public RESULT setVolume(float volume)
        {
            Debug.Log($"FMOD: {path} volume {volume}");
            return RESULT.OK;
        }
    }

    public struct System
    {
        public RESULT setParameterByName(string name, float value, bool ignoreseekspeed = false)
        {
            Debug.Log($"FMOD: parameter {name} = {value}");
            return RESULT.OK;
        }
    }
}

namespace FMODUnity
{
    using FMOD.Studio;

    public static class RuntimeManager
    {
        public static FMOD.Studio.System StudioSystem => new FMOD.Studio.System();

        public static void PlayOneShot(string path, Vector3 position = default) => Debug.Log($"FMOD: one-shot {path}");

        public static EventInstance CreateInstance(string path) => new EventInstance { state = new EventInstance.State { path = path } };

        public static Bus GetBus(string path) => new Bus { path = path };
    }

    [AttributeUsage(AttributeTargets.Field)] public class EventRefAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class ParamRefAttribute : Attribute { }
}
