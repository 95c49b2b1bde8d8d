// Stand-in for UnityEngine.Transform, UnityEngine.RectTransform and UnityEngine.Space (Unity
// engine): the object tree (parent, ordered children, Find by path, sibling index) and position,
// rotation and scale as plain values; a RectTransform adds size and pivot.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum Space
    {
        Self
    }

    public class Transform : Component
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.parentValue != null)
                {
                    t = t.parentValue;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        internal Vector3 lossyScale
        {
            get { return (object)parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Quaternion rotation
        {
            get { return (object)parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = (object)parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 position
        {
            get { return (object)parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = (object)parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            Vector3 p = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>Moves the object under parent (last child), keeping its world place when
        /// worldPositionStays; activity changes call OnEnable/OnDisable.</summary>
        internal void SetParent(Transform parent, bool worldPositionStays)
        {
            if ((object)parent == (object)parentValue)
            {
                return;
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool was = gameObjectValue.activeInHierarchy;
            Attach(parent);
            if (worldPositionStays)
            {
                rotation = rot;
                position = pos;
                Vector3 ps = (object)parentValue == null ? Vector3.one : parentValue.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            Engine.ActiveChanged(gameObjectValue, was);
        }

        /// <summary>Links into the tree without any engine messages.</summary>
        internal void Attach(Transform parent)
        {
            if ((object)parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(gameObjectValue);
            }
            parentValue = parent;
            if ((object)parent != null)
            {
                parent.children.Add(this);
            }
            else if (!gameObjectValue.isAsset && !gameObjectValue.destroyed)
            {
                Engine.roots.Add(gameObjectValue);
            }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return children[index];
        }

        internal void SetSiblingIndex(int index)
        {
            // A root object keeps its place in this stub, whereas Unity reorders it among the
            // scene's root objects.
            if ((object)parentValue == null)
            {
                return;
            }
            parentValue.children.Remove(this);
            parentValue.children.Insert(Math.Max(0, Math.Min(index, parentValue.children.Count)), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        /// <summary>Finds a descendant by a path of child names ("A/B/C"), inactive ones too. On
        /// unwritten content a missing path is made of blank children, under unwritten objects only
        /// (a listed "(empty)" object, which the code fills, answers null as in Unity).</summary>
        public Transform Find(string n)
        {
            Transform found = FindExisting(n);
            if ((object)found == null && gameObjectValue.unwritten)
            {
                found = this;
                foreach (string part in n.Split('/'))
                {
                    if (part.Length > 0 && (object)found != null)
                    {
                        found = found.FindExisting(part) ?? (found.gameObjectValue.unwritten ? Engine.CreateBlank(part, found).transformComponent : null);
                    }
                }
            }
            return found;
        }

        internal Transform FindExisting(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in t.children)
                {
                    if (child.gameObjectValue.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if ((object)next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z), Space.Self);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(dir);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// This stub has no anchors: anchoredPosition is just localPosition's x and y, while Unity
        /// measures it from the anchor reference point.
        /// </summary>
        private Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>The object's rectangle around its pivot.</summary>
        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        /// <summary>Lower-left corner relative to the anchor.</summary>
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                Vector2 max = offsetMax;
                sizeDelta = max - value;
                anchoredPosition = value + Vector2.Scale(sizeDelta, pivot);
            }
        }

        /// <summary>Upper-right corner relative to the anchor.</summary>
        public Vector2 offsetMax
        {
            get { return offsetMin + sizeDelta; }
            set
            {
                Vector2 min = offsetMin;
                sizeDelta = value - min;
                anchoredPosition = min + Vector2.Scale(sizeDelta, pivot);
            }
        }
    }
}
