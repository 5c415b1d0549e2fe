/*
 * Pushes registered labels left so their text ends before the point where the screen's right edge
 * crosses the edited surface. Add registers a label and turns off the label's own in-screen
 * clamping. Then, while a surface is being edited, LateUpdate recomputes that limit and moves each
 * label in the surface's local frame where needed. The limit is sampled at a viewport height no
 * lower than viewportSpaceHeightMin. That height rises to the top of the first inter-girt area at
 * the surface's right end when that is higher. In play mode, OnDrawGizmos draws this height as a
 * line.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("PrivozaSmallBuildings/UI/BluePrints/BayCoordinatesLabelsAlignement")]
public class BayCoordinatesLabelsAlignement : MonoBehaviour
{
    /// <summary>
    /// Filled through Add. Clear only empties the list and does not turn keepInScreen back on for
    /// the removed labels.
    /// </summary>
    private List<BayCoordinatesLabel> labels = new List<BayCoordinatesLabel>();

    public float viewportSpaceHeightMin = 0.25f;
    /// <summary>
    /// Gap, in surface local units, kept between a label's text and the limit.
    /// </summary>
    public float margin = 0.5f;

    #region Accessors
    Camera Camera { get { return CameraManager.Instance.controlledCamera; } }

    BuildingSurface Surface
    {
        get
        {
            if(ModeManager.Instance == null)
            {
                return null;
            }
            return ModeManager.Instance.EditedSurface;
        }
    }

    float ViewportSpaceHeightMin
    {
        get
        {
            // Index 0 needs GetAllInterGirtsAreas to return at least one area. Its Top is taken as
            // a local height on the surface.
            var fEndWallInterGirtBottom = WallFrames.Instance.GetAllInterGirtsAreas(Surface)[0].Top;
            var oSurface = Surface;
            // Point at the surface's local right end (its width), at the inter-girt height.
            var oLocalSpaceBottomRight = new Vector2(oSurface.Polygon.ComputeLocalWidth(), fEndWallInterGirtBottom);
            Vector2 oWorldSpaceBottomRight = oSurface.Origin.TransformPoint(oLocalSpaceBottomRight);
            var f3ViewPort = Camera.WorldToViewportPoint(oWorldSpaceBottomRight);

            // Example: if that point projects to viewport y 0.4, then 0.4 is used; if it projects
            // to 0.1, the floor of 0.25 applies.
            return Mathf.Max(viewportSpaceHeightMin, f3ViewPort.y);
        }
    }
    #endregion

    #region Methods
    public void Clear()
    {
        labels.Clear();
    }

    public void Add(BayCoordinatesLabel label)
    {
        labels.Add(label);
        // Stops the label's own LateUpdate from clamping it while this component positions it.
        label.keepInScreen = false;
    }
    #endregion

    #region Mono Behaviour
    void LateUpdate()
    {
        if (Surface != null)
        {
            UpdateLabelPositions();
        }
    }

    void OnDrawGizmos()
    {
        if (Application.isPlaying)
        {
            if (Surface == null)
            {
                return;
            }
            // The line is drawn 1 unit in front of the camera only so it is visible.
            float depth = 1.0f;
            var start = Camera.ViewportToWorldPoint(new Vector3(0f, this.ViewportSpaceHeightMin, depth));
            var end = Camera.ViewportToWorldPoint(new Vector3(1f, this.ViewportSpaceHeightMin, depth));
            Gizmos.DrawLine(start, end);
        }
    }
    #endregion

    #region Methods
    void UpdateLabelPositions()
    {
        var minAbscissa = ComputeMinAbscisse();

        foreach (var label in labels)
        {
            var localPosition = Surface.Origin.InverseTransformPoint(label.transform.position);
            var size = gkTextMeshSize.GetTextMeshSize(label).x + margin;
            // Labels only ever move left. Example: a limit of 10 with text 1.2 wide plus a 0.5
            // margin caps x at 8.3, so a label at 9 moves to 8.3 and a label at 5 stays where it
            // is.
            localPosition.x = Mathf.Min(localPosition.x, minAbscissa - size);
            label.transform.position = Surface.Origin.TransformPoint(localPosition);
        }
    }

    float ComputeMinAbscisse()
    {
        // Viewport x of 1 is the right edge of the screen.
        return ProjectOnSurface(new Vector2(1f, ViewportSpaceHeightMin)).x;
    }

    Vector2 ProjectOnSurface(Vector2 viewportPoint)
    {
        var ray = Camera.ViewportPointToRay(viewportPoint);
        Vector3 position;
        Surface.Polygon.RaycastPolygonPlane(ray, out position);
        // In surface local space, dropping z leaves the 2D point on the surface.
        Vector2 result = Surface.Origin.InverseTransformPoint(position);
        return result;
    }
    #endregion
}
