// Stand-in for Unity's 2D physics queries: a point test against the boxes of enabled BoxCollider2D on active objects.
namespace UnityEngine
{
    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

    }

    public static class Physics2D
    {
        /// <summary>The first box of a masked layer holding the origin (the game casts with no direction).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            foreach (var go in GameObject.all.ToArray())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.components)
                {
                    if (!(c is BoxCollider2D box) || !box.enabled) continue;
                    Vector2 centre = box.transform.position + (Vector3)box.offset;
                    var scale = box.transform.lossyScale;
                    float halfW = Mathf.Abs(box.size.x * scale.x) / 2, halfH = Mathf.Abs(box.size.y * scale.y) / 2;
                    if (Mathf.Abs(origin.x - centre.x) <= halfW && Mathf.Abs(origin.y - centre.y) <= halfH)
                        return new RaycastHit2D { collider = box };
                }
            }
            return new RaycastHit2D();
        }
    }

    public struct LayerMask
    {
        /// <summary>The layer names of the game's project settings.</summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "board" };

        public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) { int layer = NameToLayer(n); if (layer >= 0) mask |= 1 << layer; }
            return mask;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>()) if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        /// <summary>Screen and world coordinates are the same here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }
}
