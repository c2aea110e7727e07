// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own host API, for the example and the tests: it does what the engine does
    /// by itself (frames, input, loading) and clears the world between tests.
    /// </summary>
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<AsyncOperation> pending = new List<AsyncOperation>();

        public static bool quitRequested => Application.quitRequested;

        /// <summary>
        /// One frame: last frame's loads finish, then Start for new behaviours, Update, the
        /// coroutines, and the tweens.
        /// </summary>
        public static void Step(float deltaTime = FrameTime)
        {
            Time.deltaTime = deltaTime;
            (Input.pressedNow, Input.pressedNext) = (Input.pressedNext, Input.pressedNow);
            Input.pressedNext.Clear();
            AsyncOperation[] loads = pending.ToArray();
            pending.Clear();
            foreach (AsyncOperation load in loads)
            {
                load.Finish();
            }
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    live.AddRange(go.GetComponentsOf<MonoBehaviour>());
                }
            }
            foreach (MonoBehaviour b in live)
            {
                if (!b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            live.RemoveAll(b => !b.gameObject.activeInHierarchy);
            live.ForEach(b => b.Call("Update"));
            live.ForEach(b => b.RunCoroutines());
            DOTween.Step(deltaTime);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            {
                Step();
            }
        }

        /// <summary>
        /// Down during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Input.pressedNext.Add(key);
        }

        public static void PressMouseButton(int button)
        {
            Input.pressedNext.Add(button);
        }

        /// <summary>
        /// Sends OnApplicationPause to every behaviour, as when the app loses or gets back focus.
        /// </summary>
        public static void SetPaused(bool paused)
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.GetComponentsOf<MonoBehaviour>().ForEach(b => b.Call("OnApplicationPause", paused));
            }
        }

        /// <summary>
        /// Destroys every object (OnDestroy runs) and forgets input, loads, tweens, scene and quit.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour b in go.GetComponentsOf<MonoBehaviour>())
                {
                    b.Call("OnDestroy");
                }
                go.components.ForEach(c => c.destroyed = true);
                go.destroyed = true;
            }
            objects.Clear();
            pending.Clear();
            Input.pressedNow.Clear();
            Input.pressedNext.Clear();
            Input.mousePosition = default;
            Time.deltaTime = FrameTime;
            Application.quitRequested = false;
            SceneManager.Reset();
            DOTween.KillAll();
        }
    }
}
