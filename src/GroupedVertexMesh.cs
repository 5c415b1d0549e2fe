/*
 * Copies a model mesh into a working mesh and sorts its vertices into numbered groups, each vertex
 * kept as an offset from its group's origin. Callers move a whole group with TransformVertexGroup,
 * which writes the transformed offsets into a cached vertex array. They then call
 * ApplyVertexGroupsTransformations once to push that array into the mesh and recompute bounds and
 * normals. The delegates given to the constructor pick each vertex's group and supply group
 * origins; they are used only while the groups are built.
 */
using System.Collections.Generic;

using UnityEngine;


[System.Serializable]
public class GroupedVertexMesh
{
	#region Types
	
	public delegate int 			ChooseVertexGroupIndexFunction(				Vector3 a_f3Vertex );
	public delegate Vector3 		GetVertexGroupOriginFunction(				int a_iVertexGroupIndex );
	public delegate Mesh 			CreateWorkingMeshFromModelMesh(				Mesh a_rModelMesh );
	
	#endregion
	
	#region PublicInterface
	
	public Mesh mesh;

	public GroupedVertexMesh(	Mesh 										a_rMeshModel,
								ChooseVertexGroupIndexFunction 				a_rChooseVertexGroupIndexFunction,
								GetVertexGroupOriginFunction 				a_rGetVertexGroupOriginFunction,
								CreateWorkingMeshFromModelMesh				a_rCreateWorkingMeshFromModelMesh )
	{
		// The cached array starts as the working mesh's own vertices, so a vertex whose group is
		// never moved keeps its model position.
		mesh = a_rCreateWorkingMeshFromModelMesh( a_rMeshModel );
		m_f3MeshVertices = mesh.vertices;
			
		ClassifyVerticesIntoGroups( a_rChooseVertexGroupIndexFunction, 
									a_rGetVertexGroupOriginFunction );
	}

	public void TransformVertexGroup( int a_iVertexGroupIndex, float a_fX, float a_fY, float a_fZ, float a_fGroupScale )
	{
		TransformVertexGroup( a_iVertexGroupIndex, new Vector3( a_fX, a_fY, a_fZ ), a_fGroupScale );
	}
	
	/// <summary>
	/// Uniform scale around the given position. Example: with scale 2 at (1,0,0), an offset of
	/// (0.5,0,0) lands at (2,0,0).
	/// </summary>
	public void TransformVertexGroup( int a_iVertexGroupIndex, Vector3 a_f3VertexPosition, float a_fGroupScale )
	{
		TransformVertexGroup( a_iVertexGroupIndex, 
		                      a_f3VertexPosition,
		                      Quaternion.identity,
		                      Vector3.one * a_fGroupScale );
	}
	
	public void TransformVertexGroup( int a_iVertexGroupIndex, Vector3 a_f3Position, Quaternion a_oRotation, Vector3 a_f3Scale )
	{
		TransformVertexGroup( a_iVertexGroupIndex, Matrix4x4.TRS( a_f3Position, a_oRotation, a_f3Scale ) );
	}

	/// <summary>
	/// An index at or beyond the group count changes nothing. Each call overwrites only that
	/// group's cached positions, which nothing shows until ApplyVertexGroupsTransformations.
	/// </summary>
	public void TransformVertexGroup( int a_iVertexGroupIndex, Matrix4x4 a_rTransformMatrix )
	{
		VertexGroup vertexGroup = GetVerticesOfGroup( a_iVertexGroupIndex );
		if( vertexGroup != null )
		{
			foreach( GroupedVertex groupedVertex in vertexGroup.vertices )
			{
				Vector3 vertexPosition = a_rTransformMatrix.MultiplyPoint( groupedVertex.offsetFromVertexGroupOrigin );
				
				//Update final mesh vertices only (do not touch the standard mesh)
				m_f3MeshVertices[groupedVertex.vertexIndex] = vertexPosition;
			}
		}
	}
	
	public void ApplyVertexGroupsTransformations()
	{
		// Replaces every vertex at once from the cache, then recomputes bounds and normals so
		// lighting and culling match the moved groups.
		mesh.vertices = m_f3MeshVertices;
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
	}

	#endregion
	
	#region PrivateImplementation

	[System.Serializable]
	private class VertexGroup
	{
		public List< GroupedVertex > vertices = new List< GroupedVertex >();
	}

	[System.Serializable]
	private class GroupedVertex
	{	
		public GroupedVertex( 	int			a_iVertexGroupIndex, 
							  	int 		a_iVertexIndex, 
							  	Vector3 	a_f3VertexPosition, 
								Vector3 	a_f3VertexGroupOrigin )
		{
			vertexIndex = a_iVertexIndex;
			// The matrix is applied to this offset, so a translation equal to the group origin
			// restores the model position. Example: vertex (3,1,0) with origin (2,0,0) stores
			// (1,1,0), and translating by (2,0,0) gives back (3,1,0).
			offsetFromVertexGroupOrigin = a_f3VertexPosition - a_f3VertexGroupOrigin;
		}
		
		public int 		vertexIndex;
		public Vector3 	offsetFromVertexGroupOrigin;
	}

	/// <summary>
	/// Groups are made on demand up to the highest index chosen so far, empty ones included, and
	/// each group's origin is asked for exactly once. Example: if the first vertex picks group 2,
	/// groups 0, 1 and 2 are made and the origin delegate runs for 0, 1 and 2.
	/// </summary>
	private void ClassifyVerticesIntoGroups(	ChooseVertexGroupIndexFunction 		a_rChooseVertexGroupIndexFunction, 
												GetVertexGroupOriginFunction 		a_rGetVertexGroupOriginFunction )
	{
		m_oVertexGroups = new List< VertexGroup >();
		List< Vector3 > vertexGroupOrigins = new List<Vector3>();
		
		int vertexIndex = 0;
		foreach( Vector3 vertexPosition in m_f3MeshVertices )
		{
			int vertexGroupIndex = a_rChooseVertexGroupIndexFunction( vertexPosition );
			
			//Create missing groups
			int maxVertexGroupIndex = m_oVertexGroups.Count;
			if( vertexGroupIndex >= maxVertexGroupIndex )
			{
				for( int i=maxVertexGroupIndex; i<=vertexGroupIndex;i++ )
				{
					m_oVertexGroups.Add( new VertexGroup() );
					vertexGroupOrigins.Add( a_rGetVertexGroupOriginFunction( i ) );
				}
			}
			
			//Add vertex to group
			AddVertexToGroup( vertexGroupIndex, vertexIndex, vertexPosition, vertexGroupOrigins[vertexGroupIndex] );
			
			vertexIndex ++;
		}
	}
	
	private void AddVertexToGroup( int a_iVertexGroupIndex, int a_iVertexIndex, Vector3 a_f3VertexPosition, Vector3 a_f3VertexGroupOrigin  )
	{
		m_oVertexGroups[a_iVertexGroupIndex].vertices.Add( new GroupedVertex( 	a_iVertexGroupIndex, a_iVertexIndex, a_f3VertexPosition, a_f3VertexGroupOrigin ) );
	}
	
	/// <summary>
	/// Returns null for an index at or beyond the group count, which TransformVertexGroup treats as
	/// nothing to move.
	/// </summary>
	private VertexGroup GetVerticesOfGroup( int a_iVertexGroupIndex )
	{
		if( a_iVertexGroupIndex < m_oVertexGroups.Count)
		{
			return m_oVertexGroups[a_iVertexGroupIndex];
		}
		
		return null;
	}
	
	#endregion
	
	#region Fields

	/// <summary>
	/// Serialized with the mesh, so groups and moved positions survive without running the
	/// classification again.
	/// </summary>
	[SerializeField]
	List< VertexGroup > 		m_oVertexGroups;
	
	[SerializeField]
	private Vector3[] 			m_f3MeshVertices;

	#endregion

}
