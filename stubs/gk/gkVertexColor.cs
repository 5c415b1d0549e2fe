// Replacement for the gk framework's gkVertexColor, written from this project's callers: a copy of the object's mesh coloured VertexColor x Intensity.
using UnityEngine;

public class gkVertexColor : MonoBehaviour
{
    [SerializeField] Color m_oVertexColor = Color.white;
    [SerializeField] float m_fIntensity = 1f;
    Mesh m_rOriginalMesh;
    Mesh m_oMeshInstance;

    public Color VertexColor { get { return m_oVertexColor; } set { m_oVertexColor = value; ApplyColor(); } }
    public float Intensity { get { return m_fIntensity; } set { m_fIntensity = value; ApplyColor(); } }

    public Mesh MeshInstance
    {
        get
        {
            if (m_oMeshInstance == null) ResetInstance();
            return m_oMeshInstance;
        }
    }

    public void ResetInstance()
    {
        MeshFilter l_rMeshFilter = GetComponent<MeshFilter>();
        if (l_rMeshFilter == null) return;
        if (m_rOriginalMesh == null) m_rOriginalMesh = l_rMeshFilter.sharedMesh;
        if (m_rOriginalMesh == null) return;
        // The name holds "Instance" so the mesh users edit it in place instead of copying it again.
        m_oMeshInstance = gkMeshCopyUtility.CopyMesh(m_rOriginalMesh);
        m_oMeshInstance.name = m_rOriginalMesh.name + " Instance";
        l_rMeshFilter.sharedMesh = m_oMeshInstance;
        ApplyColor();
    }

    void Awake()
    {
        ApplyColor();
    }

    void ApplyColor()
    {
        Mesh l_rMesh = MeshInstance;
        if (l_rMesh == null) return;
        Color l_oColor = m_oVertexColor * m_fIntensity;
        l_oColor.a = m_oVertexColor.a;
        Color[] l_oColors = new Color[l_rMesh.vertices.Length];
        for (int i = 0; i < l_oColors.Length; i++) l_oColors[i] = l_oColor;
        l_rMesh.colors = l_oColors;
    }
}
