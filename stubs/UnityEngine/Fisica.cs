// Stand-in for Unity's physics and rendering components (the engine is not rebuilt here).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public void AddForce(Vector3 force) { throw new System.NotImplementedException(); }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public Transform transform;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Material : Object
    {
        internal Vector2 desplazamiento;
        public void SetTextureOffset(string propertyName, Vector2 offset) { desplazamiento = offset; }
    }

    public struct Ray { }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { throw new System.NotImplementedException(); }
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask) { throw new System.NotImplementedException(); }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { throw new System.NotImplementedException(); }
    }
}
