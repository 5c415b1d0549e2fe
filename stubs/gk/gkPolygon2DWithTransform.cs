// Replacement for the gk framework's gkPolygon2DWithTransform, written from this project's callers: a polygon in the XY plane of a transform, with bounds and ray hits.
using System;
using UnityEngine;

[Serializable]
public class gkPolygon2DWithTransform
{
    public Transform polygonXYPlaneTransform;
    public gkPolygon2D polygon2D = new gkPolygon2D();

    public void ClearVertices()
    {
        polygon2D.Vertices.Clear();
    }

    public void AddVertex(Vector3 a_f3Vertex, Transform a_rSpace)
    {
        Vector3 l_f3World = a_rSpace != null ? a_rSpace.TransformPoint(a_f3Vertex) : a_f3Vertex;
        AddLocalVertex(polygonXYPlaneTransform.InverseTransformPoint(l_f3World));
    }

    public void AddLocalVertex(Vector2 a_f2Vertex)
    {
        polygon2D.Vertices.Add(a_f2Vertex);
    }

    public Vector3 ComputeLocalMin()
    {
        if (polygon2D.Vertices.Count == 0) return Vector3.zero;
        Vector2 l_f2Min = polygon2D.Vertices[0];
        foreach (Vector2 l_f2Vertex in polygon2D.Vertices) l_f2Min = Vector2.Min(l_f2Min, l_f2Vertex);
        return l_f2Min;
    }

    Vector3 ComputeLocalMax()
    {
        if (polygon2D.Vertices.Count == 0) return Vector3.zero;
        Vector2 l_f2Max = polygon2D.Vertices[0];
        foreach (Vector2 l_f2Vertex in polygon2D.Vertices) l_f2Max = Vector2.Max(l_f2Max, l_f2Vertex);
        return l_f2Max;
    }

    public float ComputeLocalWidth()
    {
        return ComputeLocalMax().x - ComputeLocalMin().x;
    }

    public float ComputeLocalHeight()
    {
        return ComputeLocalMax().y - ComputeLocalMin().y;
    }

    // The ray, given in a_rRaySpace, is taken into the polygon plane; the nearest perimeter edge it crosses gives the hit, returned in a_rRaySpace.
    public bool RaycastPerimeter(Ray a_oRay, Transform a_rRaySpace, out Vector3 a_f3Hit)
    {
        Transform l_rPlane = polygonXYPlaneTransform;
        Vector3 l_f3Origin = l_rPlane.InverseTransformPoint(a_rRaySpace.TransformPoint(a_oRay.origin));
        Vector3 l_f3Direction = l_rPlane.InverseTransformPoint(a_rRaySpace.TransformPoint(a_oRay.origin + a_oRay.direction)) - l_f3Origin;
        Vector2 o = l_f3Origin, d = l_f3Direction;
        float l_fBest = float.MaxValue;
        var l_oVertices = polygon2D.Vertices;
        for (int i = 0; i < l_oVertices.Count; i++)
        {
            Vector2 a = l_oVertices[i], e = l_oVertices[(i + 1) % l_oVertices.Count] - a;
            float l_fDenominator = Cross(d, e);
            if (Mathf.Abs(l_fDenominator) < 1e-8f) continue;
            float t = Cross(a - o, e) / l_fDenominator, s = Cross(a - o, d) / l_fDenominator;
            if (t >= 0f && s >= 0f && s <= 1f && t < l_fBest) l_fBest = t;
        }
        if (l_fBest == float.MaxValue)
        {
            a_f3Hit = Vector3.zero;
            return false;
        }
        a_f3Hit = a_rRaySpace.InverseTransformPoint(l_rPlane.TransformPoint((Vector3)(o + d * l_fBest)));
        return true;
    }

    // Hit of a world ray with the (unbounded) plane of the polygon, in world space.
    public bool RaycastPolygonPlane(Ray a_oRay, out Vector3 a_f3Hit)
    {
        Vector3 l_f3Normal = polygonXYPlaneTransform.forward;
        float l_fDenominator = Vector3.Dot(l_f3Normal, a_oRay.direction);
        if (Mathf.Abs(l_fDenominator) < 1e-8f)
        {
            a_f3Hit = Vector3.zero;
            return false;
        }
        float t = Vector3.Dot(l_f3Normal, polygonXYPlaneTransform.position - a_oRay.origin) / l_fDenominator;
        a_f3Hit = a_oRay.GetPoint(t);
        return t >= 0f;
    }

    public void DisplayLinesGizmos(Color a_oColor) { }

    public void DisplayGizmos(bool drawLines, bool drawVertices, bool drawNormals, Color a_oLineColor, Color a_oNormalColor, float a_fNormalScale) { }

    static float Cross(Vector2 a, Vector2 b)
    {
        return a.x * b.y - a.y * b.x;
    }
}
