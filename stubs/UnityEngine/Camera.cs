// Stand-in for the Unity engine's Camera, Renderer, Collider, Ray, RaycastHit, ParticleSystem and the HideInInspector and RequireComponent attributes (own code, written from the game's calls).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public Matrix4x4 projectionMatrix;

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>The first enabled camera tagged MainCamera in the scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Scene.Live())
                    if (g.tag == "MainCamera" && g.activeInHierarchy)
                        foreach (Component c in g.components)
                            if (c is Camera && !c.destroyed && ((Camera)c).enabled) return (Camera)c;
                return null;
            }
        }

        // A pixel camera: screen pixel (x, y) looks at world (x, y) from the camera's position, along its forward axis.
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Field of view and projection are unused here, unlike Unity, which casts the ray
            // through the camera's projection.
            Vector3 origin = transform.position + new Vector3(position.x, position.y, 0);
            return new Ray(origin, transform.forward);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3(position.x, position.y, 0) + transform.forward * position.z;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public class Renderer : Component
    {
        Material materialValue;
        public bool enabled = true;

        public Material material
        {
            // A new material named after the object, unlike Unity, which copies the shared
            // material.
            get { if (materialValue == null) materialValue = new Material(gameObject.name); return materialValue; }
            set { materialValue = value; }
        }
    }

    /// <summary>A box around the object's position (one unit, or a BoxCollider's size), scaled with it.</summary>
    public class Collider : Component
    {
        internal Vector3 boxSize = Vector3.one;

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            // The box keeps to the world axes, unlike Unity's colliders, which turn with the
            // object's rotation.
            Vector3 half = Vector3.Scale(transform.lossyScale, boxSize) * 0.5f;
            Vector3 c = transform.position;
            float enter = 0f, exit = maxDistance;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - Math.Abs(half.x), c.y - Math.Abs(half.y), c.z - Math.Abs(half.z) };
            float[] hi = { c.x + Math.Abs(half.x), c.y + Math.Abs(half.y), c.z + Math.Abs(half.z) };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
                if (enter > exit) return false;
            }
            hitInfo.distance = enter;
            hitInfo.point = ray.GetPoint(enter);
            hitInfo.collider = this;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get { return boxSize; } set { boxSize = value; } }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>A particle system that plays for its duration from the moment it is enabled.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        double startedAt;

        internal override void OnEngineEnable() { startedAt = Time.clock; }

        /// <summary>
        /// withChildren is ignored and life ends with duration, unlike Unity, where looping or live
        /// particles keep the system alive.
        /// </summary>
        public bool IsAlive(bool withChildren) { return Time.clock - startedAt < duration - Time.Epsilon; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
