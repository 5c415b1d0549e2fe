/*
 * Shows a distance as text beside a bay and, each frame, slides the label along one screen axis so
 * its far edge stays inside the camera view. Initialize sets the text and the axis. Start captures
 * the camera, the edited surface and the starting local position. Update puts the label back at
 * that starting position, and LateUpdate then clamps the text's far edge in viewport space and
 * projects it back onto the surface plane. Because Update resets first, each frame's correction
 * starts from the same origin instead of building on the previous one.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/UI/BluePrints/BayCoordinatesLabel")]
public class BayCoordinatesLabel : MonoBehaviour
{
    #region API
    public void Initialize(float a_fValue, E2DSpaceAxis a_eAxis)
    {
        var oString = DimensionUtility.MetersToString_CentimetersPrecison(a_fValue);
        valueLabelTextMesh.SetText(oString);

        axis = a_eAxis;

        var oTextMesh = valueLabelTextMesh.TextMesh;
        // For the X axis, a middle-left anchor makes the text extend to the right of the position,
        // so the full width measured in LateUpdate reaches its far edge. For the Y axis the anchor
        // is left unchanged, and LateUpdate uses half the height.
        if (axis == E2DSpaceAxis.X)
        {
            oTextMesh.anchor = TextAnchor.MiddleLeft;
        }
    }
    #endregion

    #region Mono Behaviour
    void Start()
    {
        cameraComponent = CameraManager.Instance.controlledCamera;
        surface = ModeManager.Instance.EditedSurface;
        m_f3InitialLocalPosition = transform.localPosition;
    }

    void Update()
    {
        // Without this reset, LateUpdate would clamp from last frame's shifted position rather
        // than the original placement.
        transform.localPosition = m_f3InitialLocalPosition;
    }

    void LateUpdate()
    {
        // BayCoordinatesLabelsAlignement.Add turns this off, and that component then positions the
        // label itself.
        if (!keepInScreen)
        {
            return;
        }
        /////////////////////////
        /// Compute the local mesh size and compute the "Center to Boundings Boxes" vector
        /// in screen space.
        var v2TextMeshSize = gkTextMeshSize.GetTextMeshSize(valueLabelTextMesh.TextMesh);
        // Keeps the text size only along the label's axis. This is the local offset from the
        // label's anchor to the far edge of its text.
        var v2TextMeshMidlePointOffetInAxis = gk2DSpaceUtility.SelectAxisValue(v2TextMeshSize, axis);
        if (axis == E2DSpaceAxis.Y)
        {
            // Example: text 0.4 units tall gives an offset of 0.2.
            v2TextMeshMidlePointOffetInAxis *= 0.5f;
        }
        var f3TextMeshMidlePointOffetInAxisInWorldSpace = transform.TransformDirection(v2TextMeshMidlePointOffetInAxis);
        // Turns the far-edge point into viewport coordinates, where 0 to 1 spans the screen. The
        // Vector2 assignment drops the depth value.
        Vector2 v2TextMeshMidlePointOffetInAxisInWorldSpaceToViewPort = cameraComponent.WorldToViewportPoint(transform.position + f3TextMeshMidlePointOffetInAxisInWorldSpace);
        // Only the label's axis is clamped, to the range 0 to 1 minus the margin. With the default
        // 0.02, a far edge at 1.1 is pulled back to 0.98. The low end has no margin.
        gk2DSpaceUtility.SetAxisValue(
            ref v2TextMeshMidlePointOffetInAxisInWorldSpaceToViewPort,
            axis,
            Mathf.Clamp(
                gk2DSpaceUtility.GetAxisValue(v2TextMeshMidlePointOffetInAxisInWorldSpaceToViewPort, axis),
                0f, 1f - borderMarginInViewPercent));
        // Casts a camera ray through the clamped viewport point to find the matching world point
        // on the surface's plane.
        var f3ConstrainedCenterPosition = ProjectOnSurface(v2TextMeshMidlePointOffetInAxisInWorldSpaceToViewPort);
        // Subtracting the offset makes the far edge, not the anchor, land on the clamped point.
        transform.position = 
            f3ConstrainedCenterPosition 
            - f3TextMeshMidlePointOffetInAxisInWorldSpace;

        //Assign mesh local position of origin to the other axis than labels orientation.
        var f3InitialLocalPosition = m_f3InitialLocalPosition;
        // Only the axis component of the new local position is kept. The other axis and z come
        // from the starting position, so any drift the projection adds off the axis is dropped.
        var v2InitialLocalPosition = (Vector2)f3InitialLocalPosition;
        gk2DSpaceUtility.SetAxisValue(
            ref v2InitialLocalPosition,
            axis,
            gk2DSpaceUtility.GetAxisValue((Vector2)transform.localPosition, axis));
        f3InitialLocalPosition.x = v2InitialLocalPosition.x;
        f3InitialLocalPosition.y = v2InitialLocalPosition.y;
        transform.localPosition = f3InitialLocalPosition;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Uses whatever point the raycast writes to its out parameter; the raycast's return value is
    /// not checked.
    /// </summary>
    Vector3 ProjectOnSurface(Vector2 a_f2ViewportPoint)
    {
        Vector3 f3Result;
        var oRay = cameraComponent.ViewportPointToRay(a_f2ViewportPoint);
        surface.Polygon.RaycastPolygonPlane(oRay, out f3Result);
        return f3Result;
    }
    #endregion

    #region Data
    public E2DSpaceAxis axis;
    public Camera cameraComponent;
    public BuildingSurface surface;
    public gkTextMeshColor valueLabelTextMesh;
    #endregion

    #region Parameters
    /// <summary>
    /// Captured once in Start; Update and LateUpdate both rebuild from it.
    /// </summary>
    Vector3 m_f3InitialLocalPosition;
    /// <summary>
    /// Fraction of the viewport kept free at the high end of the label's axis.
    /// </summary>
    public float borderMarginInViewPercent = 0.02f;
    public bool keepInScreen = true;
    #endregion
}
