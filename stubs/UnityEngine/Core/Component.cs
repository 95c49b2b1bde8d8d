// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity engine): a part of a
// GameObject, with the GetComponent family forwarded to its object, and the enabled switch that
// calls OnEnable/OnDisable.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectValue;

        /// <summary>Awake has run (it runs once, when the object is first active).</summary>
        internal bool awoken;

        /// <summary>OnEnable has run and OnDisable has not run since.</summary>
        internal bool enableCalled;

        /// <summary>Part of unwritten content: its null serialized fields are filled before
        /// Awake.</summary>
        internal bool isContent;

        /// <summary>How many blank fills made this component (fills stop at a depth of 4).</summary>
        internal int fillDepth;

        /// <summary>Serialized fields its listing leaves None ("field=None"): never filled.</summary>
        internal string[] noneFields = new string[0];

        /// <summary>Start has run.</summary>
        internal bool started;

        public GameObject gameObject
        {
            get { return gameObjectValue; }
        }

        public Transform transform
        {
            get { return gameObjectValue.transformComponent; }
        }

        public override string name
        {
            get { return gameObjectValue.name; }
            set { gameObjectValue.name = value; }
        }

        public string tag
        {
            get { return gameObjectValue.tag; }
            set { gameObjectValue.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObjectValue.GetComponent<T>();
        }

        public bool TryGetComponent<T>(out T component)
        {
            return gameObjectValue.TryGetComponent(out component);
        }

        public T GetComponentInChildren<T>()
        {
            return gameObjectValue.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObjectValue.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObjectValue.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        /// <summary>Switching calls OnEnable/OnDisable while the object is active.</summary>
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledValue && (object)gameObjectValue != null && gameObjectValue.activeInHierarchy; }
        }
    }
}
