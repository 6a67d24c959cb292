// Stand-in for the Unity camera and 3D picking: Camera, Ray, Collider, BoxCollider, Physics.Raycast.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
        public static Camera current { get; private set; }
        /// <summary>
        /// A camera starts orthographic in this stub, unlike Unity, where a new camera is
        /// perspective.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;

        // screen point = world x,y; the ray goes along +z from the camera's depth
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);

        // The render step: OnWillRenderObject on the scripts of every enabled renderer in the main camera's view.
        internal static void Render()
        {
            var cam = main;
            if (!cam) return;
            current = cam;
            Vector3 c = cam.transform.position;
            float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
            foreach (var g in Engine.Live().ToArray())
            {
                if (!g.activeInHierarchy) continue;
                var r = g.GetComponent<Renderer>();
                if (r == null || !r.enabled) continue;
                Vector3 p = g.transform.position;
                if (Mathf.Abs(p.x - c.x) > w || Mathf.Abs(p.y - c.y) > h) continue;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                    if (mb.enabled && mb.awoken && !mb.destroyed) Engine.Call(mb, "OnWillRenderObject");
            }
            current = null;
        }
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get; set; }
        internal virtual bool Contains(Vector3 p) => false;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
        internal override bool Contains(Vector3 p)
        {
            Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(center, s);
            return Mathf.Abs(p.x - c.x) <= Mathf.Abs(size.x * s.x) / 2 && Mathf.Abs(p.y - c.y) <= Mathf.Abs(size.y * s.y) / 2;
        }
    }

    public static class Physics
    {
        // The ray hits the front-most enabled collider whose x,y box holds the ray's x,y.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // The ray's direction and maxDistance are ignored here, and distance can be negative
            // when the collider's z is below the origin's. Unity casts along the direction only up
            // to maxDistance.
            var col = Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
                .Where(c => c.enabled && c.Contains(ray.origin)).OrderBy(c => c.transform.position.z).FirstOrDefault();
            hitInfo = col == null ? default : new RaycastHit
            {
                collider = col,
                point = new Vector3(ray.origin.x, ray.origin.y, col.transform.position.z),
                distance = col.transform.position.z - ray.origin.z
            };
            return col != null;
        }
    }
}
