// A plain stand-in of the Unity engine: the engine's loop, which the example and the tests call.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static Stopwatch clock = Stopwatch.StartNew();
        internal static double waited;

        /// <summary>
        /// The exceptions the handlers threw, each printed when it happened.
        /// </summary>
        public static List<Exception> Errors = new List<Exception>();

        /// <summary>
        /// A new program: an empty scene on a screen of that size, the clock at 0, PlayerPrefs
        /// read from the file and Random seeded (from the clock when no seed is given).
        /// </summary>
        public static void Reset(int width, int height, string prefsFile, int? seed = null)
        {
            objects.Clear();
            started.Clear();
            Errors.Clear();
            Camera.main = null;
            Social.localUser = new LocalUser();
            Screen.width = width;
            Screen.height = height;
            Input.deviceOrientation = DeviceOrientation.Portrait;
            Input.mousePosition = new Vector3();
            Random.random = seed.HasValue ? new System.Random(seed.Value) : new System.Random();
            PlayerPrefs.Load(prefsFile);
            waited = 0;
            clock.Restart();
        }

        /// <summary>
        /// Moves the clock on.
        /// </summary>
        public static void Wait(float seconds)
        {
            waited += seconds;
        }

        /// <summary>
        /// Keeps an object out of the scene, as a prefab: it is only copied by Instantiate.
        /// </summary>
        public static void Prefab(GameObject gameObject)
        {
            objects.Remove(gameObject);
        }

        /// <summary>
        /// One frame: Start once for each behaviour of an active object, in the order the objects
        /// were made, then FixedUpdate and Update.
        /// </summary>
        public static void Frame()
        {
            // An object that a Start shows is started in the same frame.
            for (bool starting = true; starting;)
            {
                starting = false;
                foreach (MonoBehaviour behaviour in Behaviours())
                    if (started.Add(behaviour))
                    {
                        Call(behaviour, "Start");
                        starting = true;
                    }
            }
            foreach (MonoBehaviour behaviour in Behaviours()) Call(behaviour, "FixedUpdate");
            foreach (MonoBehaviour behaviour in Behaviours()) Call(behaviour, "Update");
        }

        /// <summary>
        /// Sends a message (such as OnMouseDown) to every behaviour of the object.
        /// </summary>
        public static void Send(GameObject target, string message)
        {
            foreach (Component component in target.components.ToArray())
                if (component is MonoBehaviour behaviour) Call(behaviour, message);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.activeSelf)
                    foreach (Component component in gameObject.components)
                        if (component is MonoBehaviour behaviour && behaviour.enabled) behaviours.Add(behaviour);
            return behaviours;
        }

        /// <summary>
        /// Calls the handler of that name that takes no arguments, if the behaviour has one.
        /// </summary>
        public static void Call(MonoBehaviour behaviour, string method)
        {
            for (Type type = behaviour.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    Invoke(behaviour, info, null);
                    return;
                }
            }
        }

        /// <summary>
        /// Runs a handler; an exception is printed and the program goes on, as in the engine.
        /// </summary>
        public static object Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Console.WriteLine(e.InnerException);
                return null;
            }
        }
    }
}
