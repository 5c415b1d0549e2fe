// Stand-in for Unity's Mesh: vertex data (read as copies, as Unity does), bounds and normals computed for real.
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_oVertices = new Vector3[0], m_oNormals = new Vector3[0];
        Vector2[] m_oUv = new Vector2[0];
        Color[] m_oColors = new Color[0];
        int[] m_oTriangles = new int[0];

        public Vector3[] vertices { get { return (Vector3[])m_oVertices.Clone(); } set { m_oVertices = (Vector3[])(value ?? new Vector3[0]).Clone(); } }
        public Vector3[] normals { get { return (Vector3[])m_oNormals.Clone(); } set { m_oNormals = (Vector3[])(value ?? new Vector3[0]).Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_oUv.Clone(); } set { m_oUv = (Vector2[])(value ?? new Vector2[0]).Clone(); } }
        public Color[] colors { get { return (Color[])m_oColors.Clone(); } set { m_oColors = (Color[])(value ?? new Color[0]).Clone(); } }
        /// <summary>
        /// The indices are stored without checking them against the vertex count, while Unity
        /// rejects triangles that reference vertices out of range.
        /// </summary>
        public int[] triangles { get { return (int[])m_oTriangles.Clone(); } set { m_oTriangles = (int[])(value ?? new int[0]).Clone(); } }
        /// <summary>
        /// Bounds change here only through RecalculateBounds, Clear or assignment, while Unity
        /// recomputes them itself when triangles are assigned.
        /// </summary>
        public Bounds bounds { get; set; }

        public void Clear()
        {
            m_oVertices = new Vector3[0]; m_oNormals = new Vector3[0]; m_oUv = new Vector2[0]; m_oColors = new Color[0]; m_oTriangles = new int[0];
            bounds = new Bounds(Vector3.zero, Vector3.zero);
        }

        public void RecalculateBounds()
        {
            if (m_oVertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Vector3 l_oMin = m_oVertices[0], l_oMax = m_oVertices[0];
            foreach (var v in m_oVertices) { l_oMin = Vector3.Min(l_oMin, v); l_oMax = Vector3.Max(l_oMax, v); }
            bounds = new Bounds((l_oMin + l_oMax) * 0.5f, l_oMax - l_oMin);
        }

        public void RecalculateNormals()
        {
            var l_oNormals = new Vector3[m_oVertices.Length];
            for (int i = 0; i + 2 < m_oTriangles.Length; i += 3)
            {
                int a = m_oTriangles[i], b = m_oTriangles[i + 1], c = m_oTriangles[i + 2];
                Vector3 l_oFace = Vector3.Cross(m_oVertices[b] - m_oVertices[a], m_oVertices[c] - m_oVertices[a]);
                l_oNormals[a] += l_oFace; l_oNormals[b] += l_oFace; l_oNormals[c] += l_oFace;
            }
            for (int i = 0; i < l_oNormals.Length; i++) l_oNormals[i] = l_oNormals[i].normalized;
            m_oNormals = l_oNormals;
        }

        internal static Mesh Copy(Mesh source, string name) => new Mesh
        {
            name = name, m_oVertices = source.m_oVertices, m_oNormals = source.m_oNormals, m_oUv = source.m_oUv,
            m_oColors = source.m_oColors, m_oTriangles = source.m_oTriangles, bounds = source.bounds
        };
    }
}
