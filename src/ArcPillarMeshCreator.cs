using UnityEngine;

/// <summary>
/// The mesh of an arc pillar: a portal frame, two columns joined by a beam, made from a unit model
/// whose corner groups are moved to the frame's corners.
/// </summary>
[System.Serializable]
public class ArcPillarMeshCreator : PillarMeshCreator
{
	#region PublicInterface

	/// <summary>
	/// The model's bars are a quarter of its unit size wide.
	/// </summary>
	public void Initialize()
	{
		Initialize(CreateModelMesh());
	}

	/// <summary>
	/// Places the frame's outer corners in the pillar's XY plane; the bars are a_fBarWidth wide.
	/// </summary>
	public void UpdatePillar(float a_fWidth, float a_fLeftHeight, float a_fRightHeight, float a_fBarWidth)
	{
		float l_fHalfWidth = a_fWidth * 0.5f;
		float l_fScale = a_fBarWidth / mc_fModelBarWidth;
		TransformCorner(EPillarOriginType.BottomLeft, -l_fHalfWidth, 0.0f, l_fScale);
		TransformCorner(EPillarOriginType.BottomRight, l_fHalfWidth, 0.0f, l_fScale);
		TransformCorner(EPillarOriginType.TopLeft, -l_fHalfWidth, a_fLeftHeight, l_fScale);
		TransformCorner(EPillarOriginType.TopRight, l_fHalfWidth, a_fRightHeight, l_fScale);
		m_rGroupedVertexMesh.ApplyVertexGroupsTransformations();
	}

	#endregion

	#region PrivateImplementation

	const float mc_fModelBarWidth = 0.25f;

	/// <summary>
	/// A corner moves its extern and intern groups together, the intern one keeping its offset.
	/// </summary>
	void TransformCorner(EPillarOriginType a_eCorner, float a_fX, float a_fY, float a_fScale)
	{
		int l_iExternGroup = (int)a_eCorner;
		m_rGroupedVertexMesh.TransformVertexGroup(l_iExternGroup, a_fX, a_fY, 0.0f, a_fScale);
		m_rGroupedVertexMesh.TransformVertexGroup(l_iExternGroup + (int)EPillarOriginType.Count, a_fX, a_fY, 0.0f, a_fScale);
	}

	/// <summary>
	/// Outer corners at +-0.5; inner corners a bar width inside, the columns open at the bottom.
	/// </summary>
	static Mesh CreateModelMesh()
	{
		const float h = 0.5f;
		const float i = h - mc_fModelBarWidth;
		Mesh l_oMesh = new Mesh();
		l_oMesh.name = "ArcPillar";
		l_oMesh.vertices = new Vector3[]
		{
			new Vector3(-h, -h, 0), new Vector3(-h, h, 0), new Vector3(h, h, 0), new Vector3(h, -h, 0),
			new Vector3(-i, -h, 0), new Vector3(-i, i, 0), new Vector3(i, i, 0), new Vector3(i, -h, 0)
		};
		l_oMesh.triangles = new int[] { 0, 1, 5, 0, 5, 4, 1, 2, 6, 1, 6, 5, 6, 2, 3, 6, 3, 7 };
		return l_oMesh;
	}

	#endregion
}
