// A plain stand-in for the hosts: the Unity player, which lays out the build list's scenes and runs
// them frame by frame, and the Android side of com.unity3d.player.UnityPlayer, its currentActivity and
// UnitySendMessage. The host (example/) fills the build list and the input, then runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityPlayer
    {
        /// <summary>
        /// Time.time moves by this step each frame.
        /// </summary>
        public const float frameStep = 0.02f;

        /// <summary>
        /// The build list: each scene's name, and how the host lays out its objects (null for none).
        /// </summary>
        public static (string name, Action layout)[] scenes;

        public static int width = 1920;
        public static int height = 1080;
        public static DeviceOrientation orientation;

        /// <summary>
        /// The key down, and the click in pixels from the top left, for the next frame only.
        /// </summary>
        public static KeyCode? keyDown;
        public static Vector3? click;

        public static AndroidJavaObject currentActivity;

        internal static readonly List<GameObject> objects = new List<GameObject>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float due;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static int frames;

        /// <summary>
        /// A new player: no objects, no coroutines, time 0, a new activity, and PlayerPrefs read again.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            frames = 0;
            Time.time = 0;
            Application.loadedLevel = 0;
            orientation = DeviceOrientation.Unknown;
            keyDown = null;
            click = null;
            currentActivity = new AndroidJavaObject();
            PlayerPrefs.Reload();
        }

        /// <summary>
        /// One frame: Start for the behaviours that have not started, Update and OnGUI for the others,
        /// then the coroutines whose wait has passed.
        /// </summary>
        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(behaviour => behaviour.started))
            {
                Call(behaviour, "Update");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(behaviour => behaviour.started))
            {
                Call(behaviour, "OnGUI");
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.gameObject.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (routine.due <= Time.time)
                {
                    Step(routine);
                }
            }
            keyDown = null;
            click = null;
            Time.time = ++frames * frameStep;
        }

        /// <summary>
        /// Calls the method on every live behaviour, e.g. OnApplicationPause(true) or OnApplicationQuit.
        /// </summary>
        public static void Broadcast(string method, params object[] args)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Call(behaviour, method, args);
            }
        }

        /// <summary>
        /// The activity's way back: calls the method on the named live object's behaviours, with the
        /// text when it takes one string, without it when it takes none.
        /// </summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.Log("UnitySendMessage: no object named " + objectName);
                return;
            }
            bool received = false;
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            {
                received |= Call(behaviour, methodName, message) || Call(behaviour, methodName);
            }
            if (!received)
            {
                Debug.Log("UnitySendMessage: " + objectName + " has no method " + methodName);
            }
        }

        /// <summary>
        /// Calls a method, public or not, that takes these arguments; false when there is none. As in
        /// Unity, an exception in it is logged and play goes on.
        /// </summary>
        internal static bool Call(MonoBehaviour target, string method, params object[] args)
        {
            MethodInfo found = target.GetType()
                .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(candidate => candidate.Name == method
                    && candidate.GetParameters().Select(parameter => parameter.ParameterType)
                        .SequenceEqual(args.Select(arg => arg.GetType())));
            if (found == null)
            {
                return false;
            }
            try
            {
                found.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("exception in " + target.GetType().Name + "." + method + ": " + e.InnerException.Message);
            }
            return true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Step(new Routine { owner = owner, steps = steps });
        }

        /// <summary>
        /// Runs the coroutine to its next yield, and keeps it until its WaitForSeconds has passed.
        /// </summary>
        private static void Step(Routine routine)
        {
            routines.Remove(routine);
            try
            {
                if (!routine.steps.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log("exception in a coroutine of " + routine.owner.GetType().Name + ": " + e.Message);
                return;
            }
            routine.due = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(routine);
        }

        /// <summary>
        /// The live behaviours, read as they stand when the enumeration starts; one that ends on the way
        /// is skipped.
        /// </summary>
        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject live in objects.ToArray())
            {
                foreach (MonoBehaviour behaviour in live.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!live.destroyed)
                    {
                        yield return behaviour;
                    }
                }
            }
        }
    }
}
