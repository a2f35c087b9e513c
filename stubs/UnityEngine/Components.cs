// Stand-in for Unity's built-in components (Camera, Rigidbody, colliders and plain physics, Renderer, TextMesh,
// Canvas, AudioSource) and assets (Material, Texture, AudioClip). Nothing is drawn; a sound played is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f, fieldOfView = 60f;

        public static Camera main { get { return Engine.All<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

        // World units per screen pixel at a depth of z in front of the camera (rotation is not applied).
        float UnitsPerPixel(float z)
        {
            return (orthographic ? 2f * orthographicSize : 2f * z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f)) / Screen.height;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float k = UnitsPerPixel(d.z);
            return new Vector3(d.x / k + Screen.width / 2f, d.y / k + Screen.height / 2f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = UnitsPerPixel(position.z);
            return transform.position + new Vector3((position.x - Screen.width / 2f) * k, (position.y - Screen.height / 2f) * k, position.z);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        [NonSerialized] internal bool mbStopped;
        [NonSerialized] internal HashSet<Collider> mInside = new HashSet<Collider>();
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The body's position is tested as a single point against an axis-aligned box centred on
        /// the transform and scaled by lossyScale, so rotation is ignored and there is no center
        /// offset, unlike Unity, where a BoxCollider has a center and turns with its transform.
        /// </summary>
        internal bool Contains(Vector3 point)
        {
            Vector3 d = point - transform.position, s = transform.lossyScale;
            return Math.Abs(d.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(d.y) <= Math.Abs(size.y * s.y) / 2 && Math.Abs(d.z) <= Math.Abs(size.z * s.z) / 2;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }
        public Collision(Collider other) { gameObject = other.gameObject; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        // A body falls and moves by its velocity; entering a trigger box sends OnTriggerEnter, entering a solid box
        // sends OnCollisionEnter once and stops the body there. Kinematic bodies move by their transform.
        internal static void Step(float dt)
        {
            Rigidbody[] bodies = Engine.All<Rigidbody>().ToArray();
            foreach (Rigidbody rb in bodies.Where(b => !b.isKinematic && !b.mbStopped))
            {
                // Gravity is added to each non-kinematic body that has not stopped, unlike Unity,
                // where a Rigidbody's useGravity can switch it off; this stub has no such switch.
                rb.velocity += gravity * dt;
                rb.transform.position += rb.velocity * dt;
            }
            foreach (Rigidbody rb in bodies)
                foreach (BoxCollider box in Engine.All<BoxCollider>())
                {
                    if (rb.mbDestroyed || box.gameObject == rb.gameObject || !box.Contains(rb.transform.position))
                    {
                        rb.mInside.Remove(box);
                        continue;
                    }
                    if (!rb.mInside.Add(box)) continue;
                    if (box.isTrigger) Engine.Send(rb.gameObject, "OnTriggerEnter", box);
                    else if (!rb.isKinematic && !rb.mbStopped)
                    {
                        rb.mbStopped = true;
                        rb.velocity = Vector3.zero;
                        Engine.Send(rb.gameObject, "OnCollisionEnter", new Collision(box));
                    }
                }
        }
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material mMaterial;
        public Material material { get { return mMaterial ?? (mMaterial = new Material()); } }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        float mfVolume = 1f;

        public float volume { get { return mfVolume; } set { mfVolume = Math.Clamp(value, 0f, 1f); } }

        public void Play()
        {
            if (!mute) Debug.Log("sound " + clip.name + (loop ? " (loop)" : ""));
        }

        /// <summary>
        /// volumeScale is ignored here and only the clip name is printed, unlike Unity, where it
        /// scales this shot's loudness.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!mute) Debug.Log("sound " + clip.name);
        }
    }
}
