// Stand-in for the engine's cameras, colliders and ray casts. The camera maps screen pixels to
// world units as the game's own screen_position_to_local_position does, and a ray looks along z:
// it hits the enabled box collider of an active object whose world box holds that point, the one
// nearest the camera (smallest z).
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Ray(Vector3 origin) { this.origin = origin; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float unit = 640f / Screen.width;
            return new Ray(new Vector3((position.x - Screen.width / 2) * unit, (position.y - Screen.height / 2) * unit, 0));
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                if (!go.in_scene || !go.activeInHierarchy) continue;
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled) continue;
                Vector3 scale = go.transform.lossyScale;
                Vector3 centre = go.transform.position + Vector3.Scale(box.center, scale);
                float half_x = System.Math.Abs(box.size.x * scale.x) / 2f;
                float half_y = System.Math.Abs(box.size.y * scale.y) / 2f;
                if (System.Math.Abs(ray.origin.x - centre.x) <= half_x && System.Math.Abs(ray.origin.y - centre.y) <= half_y && centre.z < nearest)
                {
                    nearest = centre.z;
                    hit.collider = box;
                }
            }
            return hit.collider != null;
        }
    }
}
