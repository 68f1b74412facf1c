// Stand-in for the Unity engine: renderers (Renderer, MeshRenderer, SkinnedMeshRenderer), meshes and
// MeshFilter. They hold what is set on them and draw nothing.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];

        public bool enabled { get; set; } = true;

        // Unity gives each renderer its own copies of its shared materials on first use of .material(s).
        bool m_Instanced;

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { m_Materials = new[] { value }; m_Instanced = false; }
        }

        public Material[] materials
        {
            get { Instance(); return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_Instanced = true; }
        }

        public Material material
        {
            get { Instance(); return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { m_Materials = new[] { value }; m_Instanced = true; }
        }

        void Instance()
        {
            if (m_Instanced) return;
            m_Instanced = true;
            for (int i = 0; i < m_Materials.Length; i++)
                if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
        }

    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;
        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
        /// <summary>
        /// Unlike Unity, which gives the renderer its own duplicate of the shared mesh on first use
        /// of mesh, this returns the same object as sharedMesh. It makes a new empty mesh only when
        /// none is set.
        /// </summary>
        public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } set { m_Mesh = value; } }
    }

    public sealed class Mesh : Object
    {
        /// <summary>
        /// These arrays are stored and handed back as the same instance, whereas Unity's mesh
        /// properties copy the array on every get and set.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Color[] colors { get; set; } = new Color[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            normals = new Vector3[0];
            triangles = new int[0];
            colors = new Color[0];
        }


        public void CombineMeshes(CombineInstance[] combine) => CombineMeshes(combine, true);

        // Appends every source mesh, its vertices taken through its transform.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices = true)
        {
            // Unlike Unity, this ignores mergeSubMeshes and subMeshIndex and combines only
            // vertices, uv and triangles. Normals and colors keep whatever the mesh held before.
            var verts = new System.Collections.Generic.List<Vector3>();
            var uvs = new System.Collections.Generic.List<Vector2>();
            var tris = new System.Collections.Generic.List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                int offset = verts.Count;
                foreach (Vector3 v in ci.mesh.vertices) verts.Add(useMatrices ? ci.transform.MultiplyPoint(v) : v);
                uvs.AddRange(ci.mesh.uv);
                foreach (int t in ci.mesh.triangles) tris.Add(t + offset);
            }
            vertices = verts.ToArray();
            uv = uvs.ToArray();
            triangles = tris.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }
}
