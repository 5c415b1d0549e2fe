/*
 * Holds a surface reference so it can read the panel width and count for that surface's type from
 * BuildingShapeAndDimensions. It also keeps its own transform at its parent's origin. Initialize
 * must run first, because both accessors dereference the surface.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/Surface/BuildingSurfacePanels")]
public class BuildingSurfacePanels : MonoBehaviour
{
    #region References
    [HideInInspector] [SerializeField] BuildingSurface m_rSurface;
    #endregion

    #region Accessors
    public float PanelWidth { get { return BuildingShapeAndDimensions.Instance.GetPanelWidth(m_rSurface.surfaceType); } }

    public int PanelCount { get { return BuildingShapeAndDimensions.Instance.GetPanelCount(m_rSurface.surfaceType); } }
    #endregion

    #region API
    public void Initialize(BuildingSurface a_rSurface)
    {
        this.name = a_rSurface.name + "_Panels";
        m_rSurface = a_rSurface;
    }

    public void UpdateSurfacePanels()
    {
        UpdatePlacement();
    }
    #endregion

    #region Methods
    void UpdatePlacement()
    {
        // Identity relative to the parent keeps the panels in the surface's frame.
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }
    #endregion
}
