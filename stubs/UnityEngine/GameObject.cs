// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        /// <summary>
        /// Every object's transform is a RectTransform, as on a UI canvas.
        /// </summary>
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            EngineHost.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                (c as MonoBehaviour)?.Call("OnDisable");
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        internal List<T> GetComponentsOf<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found;
        }

        /// <summary>
        /// Awake runs here, as the engine runs it when a component is added.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.name = name;
            c.gameObject = this;
            components.Add(c);
            (c as MonoBehaviour)?.Call("Awake");
            return c;
        }
    }
}
