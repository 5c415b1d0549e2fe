/*
 * Lowers some vertices of a surface or bay polygon by the forbidden height under the gutter while
 * something is dragged, then puts them back. Begin returns a holder with the vertex list, the
 * indices it moved and their saved positions. End writes those saved positions back, so each Begin
 * should be paired with an End on the same holder. When the dragging infos are null or do not
 * forbid the space, no index is recorded and End changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ForbiddenSpaceUnderGutter
{
    #region Interface
    public static float ForbiddenHeightUnderGutter { get { return 0.6f; } }
    /// <summary>
    /// Points down: with the 0.6 height this is (0, -0.6, 0).
    /// </summary>
    public static Vector3 ForbiddenOffsetFromGutter { get { return -ForbiddenHeightUnderGutter * Vector3.up; } }
    public static Vector2 ForbiddenOffsetFromGutter_Surface { get { return -ForbiddenHeightUnderGutter * Vector2.up; } }
    public static bool IsSpaceUnderGutterForbidden(SurfaceDraggingInfos a_rSurfaceDraggingInfos)
    {
        // A null infos object counts as not forbidden, so callers may pass null.
        return (a_rSurfaceDraggingInfos != null) ? a_rSurfaceDraggingInfos.forbidSpaceUnderGutter : false;
    }
    public static SurfaceMinusForbiddenUnderGutterSpace BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(BuildingSurface a_rSurface, SurfaceDraggingInfos a_rSurfaceDraggingInfos)
    {
        return BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(a_rSurface.Polygon, a_rSurfaceDraggingInfos, a_rSurface.surfaceType);
    }
    public static SurfaceMinusForbiddenUnderGutterSpace BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(BuildingSurfaceBay a_rBay, SurfaceDraggingInfos a_rSurfaceDraggingInfos)
    {
        return BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(a_rBay.Polygon, a_rSurfaceDraggingInfos, a_rBay.Surface.surfaceType);
    }
    /// <summary>
    /// The returned holder keeps the polygon's vertex list, and End restores positions through that
    /// same list.
    /// </summary>
    public static SurfaceMinusForbiddenUnderGutterSpace BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(gkPolygon2DWithTransform a_rPolygon, SurfaceDraggingInfos a_rSurfaceDraggingInfos, ESurfaceType a_eSurfaceType)
    {
        SurfaceMinusForbiddenUnderGutterSpace l_oSurfaceMinusGutter = new SurfaceMinusForbiddenUnderGutterSpace();
        l_oSurfaceMinusGutter.vertices = a_rPolygon.polygon2D.Vertices;
        if (IsSpaceUnderGutterForbidden(a_rSurfaceDraggingInfos))
        {
            List<int> l_vertexToOffsetFromGutterIndices = l_oSurfaceMinusGutter.vertexToOffsetFromGutterIndices;
            List<Vector2> l_offsetedVerticesSaved = l_oSurfaceMinusGutter.offsetedVerticesSaved;
            List<Vector2> l_vertices = l_oSurfaceMinusGutter.vertices;
            // The small upward nudge keeps moved vertices just inside the band: y changes by -0.6
            // + 0.0001 = -0.5999.
            Vector2 l_offsetFromGutter = ForbiddenOffsetFromGutter_Surface + Vector2.up * 0.0001f;
            // A side wall moves vertices 1 and 2 and an end wall moves 1, 2 and 3. Any other
            // surface type, such as a roof, moves none.
            if (a_eSurfaceType == ESurfaceType.SideWall)
            {
                l_vertexToOffsetFromGutterIndices.Add(1);
                l_vertexToOffsetFromGutterIndices.Add(2);
            }
            else if (a_eSurfaceType == ESurfaceType.EndWall)
            {
                l_vertexToOffsetFromGutterIndices.Add(1);
                l_vertexToOffsetFromGutterIndices.Add(2);
                l_vertexToOffsetFromGutterIndices.Add(3);
            }
            foreach (int l_iIndex in l_vertexToOffsetFromGutterIndices)
            {
                // The position is saved before it is moved, so End can restore the exact value.
                l_offsetedVerticesSaved.Add(l_vertices[l_iIndex]);
                l_vertices[l_iIndex] += l_offsetFromGutter;
            }
        }
        return l_oSurfaceMinusGutter;
    }
    public static void EndConstraintOnSurfaceMinusForbiddenUnderGutterSpace(SurfaceMinusForbiddenUnderGutterSpace a_rSurfaceMinusGutter)
    {
        List<int> l_vertexToOffsetFromGutterIndices = a_rSurfaceMinusGutter.vertexToOffsetFromGutterIndices;
        List<Vector2> l_offsetedVerticesSaved = a_rSurfaceMinusGutter.offsetedVerticesSaved;
        List<Vector2> l_vertices = a_rSurfaceMinusGutter.vertices;
        // The saved list was filled in the same order as the indices, so one running counter pairs
        // each index with its value.
        int l_index = 0;
        foreach (int l_i in l_vertexToOffsetFromGutterIndices)
        {
            l_vertices[l_i] = l_offsetedVerticesSaved[l_index++];
        }
    }
    #endregion
}
