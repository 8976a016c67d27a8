// Stand-in for the Unity engine: a Transform. A child follows its parent's position; rotations are not passed down.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Vector3 localEulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

        // Setting the parent keeps the world position; null detaches.
        public Transform parent
        {
            get => _parent;
            set
            {
                var p = position;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = p;
            }
        }

        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
    }
}
