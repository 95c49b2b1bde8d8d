// Stand-in for the Unity engine's 3-D scene parts that scripts switch and query: Camera, Canvas,
// Renderer/MeshRenderer/SpriteRenderer, Animator, Animation, ParticleSystem, Collider/BoxCollider,
// Physics and RaycastHit. Nothing is drawn or simulated: states are plain values, a camera
// projects points with its transform and field of view, rays hit nothing (the 3-D scenes'
// geometry is art that is not part of the code), and trigger boxes only send their messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }

        public float fieldOfView { get; set; } = 60f;

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        /// <summary>The first enabled camera tagged "MainCamera" in the scene.</summary>
        public static Camera main
        {
            get
            {
                GameObject go = StandIn.Engine.FindInScene(o => o.tag == "MainCamera" && o.GetComponent<Camera>() is Camera c && c.enabled);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>Screen pixels (origin bottom left) and the depth in front of the
        /// camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float z = p.z == 0 ? 1e-5f : p.z;
            return new Vector3(Screen.width / 2f + p.x * f / z, Screen.height / 2f + p.y * f / z, p.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }

    public class Canvas : Behaviour
    {
        public int targetDisplay { get; set; }
    }

    public class Renderer : Component
    {
        private Material ownMaterial;

        /// <summary>The renderer's own material, made on first use.</summary>
        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material { name = name + " (Instance)" }); }
            set { ownMaterial = value; }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public enum LODFadeMode
    {
        CrossFade
    }

    public struct LOD
    {
        public Renderer[] renderers;
    }

    /// <summary>A new group has the engine's three default levels.</summary>
    public class LODGroup : Component
    {
        private LOD[] lods = new LOD[3];

        public LODFadeMode fadeMode { get; set; }

        public LOD[] GetLODs()
        {
            return (LOD[])lods.Clone();
        }

        public void SetLODs(LOD[] lods)
        {
            this.lods = (LOD[])lods.Clone();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;

        public bool IsName(string name)
        {
            return stateName == name;
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    /// <summary>Holds the state last played; it has no clips (the animation is art).</summary>
    public class Animator : Behaviour
    {
        private string state;

        public float speed { get; set; } = 1f;

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { stateName = state };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new AnimatorClipInfo[0];
        }
    }

    public class Animation : Behaviour
    {
        /// <summary>There is no default clip to play.</summary>
        public bool Play()
        {
            return false;
        }
    }

    public enum ParticleSystemTriggerEventType
    {
        Enter = 2,
        Exit = 3
    }

    public class ParticleSystem : Component
    {
        /// <summary>No particles are simulated.</summary>
        public int GetSafeTriggerParticlesSize(ParticleSystemTriggerEventType type)
        {
            return 0;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    /// <summary>A box (center and size in the object's space, rotation left out) that sends
    /// the trigger messages: see Physics.SimulateTriggers.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.TransformPoint(center);
            Vector3 b = other.transform.TransformPoint(other.center);
            Vector3 sa = Vector3.Scale(size, transform.lossyScale);
            Vector3 sb = Vector3.Scale(other.size, other.transform.lossyScale);
            return Math.Abs(a.x - b.x) * 2 <= Math.Abs(sa.x) + Math.Abs(sb.x)
                && Math.Abs(a.y - b.y) * 2 <= Math.Abs(sa.y) + Math.Abs(sb.y)
                && Math.Abs(a.z - b.z) * 2 <= Math.Abs(sa.z) + Math.Abs(sb.z);
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public float distance { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>Pairs of a trigger box and a box it overlaps since the last step.</summary>
        private static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>
        /// The physics step's trigger messages: each active trigger box that starts, keeps or
        /// stops overlapping another active box of another object sends OnTriggerEnter,
        /// OnTriggerStay or OnTriggerExit (with the other collider) to the scripts of both
        /// objects. The rigidbody the engine also asks for is part of the models' art, so any
        /// box takes part.
        /// </summary>
        internal static void SimulateTriggers()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject root in StandIn.Engine.roots)
            {
                foreach (BoxCollider box in root.GetComponentsInChildren<BoxCollider>())
                {
                    boxes.Add(box);
                }
            }
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (BoxCollider trigger in boxes.Where(b => b.isTrigger))
            {
                foreach (BoxCollider other in boxes)
                {
                    if (other.gameObject != trigger.gameObject && trigger.Overlaps(other))
                    {
                        now.Add((trigger, other));
                    }
                }
            }
            foreach ((BoxCollider, BoxCollider) pair in touching.ToArray())
            {
                if (!now.Contains(pair))
                {
                    touching.Remove(pair);
                    if (pair.Item1 != null && pair.Item2 != null)
                    {
                        Notify(pair, "OnTriggerExit");
                    }
                }
            }
            foreach ((BoxCollider, BoxCollider) pair in now)
            {
                Notify(pair, touching.Add(pair) ? "OnTriggerEnter" : "OnTriggerStay");
            }
        }

        private static void Notify((BoxCollider trigger, BoxCollider other) pair, string message)
        {
            foreach (MonoBehaviour script in pair.trigger.gameObject.GetComponents<MonoBehaviour>())
            {
                StandIn.Engine.Send(script, message, pair.other);
            }
            foreach (MonoBehaviour script in pair.other.gameObject.GetComponents<MonoBehaviour>())
            {
                StandIn.Engine.Send(script, message, pair.trigger);
            }
        }

        /// <summary>There is no geometry to hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }
}
