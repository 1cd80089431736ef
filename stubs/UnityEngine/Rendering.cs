// Stand-in for Unity's rendering types (Renderer, MeshRenderer, SkinnedMeshRenderer, Material, Texture, Mesh, MeshFilter, CombineInstance): data holders and a visibility test, no drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name; mainTexture = source.mainTexture;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0f; }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color v; return colors.TryGetValue(propertyName, out v) ? v : default(Color); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        bool ownsMaterial;

        // Reading gives this renderer its own copy of the shared material, as in Unity.
        public Material material
        {
            get
            {
                if (!ownsMaterial || shared == null)
                {
                    shared = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material();
                    ownsMaterial = true;
                }
                return shared;
            }
            set { shared = value; ownsMaterial = true; }
        }

        internal override void OnCloned() { ownsMaterial = false; }

        // The object's box: its position, with the lossy scale as size.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        // Enabled, on an active object, and its bounds' centre inside some enabled camera's view.
        public bool isVisible
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return false;
                Vector3 c = transform.position;
                foreach (Camera cam in Object.FindObjectsOfType<Camera>())
                    if (cam.enabled && cam.Sees(c)) return true;
                return false;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        int[] tris = new int[0];

        public Mesh() { }

        // Like Unity, the arrays are copied in and out.
        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = value != null ? (Vector3[])value.Clone() : new Vector3[0]; } }
        public int[] triangles { get { return (int[])tris.Clone(); } set { tris = value != null ? (int[])value.Clone() : new int[0]; } }
        public int vertexCount { get { return verts.Length; } }

        public void RecalculateNormals() { }

        // Concatenates the instances' vertices (moved by each transform matrix) and triangles.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
        {
            var v = new List<Vector3>();
            var t = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                int b = v.Count;
                foreach (Vector3 p in ci.mesh.verts) v.Add(useMatrices ? ci.transform.MultiplyPoint3x4(p) : p);
                foreach (int i in ci.mesh.tris) t.Add(i + b);
            }
            verts = v.ToArray();
            tris = t.ToArray();
        }

        internal Mesh Copy() { return new Mesh { name = name + " Instance", verts = verts, tris = tris }; }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class MeshFilter : Component
    {
        Mesh current;
        bool owns;

        public Mesh sharedMesh { get { return current; } set { current = value; owns = false; } }

        // Reading gives this filter its own copy of a shared mesh, as in Unity.
        public Mesh mesh
        {
            get
            {
                if (current != null && !owns) { current = current.Copy(); owns = true; }
                return current;
            }
            set { current = value; owns = true; }
        }

        internal override void OnCloned() { owns = false; }
    }
}
