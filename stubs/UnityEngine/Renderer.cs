// Stand-in for Unity's Renderer and MeshRenderer: enabled and a material, its own copy once `material` is read.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        bool m_bOwnMaterial;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; m_bOwnMaterial = false; } }
        public Material material
        {
            get
            {
                if (!m_bOwnMaterial)
                {
                    m_Material = m_Material is null ? new Material() : new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    m_bOwnMaterial = true;
                }
                return m_Material;
            }
            set { m_Material = value; m_bOwnMaterial = true; }
        }
    }

    public class MeshRenderer : Renderer { }
}
