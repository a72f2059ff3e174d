// Stand-in for the Unity engine (UnityEngine): only the members that the scripts in src/ call, and
// what the example needs to build a scene and run its coroutines. Nothing here draws anything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine {
    public class GameObject {
        readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public void SetActive(bool value) {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component {
            foreach (Component component in components) {
                if (component is T found) {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Coroutines run as the engine runs them: StartCoroutine goes up to the first yield, and the
    /// rest resumes only from RunCoroutines, the engine's frame loop, once the wait has passed.
    /// </summary>
    public class MonoBehaviour : Component {
        static readonly List<(IEnumerator routine, long due)> waiting = new List<(IEnumerator, long)>();
        static readonly Stopwatch clock = Stopwatch.StartNew();

        public static void print(object message) {
            Console.WriteLine(message);
        }

        public void StartCoroutine(IEnumerator routine) {
            Resume(routine);
        }

        static void Resume(IEnumerator routine) {
            if (routine.MoveNext()) {
                float seconds = (routine.Current as WaitForSeconds)?.seconds ?? 0;
                waiting.Add((routine, clock.ElapsedMilliseconds + (long)(seconds * 1000)));
            }
        }

        /// <summary>
        /// The engine's part: runs frames until no coroutine is left waiting.
        /// </summary>
        public static void RunCoroutines() {
            while (waiting.Count > 0) {
                Thread.Sleep(15); // one frame
                foreach (var ready in waiting.FindAll(w => w.due <= clock.ElapsedMilliseconds)) {
                    waiting.Remove(ready);
                    Resume(ready.routine);
                }
            }
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A blank placeholder: the example's sprites carry only a name.
    /// </summary>
    public class Sprite {
        public string name { get; set; }
    }
}
