/*
 * Data holder with no behavior: three public lists, of which vertices starts null and the other
 * two start empty.
 */
using System.Collections.Generic;
using UnityEngine;
using g3;

public class SurfaceMinusForbiddenUnderGutterSpace
{
    ////////////////////////////////////////////////
    /// API 
    public List<Vector2> vertices;
    public List<int> vertexToOffsetFromGutterIndices = new List<int>();
    public List<Vector2> offsetedVerticesSaved = new List<Vector2>();
}
