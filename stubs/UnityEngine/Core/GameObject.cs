// Stand-in for UnityEngine.GameObject (Unity engine): name, tag, active state, the component list
// (AddComponent/GetComponent and their variants) and the scene-wide Find/FindWithTag.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal bool activeSelfValue = true;

        /// <summary>Stands for scene or prefab content that is not written (see Engine).</summary>
        internal bool unwritten;

        /// <summary>A prefab held by a bundle: outside the scene, never woken, only copied.</summary>
        internal bool isAsset;

        /// <summary>Set by DontDestroyOnLoad on a root.</summary>
        internal bool keepOnLoad;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool rectTransform, bool isAsset = false)
        {
            this.name = name;
            this.isAsset = isAsset;
            transformComponent = rectTransform ? new RectTransform() : new Transform();
            transformComponent.gameObjectValue = this;
            components.Add(transformComponent);
            if (!isAsset)
            {
                Engine.roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return transformComponent; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transformComponent; (object)t != null; t = t.parentValue)
                {
                    if (!t.gameObjectValue.activeSelfValue)
                    {
                        return false;
                    }
                }
                return !isAsset && !destroyed;
            }
        }

        /// <summary>Activating wakes and enables the tree's components; deactivating disables them
        /// and stops their coroutines.</summary>
        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfValue = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Engine.AddComponent(this, typeof(T), false);
        }

        public T GetComponent<T>()
        {
            Component found = GetComponent(typeof(T));
            return found == null ? default(T) : (T)(object)found;
        }

        /// <summary>On unwritten content a missing engine component (Text, Button...) is added
        /// blank.</summary>
        public Component GetComponent(Type type)
        {
            Component found = Find(type);
            // Unity's GetComponent gives null for a missing component. Here that holds only for
            // written content or types CanAddBlank refuses; otherwise the caller gets a newly
            // added component rather than null.
            if ((object)found == null && unwritten && Engine.CanAddBlank(type))
            {
                found = Engine.AddComponent(this, type, true);
            }
            return found;
        }

        public bool TryGetComponent<T>(out T component)
        {
            Component found = Find(typeof(T));
            component = (object)found == null ? default(T) : (T)(object)found;
            return (object)found != null;
        }

        internal Component Find(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(list, false);
            return list.ToArray();
        }

        /// <summary>Searches the active part of the tree; on unwritten content an engine component
        /// missing on this object is that of its child named after the type (made blank if
        /// missing), as a button's label is its "Text" child.</summary>
        public T GetComponentInChildren<T>()
        {
            List<T> list = new List<T>();
            // This branch runs before the activity check that CollectInChildren makes, so on
            // unwritten content an inactive object still yields the named child's component, where
            // Unity returns null for an object that is not active.
            if (unwritten && Engine.CanAddBlank(typeof(T)) && (object)Find(typeof(T)) == null)
            {
                return (T)(object)transformComponent.Find(typeof(T).Name).gameObjectValue.GetComponent(typeof(T));
            }
            CollectInChildren(list, true);
            if (list.Count > 0)
            {
                return list[0];
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            CollectInChildren(list, false);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transformComponent; (object)t != null; t = t.parentValue)
            {
                if (t.gameObjectValue.activeInHierarchy)
                {
                    Component found = t.gameObjectValue.Find(typeof(T));
                    if ((object)found != null)
                    {
                        return (T)(object)found;
                    }
                }
            }
            return default(T);
        }

        private void Collect<T>(List<T> list, bool firstOnly)
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    list.Add(t);
                    if (firstOnly)
                    {
                        return;
                    }
                }
            }
        }

        private void CollectInChildren<T>(List<T> list, bool firstOnly)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            Collect(list, firstOnly);
            foreach (Transform child in transformComponent.children)
            {
                if (firstOnly && list.Count > 0)
                {
                    return;
                }
                child.gameObjectValue.CollectInChildren(list, firstOnly);
            }
        }

        /// <summary>Finds an active object by name, or by a path from a root ("A/B").</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                foreach (GameObject root in Engine.roots.ToArray())
                {
                    if (root.activeSelf && !root.destroyed && root.name == path.Substring(0, slash))
                    {
                        Transform t = root.transformComponent.FindExisting(path.Substring(slash + 1));
                        if ((object)t != null && t.gameObjectValue.activeInHierarchy)
                        {
                            return t.gameObjectValue;
                        }
                    }
                }
                return null;
            }
            return Engine.FindInScene(go => go.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // No tag list is checked here, so an undefined tag searches like any other, unlike
            // Unity, which throws UnityException for a tag not defined in the project.
            return Engine.FindInScene(go => go.tag == tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }
}
