// Stand-in for the Unity engine, not Unity: the list of live objects and the frame loop that runs
// the scripts in Unity's order of events. These, the host's input in Input.cs, Animator.AddEvent
// (a clip's animation event) and RenderTexture.image (in place of pixels) are the stand-in's only
// members that Unity lacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    /// <summary>The live objects in the order they were made, and their behaviours in the order they were added.</summary>
    public static class SceneObjects
    {
        public static readonly List<GameObject> gameObjects = new List<GameObject>();
        public static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        public static GameObject Find(string name) => gameObjects.Find(o => o.name == name);

        internal static IEnumerable<T> Active<T>() => gameObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
    }
}

namespace UnityEngine.PlayerLoop
{
    public static class FrameLoop
    {
        /// <summary>One frame is this long in real time.</summary>
        public const float frameTime = 1f / 60;
        public static int frame { get; private set; }
        /// <summary>Set by Application.Quit: the host stops running frames.</summary>
        public static bool quit { get; internal set; }

        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static List<Coroutine> endOfFrame = new List<Coroutine>();
        static readonly HashSet<(CharacterController, BoxCollider)> touching = new HashSet<(CharacterController, BoxCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Prints a line with the real time of the frame.</summary>
        public static void Print(string line) => Console.WriteLine($"[{frame * frameTime,7:0.00}] {line}");

        /// <summary>Empties the scene and sets the engine back as it is when the game starts.</summary>
        public static void Reset()
        {
            SceneObjects.gameObjects.Clear();
            SceneObjects.behaviours.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            endOfFrame.Clear();
            touching.Clear();
            Input.keysDown.Clear();
            Input.keysHeld.Clear();
            Input.mouseX = Input.mouseY = 0;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            frame = 0;
            quit = false;
        }

        public static void Step()
        {
            frame++;
            Time.deltaTime = frameTime * Time.timeScale;
            Triggers();
            foreach (var behaviour in SceneObjects.behaviours.ToList())
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            foreach (var behaviour in SceneObjects.behaviours.ToList())
                if (Runs(behaviour) && behaviour.started) Call(behaviour, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.done && !c.atEndOfFrame && c.sinceFrame < frame && (c.secondsLeft -= Time.deltaTime) <= 1e-5f) Advance(c);
            Render();
            var due = endOfFrame;
            endOfFrame = new List<Coroutine>();
            foreach (var c in due)
                if (!c.done) Advance(c);
            // Only game objects are removed: destroying a component or any other object leaves it
            // in place in this stub, while Unity removes it. Removal also waits until after
            // rendering and the end-of-frame coroutines, whereas Unity finishes destroying before
            // rendering.
            foreach (var obj in toDestroy)
                if (obj is GameObject gameObject)
                {
                    gameObject.destroyed = true;
                    SceneObjects.gameObjects.Remove(gameObject);
                }
            if (toDestroy.Count > 0) EndCoroutinesOfInactive();
            toDestroy.Clear();
            Input.keysDown.Clear();
            Input.mouseX = Input.mouseY = 0;
        }

        static bool Runs(Behaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static void Triggers()
        {
            var controllers = SceneObjects.Active<CharacterController>().Where(c => c.enabled).ToList();
            var triggers = SceneObjects.Active<BoxCollider>().Where(b => b.enabled && b.isTrigger).ToList();
            touching.RemoveWhere(pair => !controllers.Contains(pair.Item1) || !triggers.Contains(pair.Item2));
            foreach (var controller in controllers)
                foreach (var trigger in triggers)
                {
                    bool overlap = Overlap(controller.min, controller.max, trigger.min, trigger.max);
                    string message = overlap ? touching.Add((controller, trigger)) ? "OnTriggerEnter" : "OnTriggerStay"
                        : touching.Remove((controller, trigger)) ? "OnTriggerExit" : null;
                    if (message == null) continue;
                    // Only the trigger's behaviours get the message, with the controller as the
                    // argument. Unity also sends trigger messages to the scripts on the
                    // controller's object.
                    foreach (var behaviour in trigger.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, message, controller);
                }
        }

        static bool Overlap(Vector3 min, Vector3 max, Vector3 otherMin, Vector3 otherMax)
        {
            for (int axis = 0; axis < 3; axis++)
                if (max[axis] < otherMin[axis] || otherMax[axis] < min[axis]) return false;
            return true;
        }

        /// <summary>Each active camera draws its view through the OnRenderImage of its object's behaviours.</summary>
        static void Render()
        {
            foreach (var camera in SceneObjects.Active<Camera>().Where(c => c.enabled).ToList())
            {
                var source = new RenderTexture { name = camera.name, image = "view of " + camera.name };
                // A camera without a target gets a texture here so the drawn line can be read. In
                // Unity a null targetTexture stays null and the camera draws to the screen.
                camera.targetTexture ??= new RenderTexture { name = camera.name };
                var effects = camera.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled && Method(b.GetType(), "OnRenderImage") != null).ToList();
                if (effects.Count == 0) Graphics.Blit(source, camera.targetTexture);
                // Every effect gets the same source and target here, whereas Unity chains a
                // camera's effects, passing each one's output to the next.
                foreach (var effect in effects) Call(effect, "OnRenderImage", source, camera.targetTexture);
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }

        /// <summary>Calls a message by name, private ones too; what it throws is printed, and the frame goes on.</summary>
        internal static object Call(Behaviour behaviour, string name, params object[] args)
        {
            var method = Method(behaviour.GetType(), name);
            if (method == null) return null;
            try
            {
                return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Print($"{e.InnerException.GetType().Name} in {behaviour.GetType().Name}.{name}: {e.InnerException.Message}");
                return null;
            }
        }

        internal static Coroutine StartCoroutine(Behaviour owner, IEnumerator routine, string name)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine, name = name };
            if (routine == null) return coroutine;
            if (!owner.gameObject.activeInHierarchy)
            {
                Print($"{owner.GetType().Name}: a coroutine can't be started on the inactive {owner.name}");
                return coroutine;
            }
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(Behaviour owner, string name)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && c.name == name).ToList()) End(c);
        }

        internal static void EndCoroutinesOfInactive()
        {
            foreach (var c in coroutines.Where(c => !c.owner.gameObject.activeInHierarchy).ToList()) End(c);
        }

        static void End(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        /// <summary>Runs the coroutine up to its next yield.</summary>
        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Print($"{e.GetType().Name} in {c.owner.GetType().Name} coroutine: {e.Message}");
                more = false;
            }
            if (!more)
            {
                End(c);
                return;
            }
            c.sinceFrame = frame;
            c.atEndOfFrame = c.routine.Current is WaitForEndOfFrame;
            c.secondsLeft = c.routine.Current is WaitForSeconds wait ? wait.seconds : 0;
            if (c.atEndOfFrame) endOfFrame.Add(c);
        }
    }
}
