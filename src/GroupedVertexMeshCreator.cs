/*
 * Base class for building a GroupedVertexMesh. Initialize passes three overridable methods as its
 * delegates, so a subclass decides the grouping and the origins. By default every vertex goes in
 * group 0 with origin zero, and the working mesh is a copy of the source. Mesh stays null until
 * Initialize has run.
 */
using UnityEngine;


[System.Serializable]
public abstract class GroupedVertexMeshCreator
{
	#region PublicInterface
	
	public Mesh Mesh
	{
		get
		{
			if( m_rGroupedVertexMesh == null )
			{
				return null;
			}
			return m_rGroupedVertexMesh.mesh;
		}
	}

	public void Initialize( Mesh a_rSourceMesh )
	{
		m_rGroupedVertexMesh = new GroupedVertexMesh( a_rSourceMesh,
		                                              ChooseVertexGroupIndex,
		                                              GetVertexGroupOrigin,
		                                              CreateWorkingMeshFromModelMesh );
	}

	#endregion
	
	#region PrivateInterface

	protected virtual Mesh CreateWorkingMeshFromModelMesh( Mesh a_rModelMesh )
	{
		return gkMeshCopyUtility.CopyMesh( a_rModelMesh );
	}

	protected virtual int ChooseVertexGroupIndex( Vector3 a_f3Vertex )
	{
		return 0;
	}
	
	protected virtual Vector3 GetVertexGroupOrigin( int a_iVertexGroupIndex )
	{
		return Vector3.zero;
	}
	
	#endregion
	
	#region Fields
	
	[SerializeField]
	protected GroupedVertexMesh m_rGroupedVertexMesh;

	#endregion
}
