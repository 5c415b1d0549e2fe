/*
 * Represents one bay of a surface: its length, its bracing flags, an outline polygon in its own
 * local plane, and an arc pillar child for every bay after the first on the Right surface.
 * Initialize stores the owning surface and the index, creates or removes the pillar, places it,
 * and rebuilds the polygon. OnUpdatePlacement repeats only the placement and polygon steps after
 * the bay's position or length has changed. The polygon's top corners come from raycasting up to
 * the surface's perimeter, so the surface polygon must be current before either call.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/Surface/Bay/BuildingSurfaceBay")]
public class BuildingSurfaceBay : MonoBehaviour
{
    #region Constants
    /// <summary>
    /// Only bays of this surface can carry an arc pillar.
    /// </summary>
    const ESurface mc_eArcPillarSurfaceAnchor = ESurface.Right;
    #endregion

    #region Parameters
    /// <summary>
    /// Set by BuildingSurfaceBays before OnUpdatePlacement. It sets the polygon's width along the
    /// bay's local x.
    /// </summary>
    public float bayLength;
    /// <summary>
    /// Bracing fields are not serialized, so BuildingSurfaceBays reassigns them on every bay
    /// update.
    /// </summary>
    bool m_bBraced;
    EBracedBayType m_eBracedBayType;
    #endregion

    #region Data
    [HideInInspector] [SerializeField] gkPolygon2DWithTransform m_oPolygon;
    #endregion

    #region References
    [SerializeField] [HideInInspector] BuildingArcPillarMeshInstance m_rArcPillarMeshInstance;
    [HideInInspector] [SerializeField] BuildingSurface m_rSurface;
    #endregion

    #region Indexers
    [HideInInspector] [SerializeField] int m_iBayIndex;
    #endregion

    public int BayIndex { get { return m_iBayIndex; } }

    public BuildingSurface Surface { get { return m_rSurface; } }
    public bool Braced
    {
        get { return m_bBraced; }
        set { m_bBraced = value; }
    }

    public EBracedBayType BracedBayType
    {
        get { return m_eBracedBayType; }
        set { m_eBracedBayType = value; }
    }

    public gkPolygon2DWithTransform Polygon { get { return m_oPolygon; } }

    public void Initialize(int a_iIndex, BuildingSurface a_rSurface)
    {
        m_rSurface = a_rSurface;
        m_iBayIndex = a_iIndex;
        UpdateArcPillarCreation(a_iIndex);
        UpdateArcPillarPlacement();
        UpdatePolygon();
    }

    public void OnUpdatePlacement()
    {
        UpdateArcPillarPlacement();
        UpdatePolygon();
    }

    void OnDrawGizmosSelected()
    {
        DisplayPolygonGizmos();
    }

    void DisplayPolygonGizmos()
    {
        if (m_oPolygon != null)
        {
            m_oPolygon.DisplayLinesGizmos(Color.red);
        }
    }

    void UpdateArcPillarCreation(int a_iIndex)
    {
        // Example: on the Right surface, bays 1 to n get a pillar and bay 0 does not. On any other
        // surface, an existing pillar is destroyed.
        bool bShouldCreateArcPillar = m_rSurface.surface == mc_eArcPillarSurfaceAnchor && a_iIndex > 0;
        if(bShouldCreateArcPillar)
        {
            if (m_rArcPillarMeshInstance == null)
            {
                CreateArcPillar();
            }

            // Runs both for an existing pillar and for one just created.
            m_rArcPillarMeshInstance.UpdateCreation();
        }
        else if(m_rArcPillarMeshInstance != null)
        {
            DestroyArcPillar();
        }
    }

    void UpdateArcPillarPlacement()
    {
        if (m_rArcPillarMeshInstance != null)
        {
            // The pillar is placed in the frame of the surface's parent, not the surface itself.
            var oParentTransform = m_rSurface.transform.parent;
            Vector3 f3Position;
            f3Position.x = 0;
            f3Position.y = 0;
            // The bay's local x plus the surface origin's local x becomes z in the parent's frame,
            // with x and y at zero. Example: a bay at 6 with the origin at 0.5 gives z 6.5.
            f3Position.z = 
                transform.localPosition.x +
                m_rSurface.Origin.localPosition.x;
            m_rArcPillarMeshInstance.transform.position = oParentTransform.TransformPoint(f3Position);
            // The pillar takes the parent's rotation, not the surface's.
            m_rArcPillarMeshInstance.transform.rotation = oParentTransform.rotation;
        }
    }

    void UpdatePolygon()
    {
        if (m_oPolygon == null)
        {
            m_oPolygon = new gkPolygon2DWithTransform();
        }
        m_oPolygon.polygonXYPlaneTransform = transform;
        m_oPolygon.ClearVertices();
        Vector2 v2BottomLeft = Vector2.zero;
        Vector2 v2BottomRight = Vector2.right * bayLength;
        // Each ray starts 2 units up the bay's local y axis from its bottom corner, so the
        // perimeter search begins above the bottom edge that the corner lies on.
        float fOffset = 2f;

        Vector3 f3BottomLeftTop;
        var ray = new Ray(v2BottomLeft, Vector3.up);
        ray.origin += ray.direction * fOffset;
        if (!m_rSurface.Polygon.RaycastPerimeter(ray, transform, out f3BottomLeftTop))
        {
            // If no perimeter hit is found, the fallback is the full surface height straight above
            // the corner.
            f3BottomLeftTop = (Vector3)v2BottomLeft + Vector3.up * m_rSurface.Polygon.ComputeLocalHeight();
        }

        Vector3 f3BottomRightTop;
        ray = new Ray(v2BottomRight, Vector3.up);
        ray.origin += ray.direction * fOffset;
        if (!m_rSurface.Polygon.RaycastPerimeter(ray, transform, out f3BottomRightTop))
        {
            f3BottomRightTop = (Vector3)v2BottomRight + Vector3.up * m_rSurface.Polygon.ComputeLocalHeight();
        }
        // Vertices are added in the order bottom-left, top-left, top-right, bottom-right. The two
        // top heights can differ where the surface's top edge slopes.
        m_oPolygon.AddLocalVertex(v2BottomLeft);
        m_oPolygon.AddLocalVertex((Vector2)f3BottomLeftTop);
        m_oPolygon.AddLocalVertex((Vector2)f3BottomRightTop);
        m_oPolygon.AddLocalVertex(v2BottomRight);
    }

    void CreateArcPillar()
    {
        m_rArcPillarMeshInstance = gkComponentUtility.Build<BuildingArcPillarMeshInstance>(gameObject);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame and cannot run in edit mode, so the editor uses
    /// DestroyImmediate.
    /// </summary>
    void DestroyArcPillar()
    {
        if (Application.isPlaying)
        {
            Destroy(m_rArcPillarMeshInstance.gameObject);
        }
        else
        {
            DestroyImmediate(m_rArcPillarMeshInstance.gameObject);
        }
    }
}
