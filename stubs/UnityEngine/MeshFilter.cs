// Stand-in for Unity's MeshFilter: holds a mesh; `mesh` gives the filter its own copy first.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        bool m_bOwnMesh;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_bOwnMesh = false; } }
        public Mesh mesh
        {
            get
            {
                if (!m_bOwnMesh)
                {
                    m_Mesh = m_Mesh is null ? new Mesh() : Mesh.Copy(m_Mesh, m_Mesh.name + " Instance");
                    m_bOwnMesh = true;
                }
                return m_Mesh;
            }
            set { m_Mesh = value; m_bOwnMesh = true; }
        }
    }
}
