// Stand-in for the Unity engine's Physics, ForceMode, Rigidbody, AudioSource and Animation (own code, written from the game's calls).
namespace UnityEngine
{
    public enum ForceMode { Impulse }

    /// <summary>The physics settings: gravity is kept (there is no physics world to pull on).</summary>
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    /// <summary>
    /// A body keeps its settings and the impulses it was given. There is no physics world (no table,
    /// walls or gravity here), so a body keeps the pose that code gives it.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity = velocity + force; }
        public void AddTorque(Vector3 torque, ForceMode mode) { if (!isKinematic) angularVelocity = angularVelocity + torque; }
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
    }

    /// <summary>A sound source: no audio device, it keeps its settings.</summary>
    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
    }

    /// <summary>Plays named clips: there is no animation data, so nothing moves.</summary>
    public class Animation : Behaviour
    {
        public void Play(string animation) { }
    }
}
