// Stand-in for the Unity engine: objects, game objects, components and scripts, with Instantiate and
// Destroy as the scripts use them. No Unity runs here; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies the game object with its children and scripts. References inside the copied hierarchy
        // point at the copies; lists and arrays are copied, so no mutable state is shared.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            // Only a game object can be the original here, so a component passed in fails this
            // cast. Unity instead clones that component's game object and returns the copied
            // component.
            foreach (Transform t in ((GameObject)original).transform.Hierarchy())
            {
                map[t.gameObject] = (Object)t.gameObject.MemberwiseClone();
                foreach (Component c in t.gameObject.components)
                {
                    map[c] = (Object)c.MemberwiseClone();
                }
            }
            foreach (Object copy in map.Values)
            {
                for (Type type = copy.GetType(); type != typeof(object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every instance field, private or not, is carried over to the copy, where
                        // Unity copies only serialized fields.
                        field.SetValue(copy, CopyValue(field.GetValue(copy), map));
                    }
                }
            }
            var clone = (GameObject)map[original];
            clone.name += "(Clone)";
            clone.asset = clone.keep = false;
            clone.transform.parent = null;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            var scripts = new List<MonoBehaviour>();
            foreach (Object copy in map.Values)
            {
                if (copy is GameObject g)
                {
                    g.destroyed = false;
                    GameObject.all.Add(g);
                }
                if (copy is MonoBehaviour script)
                {
                    script.awoken = script.started = false;
                    scripts.Add(script);
                }
            }
            Engine.Awake(scripts);
            return clone;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (value is IDictionary dictionary)
            {
                var copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in dictionary)
                {
                    copy[entry.Key] = entry.Value;
                }
                return copy;
            }
            return value;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            // Only game objects can be destroyed in this stub, so a component fails the cast,
            // whereas Unity's Destroy removes just that component.
            Engine.Destroy((GameObject)obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).transform.root.gameObject.keep = true;
        }

        // The components of this type, enabled or not, on the scene's objects.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.Scene().SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        // asset: a prefab or Resources asset, outside the scene; keep: survives scene loads.
        internal bool asset, keep, destroyed;

        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        // A prefab: a game object outside the scene that Instantiate copies.
        public static GameObject Asset(string name)
        {
            return new GameObject(name) { asset = true };
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        // The live objects of the loaded scene, those kept from earlier scenes and clones; not assets.
        internal static IEnumerable<GameObject> Scene()
        {
            return all.Where(g => !g.transform.root.gameObject.asset);
        }

        public static GameObject Find(string name)
        {
            return Scene().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null here, the same as a tag no object carries, unlike Unity,
            // which throws for a tag missing from its tag list.
            return Scene().FirstOrDefault(g => g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    // Scripts get Awake, Start, Update, LateUpdate, OnTriggerEnter and OnCollisionEnter by name.
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Invoke(this, methodName));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }
}
