// Stand-in for Unity's Transform and RectTransform: parent, ordered children, local and world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var p = Quaternion.Inverse(rotation) * (point - position);
            var s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        /// <summary>Moves under the new parent, keeping the world position, rotation and scale unless told not to.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScl = new Vector3(ps.x == 0 ? scale.x : scale.x / ps.x, ps.y == 0 ? scale.y : scale.y / ps.y, ps.z == 0 ? scale.z : scale.z / ps.z);
            }
            if (newParent != null && newParent.gameObject.isAsset && !gameObject.isAsset) gameObject.MakeAsset();
            if (wasActive != gameObject.activeInHierarchy) GameObject.Propagate(gameObject, !wasActive);
        }

        /// <summary>
        /// A root transform is left where it is in this stub, while Unity moves it to the front of
        /// the scene's root objects.
        /// </summary>
        public void SetAsFirstSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }
    }

    public class RectTransform : Transform
    {
        Vector2 size;

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// The anchored position is just the local position here, ignoring the anchors, unlike
        /// Unity, which measures it from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// sizeDelta is the whole size in this stub and rect is built from it alone, whereas in
        /// Unity sizeDelta is added to the span between the anchors.
        /// </summary>
        public Vector2 sizeDelta { get { return size; } set { size = value; } }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(size, pivot); }
            set { var max = offsetMax; size = max - value; anchoredPosition = value + Vector2.Scale(size, pivot); }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(size, Vector2.one - pivot); }
            set { var min = offsetMin; size = value - min; anchoredPosition = min + Vector2.Scale(size, pivot); }
        }

        public Rect rect { get { return new Rect(-size.x * pivot.x, -size.y * pivot.y, size.x, size.y); } }
    }
}
