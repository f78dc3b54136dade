// Stand-in for UnityEngine.Transform and RectTransform: parent and children, local and world
// position, rotation and scale. A child's world position follows its parent's position, rotation
// and scale.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Transform GetChild(int index) => children[index];

        /// <summary>Setting the parent keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                else SceneManager.roots.Remove(gameObject);
                parentTransform = null;
                if (value != null) AttachTo(value);
                else if (!gameObject.isAsset) SceneManager.roots.Add(gameObject);
                position = world;
            }
        }

        internal void AttachTo(Transform newParent)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
        }

        public Vector3 position
        {
            get => parentTransform == null ? _localPosition : parentTransform.TransformPoint(_localPosition);
            set => _localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? _localRotation : parentTransform.rotation * _localRotation;
            set => _localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 lossyScale => parentTransform == null ? _localScale : Vector3.Scale(parentTransform.lossyScale, _localScale);

        public Vector3 up
        {
            get => rotation * Vector3.up;
            // Here up and right set only a turn about z, taken from the vector's x and y, dropping
            // any z part; Unity's setters rotate the axis onto the whole vector instead.
            set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg);
        }

        public Vector3 right
        {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg);
        }

        public void Rotate(Vector3 eulers) => _localRotation = _localRotation * Quaternion.Euler(eulers);

        public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }
    }

    public class RectTransform : Transform { }
}
