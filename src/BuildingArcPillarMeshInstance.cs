using UnityEngine;

/// <summary>
/// The arc pillar of a bay: a portal frame across the building's width, rebuilt when the
/// building's shape or dimensions change.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Building/Mesh/BuildingArcPillarMeshInstance")]
public class BuildingArcPillarMeshInstance : BuildingShapeAndDimensionsAttribute
{
	#region PublicInterface

	/// <summary>
	/// The columns stand at the side walls, from the ground to each wall's height.
	/// </summary>
	public void UpdateCreation()
	{
		if (m_oMeshCreator == null)
		{
			m_oMeshCreator = new ArcPillarMeshCreator();
		}
		if (m_oMeshCreator.Mesh == null)
		{
			m_oMeshCreator.Initialize();
		}

		BuildingShapeAndDimensions l_rShape = ShapeAndDimensions;
		m_oMeshCreator.UpdatePillar(l_rShape.Width, l_rShape.Height, l_rShape.RightHeight, Parameters_Columns.Instance.columnWidth);
		BuildingMeshUtility.EnsureMeshFilterHasTheBuildingMesh(gameObject, m_oMeshCreator.Mesh);
	}

	#endregion

	#region BuildingShapeAndDimensionsAttribute

	protected override void OnShapeOrDimensionChange()
	{
		UpdateCreation();
	}

	#endregion

	#region Fields

	[SerializeField][HideInInspector]
	ArcPillarMeshCreator m_oMeshCreator;

	#endregion
}
