// Replacement for the gk framework's 2D polygon, written from this project's callers: its live vertex list.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class gkPolygon2D
{
    public List<Vector2> Vertices = new List<Vector2>();
}
