// Stand-ins for the outside services the scripts call: Unity's audio mixer and UI button (parts of the
// Unity engine, which is not rebuilt), the Unity Ads service (an ad service is not rebuilt) and the
// Fisheye image effect of Unity's standard assets (an image effect is the renderer's). Each keeps only
// the state that the scripts and the host read.
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>The host's press: it reaches the listeners only while the button is shown.</summary>
        public void Press()
        {
            if (gameObject.activeInHierarchy) onClick.Invoke();
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (var call in listeners) call(); }
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>Initialize loads one ad (none without a game id); Show plays it at once and uses it up.</summary>
    public static class Advertisement
    {
        static bool loaded;

        public static void Initialize(string gameId) { loaded = !string.IsNullOrEmpty(gameId); }

        public static bool IsReady() { return loaded; }

        public static void Show(ShowOptions options)
        {
            var result = loaded ? ShowResult.Finished : ShowResult.Failed;
            loaded = false;
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class Fisheye : UnityEngine.MonoBehaviour { }
}
