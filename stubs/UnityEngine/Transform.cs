// Stand-in for the engine's Transform: a parent, children, local position, scale and rotation.
// World position and scale follow the parents; rotation is kept but not applied to children.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Re-parenting updates both sides' child lists through parent_raw, then recomputes
    /// localPosition and localScale from saved world values; localRotation stays untouched, unlike
    /// Unity, whose parent setter also keeps world rotation.
    /// </summary>
    public class Transform : Component
    {
        Transform parent_value;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parent_value; }
            set
            {
                // Keeps the world position and scale, as the engine does.
                Vector3 world_position = position;
                Vector3 world_scale = lossyScale;
                parent_raw(value);
                position = world_position;
                Vector3 parent_scale = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(divide(world_scale.x, parent_scale.x), divide(world_scale.y, parent_scale.y), divide(world_scale.z, parent_scale.z));
            }
        }

        internal void parent_raw(Transform value)
        {
            if (parent_value != null) parent_value.children.Remove(this);
            parent_value = value;
            if (value != null) value.children.Add(this);
        }

        public Vector3 lossyScale
        {
            get { return parent_value == null ? localScale : Vector3.Scale(parent_value.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parent_value == null ? localPosition : parent_value.position + Vector3.Scale(parent_value.lossyScale, localPosition); }
            set
            {
                if (parent_value == null) { localPosition = value; return; }
                Vector3 d = value - parent_value.position;
                Vector3 s = parent_value.lossyScale;
                localPosition = new Vector3(divide(d.x, s.x), divide(d.y, s.y), divide(d.z, s.z));
            }
        }

        static float divide(float a, float b) { return b == 0f ? a : a / b; }
    }
}
