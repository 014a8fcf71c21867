// Stand-in for the Unity engine's player loop, Time, Input, Screen and Random. Host is the call with which
// the program that hosts the game builds a fresh scene and runs it for a span of time in fixed frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(float time, Action action, MonoBehaviour owner, string method)> timers = new List<(float, Action, MonoBehaviour, string)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;

        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            timers.Clear();
            frame = 0;
            Time.time = 0f;
            Input.Reset();
            Physics.Reset();
        }

        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? objects.FirstOrDefault(g => g.name == name);
        }

        public static void Run(float seconds)
        {
            // Each frame runs exactly one FixedUpdate pass and one Update pass, 0.02 seconds
            // apart, whereas in Unity a frame may run no fixed steps or several.
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--)
            {
                frame++;
                Time.time = frame * Time.fixedDeltaTime;
                Input.NextFrame();
                Tick("FixedUpdate");
                Physics.Step();
                Tick("Update");
                foreach (var timer in timers.Where(t => Reached(t.time)).ToList())
                {
                    timers.Remove(timer);
                    if (timer.owner == null || timer.owner.gameObject != null)
                    {
                        timer.action();
                    }
                }
                foreach (Coroutine coroutine in coroutines.ToList())
                {
                    if (!coroutine.owner.gameObject.activeInHierarchy)
                    {
                        coroutines.Remove(coroutine);
                    }
                    else if (coroutine.Due && coroutines.Contains(coroutine) && !coroutine.Step())
                    {
                        coroutines.Remove(coroutine);
                    }
                }
            }
        }

        static void Tick(string message)
        {
            List<Behaviour> behaviours = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            foreach (Behaviour behaviour in behaviours.Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (Behaviour behaviour in behaviours)
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, message);
                }
            }
        }

        internal static void Wake(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.Where(c => !c.awoken).ToList())
            {
                component.awoken = true;
                Call(component, "Awake");
            }
            foreach (Transform child in gameObject.transform.children.Where(c => c.gameObject.activeSelf).ToList())
            {
                Wake(child.gameObject);
            }
        }

        internal static bool Call(Component target, string name, object argument = null)
        {
            if (!methods.TryGetValue((target.GetType(), name), out MethodInfo method))
            {
                method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(target.GetType(), name)] = method;
            }
            if (method == null)
            {
                return false;
            }
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
            object result = null;
            Guard(() => (result = method.Invoke(target, arguments)) != null, target, name);
            if (result is IEnumerator routine)
            {
                ((MonoBehaviour)target).StartCoroutine(routine);
            }
            return true;
        }

        internal static bool Guard(Func<bool> action, Component target, string where)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Say(cause.GetType().Name + ": " + cause.Message + " (" + target.GetType().Name + "." + where + ")");
                return false;
            }
        }

        internal static void Send(GameObject gameObject, string message, object argument)
        {
            foreach (Component component in gameObject.components.ToList())
            {
                Call(component, message, argument);
            }
        }

        internal static void Later(float delay, Action action, MonoBehaviour owner = null, string method = null)
        {
            timers.Add((Time.time + delay, action, owner, method));
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            timers.RemoveAll(t => t.owner == owner && t.method == method);
        }

        internal static bool Pending(MonoBehaviour owner, string method) => timers.Any(t => t.owner == owner && t.method == method);

        internal static bool Reached(float time) => Time.time >= time - 0.001f;

        internal static void Say(string line) => Console.WriteLine(line);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// deltaTime always equals fixedDeltaTime, 0.02, here, whereas in Unity it is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> pressed = new HashSet<string>();
        static readonly HashSet<string> released = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();
        static HashSet<string> up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Returns the last value set, with no smoothing, while Unity's GetAxis eases keyboard and
        /// joystick axes toward their target.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        /// <summary>
        /// An unknown button name gives false here, whereas Unity throws ArgumentException for a
        /// button that is not set up in its Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
        public static bool GetMouseButton(int button) => GetButton("mouse " + button);
        public static bool GetMouseButtonDown(int button) => GetButtonDown("mouse " + button);
        public static bool GetMouseButtonUp(int button) => GetButtonUp("mouse " + button);

        /// <summary>
        /// The host's side: a button is named as the game reads it, a mouse button as "mouse N".
        /// </summary>
        public static void Press(string buttonName)
        {
            held.Add(buttonName);
            pressed.Add(buttonName);
        }

        public static void Release(string buttonName)
        {
            held.Remove(buttonName);
            released.Add(buttonName);
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void MoveMouse(float x, float y) => mousePosition = new Vector3(x, y, 0f);

        internal static void NextFrame()
        {
            down = new HashSet<string>(pressed);
            up = new HashSet<string>(released);
            pressed.Clear();
            released.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
            released.Clear();
            axes.Clear();
            NextFrame();
            MoveMouse(Screen.width / 2f, Screen.height / 2f);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float value => (float)random.NextDouble();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + value * (maxInclusive - minInclusive);
    }
}
