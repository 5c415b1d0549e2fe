using UnityEngine;

public static class BuildingMeshUtility
{
	/// <summary>
	/// Adds a MeshFilter when the object has none, and gives it the mesh unless it already holds
	/// it.
	/// </summary>
	public static void EnsureMeshFilterHasTheBuildingMesh(GameObject a_rGameObject, Mesh a_rMesh)
	{
		MeshFilter l_rMeshFilter = a_rGameObject.GetComponent<MeshFilter>();
		if (l_rMeshFilter == null)
		{
			l_rMeshFilter = a_rGameObject.AddComponent<MeshFilter>();
		}

		if (l_rMeshFilter.sharedMesh != a_rMesh)
		{
			l_rMeshFilter.sharedMesh = a_rMesh;
		}
	}
}
