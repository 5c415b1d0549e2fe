// Replacement for the gk framework's gkMeshCopyUtility, written from this project's callers: a new mesh with the same data.
using UnityEngine;

public static class gkMeshCopyUtility
{
    public static Mesh CopyMesh(Mesh a_rMesh)
    {
        var l_oCopy = new Mesh();
        l_oCopy.name = a_rMesh.name;
        l_oCopy.vertices = a_rMesh.vertices;
        l_oCopy.normals = a_rMesh.normals;
        l_oCopy.uv = a_rMesh.uv;
        l_oCopy.colors = a_rMesh.colors;
        l_oCopy.triangles = a_rMesh.triangles;
        l_oCopy.bounds = a_rMesh.bounds;
        return l_oCopy;
    }
}
