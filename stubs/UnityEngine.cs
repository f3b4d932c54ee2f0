// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems): not the engine,
// only the members this project's scripts call, and a host side (Engine_host) that does the engine's part:
// frames on simulated time, the scripts' Awake, OnEnable, Start and Update, a click on an active object,
// and the screen printed as text (the stand-in renderer). Sprites are blank placeholder art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A prefab here is a recipe: each Instantiate builds a new copy, active as the prefab is.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject prefab works here: for a component the cast gives null and this
            // line throws, while Unity's Instantiate also clones a component together with its
            // object.
            GameObject copy = (original as GameObject).recipe();
            copy.SetActive(true);
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            // Destroy takes effect at once here, marking the subtree and unlinking it, and a
            // component makes this cast throw; Unity delays destruction until the end of the
            // current frame and can remove a single component.
            GameObject go = (GameObject)obj;
            foreach (GameObject each in Engine_host.subtree(go))
            {
                each.destroyed = true;
            }
            go.transform.detach();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Func<GameObject> recipe;
        internal bool destroyed;
        private bool active = true;

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine_host.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine_host.refresh(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // A Transform added to a new object (a RectTransform) takes the place of its Transform.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            if (component is Transform)
            {
                components.Remove(transform);
                transform = component as Transform;
            }
            components.Add(component);
            Engine_host.refresh(this);
            return component;
        }

        // "root/child/child": active objects only; "name#k" is the k-th active sibling of that name.
        public static GameObject Find(string path)
        {
            IEnumerable<GameObject> level = Engine_host.roots;
            GameObject found = null;
            foreach (string part in path.Trim('/').Split('/'))
            {
                string[] name_and_index = part.Split('#');
                int index = name_and_index.Length > 1 ? int.Parse(name_and_index[1]) : 0;
                found = level.Where(go => go.activeSelf && go.name == name_and_index[0]).ElementAtOrDefault(index);
                if (found == null)
                {
                    return null;
                }
                level = found.transform.children.Select(child => child.gameObject);
            }
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Inactive and destroyed objects are included here, unlike Unity's
            // GetComponentsInChildren without arguments, which skips components on inactive
            // objects.
            return Engine_host.subtree(gameObject).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition;

        public void SetParent(Transform new_parent)
        {
            // The local position is left as it is; Unity's SetParent by default keeps the world
            // position and changes the local one instead.
            detach();
            parent = new_parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else
            {
                Engine_host.roots.Add(gameObject);
            }
            Engine_host.refresh(gameObject);
        }

        internal void detach()
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            else
            {
                Engine_host.roots.Remove(gameObject);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabled_now, started;

        public void Invoke(string method_name, float delay)
        {
            Engine_host.invokes.Add(Tuple.Create(this, method_name, Engine_host.time + delay));
        }

        public void CancelInvoke(string method_name)
        {
            Engine_host.invokes.RemoveAll(pending => pending.Item1 == this && pending.Item2 == method_name);
        }

        internal void call(string method_name)
        {
            MethodInfo method = GetType().GetMethod(method_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    /// <summary>
    /// Empty here, unlike Unity's Sprite, which carries texture, rectangle and pivot data.
    /// </summary>
    public class Sprite : Object
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages go to standard output here, where a test can capture them; Unity writes
            // them to its own console and log file.
            Console.WriteLine(message);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // Host side: what the game may load at this path.
        public static void register(string path, Func<GameObject> recipe)
        {
            GameObject prefab = new GameObject(path);
            prefab.transform.detach();
            prefab.recipe = recipe;
            prefabs[path] = prefab;
        }

        public static Object Load(string path)
        {
            GameObject prefab;
            return prefabs.TryGetValue(path, out prefab) ? prefab : null;
        }
    }

    // The engine's part, driven by the host program: never the wall clock.
    public static class Engine_host
    {
        public const float frame_seconds = 0.1f;

        public static float time { get; private set; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        private static List<Action> next_frame_actions = new List<Action>();

        public static void reset()
        {
            roots.Clear();
            invokes.Clear();
            next_frame_actions.Clear();
            time = 0f;
        }

        // Host side: runs an action at the start of the next frame.
        public static void on_next_frame(Action action)
        {
            next_frame_actions.Add(action);
        }

        public static void run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / frame_seconds)); i > 0; --i)
            {
                frame();
            }
        }

        public static void frame()
        {
            time += frame_seconds;
            List<Action> actions = next_frame_actions;
            next_frame_actions = new List<Action>();
            actions.ForEach(action => action());

            foreach (MonoBehaviour behaviour in roots.ToList().SelectMany(subtree).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!behaviour.enabled_now || !behaviour.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.call("Start");
                }
                behaviour.call("Update");
            }

            foreach (Tuple<MonoBehaviour, string, float> pending in invokes.Where(pending => pending.Item3 <= time).ToList())
            {
                invokes.Remove(pending);
                if (!pending.Item1.gameObject.destroyed)
                {
                    pending.Item1.call(pending.Item2);
                }
            }
        }

        // A click reaches the click handlers of an active object, as the event system's pointer does.
        public static bool click(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go == null)
            {
                return false;
            }
            foreach (IPointerClickHandler handler in go.components.OfType<IPointerClickHandler>().ToList())
            {
                handler.OnPointerClick(new PointerEventData());
            }
            return true;
        }

        // The stand-in renderer: each active object with its text; [click] marks what takes a click.
        public static string screen()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject root in roots)
            {
                print(root, roots, 0, screen);
            }
            return screen.ToString();
        }

        private static void print(GameObject go, List<GameObject> siblings, int depth, StringBuilder screen)
        {
            if (!go.activeSelf)
            {
                return;
            }
            List<GameObject> same_name = siblings.Where(each => each.activeSelf && each.name == go.name).ToList();
            screen.Append(' ', depth * 2).Append(go.name);
            if (same_name.Count > 1)
            {
                screen.Append('#').Append(same_name.IndexOf(go));
            }
            Text text = go.GetComponent<Text>();
            InputField field = go.GetComponent<InputField>();
            if (text != null || field != null)
            {
                screen.Append(": ").Append(text != null ? text.text : "[" + field.text + "]");
            }
            if (go.GetComponent<IPointerClickHandler>() != null)
            {
                screen.Append(" [click]");
            }
            screen.AppendLine();
            List<GameObject> children = go.transform.children.Select(child => child.gameObject).ToList();
            foreach (GameObject child in children)
            {
                print(child, children, depth + 1, screen);
            }
        }

        internal static IEnumerable<GameObject> subtree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(child => subtree(child.gameObject)));
        }

        // Awake once and OnEnable each time a script's object becomes active in the hierarchy.
        internal static void refresh(GameObject go)
        {
            foreach (GameObject each in subtree(go).ToList())
            {
                foreach (MonoBehaviour behaviour in each.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!each.activeInHierarchy)
                    {
                        behaviour.enabled_now = false;
                    }
                    else if (!behaviour.enabled_now)
                    {
                        behaviour.enabled_now = true;
                        if (!behaviour.awoken)
                        {
                            behaviour.awoken = true;
                            behaviour.call("Awake");
                        }
                        behaviour.call("OnEnable");
                    }
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
