/*
 * Records rectangular forbidden zones on a surface, one per accessory, and turns them into snap
 * anchors for a dragged accessory. Vertical queries find the zones that overlap the accessory's
 * horizontal span and return their bottom-to-top ranges or edge values. Horizontal queries find
 * the zones that overlap its vertical span and return their left-to-right ranges. Every query
 * skips the accessory's own zone and builds new anchors, so changing the results does not alter
 * the stored zones.
 */
using System.Collections.Generic;
using UnityEngine;

public class SurfaceForbiddenZones
{
    #region Private
    private List<SurfaceForbiddenZone> m_oForbiddenZones = new List<SurfaceForbiddenZone>();
    /// <summary>
    /// Allows one zone per accessory: adding a second zone for the same accessory makes
    /// Dictionary.Add throw.
    /// </summary>
    private Dictionary<Accessory, SurfaceForbiddenZone> m_oForbiddenZonesByAccessories = new Dictionary<Accessory, SurfaceForbiddenZone>();
    #endregion
	
	#region Interface
	public List<SurfaceForbiddenZone> ForbiddenZonesList { get { return m_oForbiddenZones; } }

    public void AddForbiddenZone(Accessory a_rAccessory, Vector2 a_f2Center, Vector2 a_f2Size)
    {
        SurfaceForbiddenZone l_oSurfaceForbiddenZone = new SurfaceForbiddenZone(a_f2Center, a_f2Size, a_rAccessory);
        m_oForbiddenZonesByAccessories.Add(a_rAccessory, l_oSurfaceForbiddenZone);
        // The zone goes into the map before the list, so a duplicate key throws before the list
        // changes.
        m_oForbiddenZones.Add(l_oSurfaceForbiddenZone);
    }
    /// <summary>
    /// Does nothing when the accessory has no zone.
    /// </summary>
    public void RemoveForbiddenZone(Accessory a_rAccessory)
    {
        SurfaceForbiddenZone l_oSurfaceForbiddenZone;
        if (m_oForbiddenZonesByAccessories.TryGetValue(a_rAccessory, out l_oSurfaceForbiddenZone))
        {
            m_oForbiddenZones.Remove(l_oSurfaceForbiddenZone);
            m_oForbiddenZonesByAccessories.Remove(a_rAccessory);
        }
    }

    /// <summary>
    /// The accessory's horizontal span comes from its local x plus or minus half its width. For
    /// example, x 2 and width 1 give [1.5, 2.5].
    /// </summary>
    public List<SnapAnchor> GetVerticalAnchors(Accessory a_rAccessory)
    {
        float l_fAccessoryMiddleX = a_rAccessory.transform.localPosition.x; ;
        float l_fAccessoryHalfWidth = a_rAccessory.size.Width * 0.5f;
        float l_fAccessoryRight = (l_fAccessoryMiddleX + l_fAccessoryHalfWidth);
        float l_fAccessoryLeft = (l_fAccessoryMiddleX - l_fAccessoryHalfWidth);

        return GetVerticalAnchors(a_rAccessory, l_fAccessoryLeft, l_fAccessoryRight);
    }

    /// <summary>
    /// Returns the bottom and top edges of each overlapping zone that fall within [a_fMinY,
    /// a_fMaxY], which may list the same value more than once.
    /// </summary>
    public List<float> GetVerticalValues(Accessory a_rAccessory, float a_fMinY, float a_fMaxY)
    {
        float l_fAccessoryMiddleX = a_rAccessory.transform.localPosition.x; ;
        float l_fAccessoryHalfWidth = a_rAccessory.size.Width * 0.5f;
        float l_fAccessoryRight = (l_fAccessoryMiddleX + l_fAccessoryHalfWidth);
        float l_fAccessoryLeft = (l_fAccessoryMiddleX - l_fAccessoryHalfWidth);

        return GetVerticalValues(a_rAccessory, l_fAccessoryLeft, l_fAccessoryRight, a_fMinY, a_fMaxY);
    }

    public List<SnapAnchor> GetHorizontalAnchors(Accessory a_rAccessory, BuildingSurfaceBay a_rBay, float a_fReduction = 0)
    {
        // Shifts every returned range by minus the bay's local x.
        return GetHorizontalAnchors(a_rAccessory, -a_rBay.transform.localPosition.x, a_fReduction);
    }

    public List<SnapAnchor> GetHorizontalAnchors(Accessory a_rAccessory, float a_fOffset = 0, float a_fReduction = 0)
    {
        // The vertical span comes from local y plus or minus half the accessory's height.
        float l_fAccessoryMiddleY = a_rAccessory.transform.localPosition.y;
        float l_fAccessoryHalfHeight = a_rAccessory.size.Height * 0.5f;

        float l_fAccessoryTop = (l_fAccessoryMiddleY + l_fAccessoryHalfHeight);
        float l_fAccessoryBottom = (l_fAccessoryMiddleY - l_fAccessoryHalfHeight);

        List<SnapAnchor> l_horizontalAnchors = GetHorizontalAnchorsInVerticalZone(a_rAccessory, l_fAccessoryTop, l_fAccessoryBottom);

        // Each anchor is first shifted by the offset and then reduced by the given amount.
        foreach (SnapAnchor l_horizontalAnchor in l_horizontalAnchors)
        {
            l_horizontalAnchor.Offset(a_fOffset);
            l_horizontalAnchor.Reduce(a_fReduction);
        }

        return l_horizontalAnchors;
    }
    #endregion
	
	#region Private
    private List<SnapAnchor> GetVerticalAnchors(Accessory a_rAccessory, float a_fLeft, float a_fRight)
    {
        List<SnapAnchor> l_verticalAnchors = new List<SnapAnchor>();

        foreach (var l_forbiddenZone in m_oForbiddenZones)
        {
            if (l_forbiddenZone.Accessory != a_rAccessory)
            {
                float l_fForbiddenZoneRight = l_forbiddenZone.Right;
                float l_fForbiddenZoneLeft = l_forbiddenZone.Left;

                // Spans overlap here with a tolerance of 0.01.
                if (gkSegment1DUtility.SegmentIntersectsSegment_MinMax(a_fLeft, a_fRight, l_fForbiddenZoneLeft, l_fForbiddenZoneRight, 0.01f))
                {
                    SnapAnchor l_verticalAnchor = SnapAnchor.CreateSnapAnchor_MinMax(l_forbiddenZone.Bottom, l_forbiddenZone.Top);

                    l_verticalAnchors.Add(l_verticalAnchor);
                }
            }
        }

        return l_verticalAnchors;
    }

    private List<float> GetVerticalValues(Accessory a_rAccessory, float a_fLeft, float a_fRight, float a_fMinY, float a_fMaxY)
    {
        List<float> l_verticalValues = new List<float>();

        foreach (var l_forbiddenZone in m_oForbiddenZones)
        {
            if (l_forbiddenZone.Accessory != a_rAccessory)
            {
                float l_fForbiddenZoneRight = l_forbiddenZone.Right;
                float l_fForbiddenZoneLeft = l_forbiddenZone.Left;

                if (gkSegment1DUtility.SegmentIntersectsSegment_MinMax(a_fLeft, a_fRight, l_fForbiddenZoneLeft, l_fForbiddenZoneRight, 0.01f))
                {
                    List<float> l_values = new List<float>
                    {
                        l_forbiddenZone.Bottom,
                        l_forbiddenZone.Top
                    };

                    foreach (var l_value in l_values)
                    {
                        if (gkSegment1DUtility.SegmentContainsPoint_MinMax(a_fMinY, a_fMaxY, l_value))
                        {
                            l_verticalValues.Add(l_value);
                        }
                    }
                }
            }
        }

        return l_verticalValues;
    }

    /// <summary>
    /// Takes top before bottom, but passes bottom first to the overlap test, which expects min then
    /// max.
    /// </summary>
    private List<SnapAnchor> GetHorizontalAnchorsInVerticalZone(Accessory a_rAccessory, float a_fTop, float a_fBottom)
    {
        List<SnapAnchor> l_horizontalAnchors = new List<SnapAnchor>();

        foreach (var l_forbiddenZone in m_oForbiddenZones)
        {
            if (l_forbiddenZone.Accessory != a_rAccessory)
            {
                float l_fForbiddenZoneTop = l_forbiddenZone.Top;
                float l_fForbiddenZoneBottom = l_forbiddenZone.Bottom;

                if (gkSegment1DUtility.SegmentIntersectsSegment_MinMax(a_fBottom, a_fTop, l_fForbiddenZoneBottom, l_fForbiddenZoneTop, 0.01f))
                {
                    SnapAnchor l_horizontalAnchor = SnapAnchor.CreateSnapAnchor_MinMax(l_forbiddenZone.Left, l_forbiddenZone.Right);

                    l_horizontalAnchors.Add(l_horizontalAnchor);
                }
            }
        }

        return l_horizontalAnchors;
    }
	#endregion
}

public class SurfaceForbiddenZone
{
    #region Interface
    public float Top { get { return m_fTop; } }
    public float Bottom { get { return m_fBottom; } }
    public float Left { get { return m_fLeft; } }
    public float Right { get { return m_fRight; } }

    public Rect RectangleBounds { get { return m_oRectangleBounds; } }
    public Accessory Accessory { get { return m_rAccessory; } }
    #endregion

    #region Construction
    /// <summary>
    /// The edges come from the centre and half the size. For example, centre (2, 1) and size (1,
    /// 0.5) give left 1.5, right 2.5, bottom 0.75 and top 1.25. The Rect starts at the left-bottom
    /// corner.
    /// </summary>
    public SurfaceForbiddenZone(Vector2 a_f2Center, Vector2 a_f2Size, Accessory a_rAccessory)
    {
        m_f2Center = a_f2Center;
        m_f2Size = a_f2Size;
        m_f2Extent = m_f2Size * 0.5f;
        m_fTop = m_f2Center.y + m_f2Extent.y;
        m_fBottom = m_f2Center.y - m_f2Extent.y;
        m_fRight = m_f2Center.x + m_f2Extent.x;
        m_fLeft = m_f2Center.x - m_f2Extent.x;
        m_oRectangleBounds = new Rect(m_fLeft, m_fBottom, m_f2Size.x, m_f2Size.y);
        m_rAccessory = a_rAccessory;
    }
    #endregion
	
	#region Private
    private Vector2 m_f2Center;
    private Vector2 m_f2Size;
    private Vector2 m_f2Extent;
    private float m_fTop;
    private float m_fBottom;
    private float m_fLeft;
    private float m_fRight;
    private Rect m_oRectangleBounds;
    private Accessory m_rAccessory;
    #endregion
}
