/*
 * Adds a thickness value to the grouped vertex mesh. Each update compares it with the last value
 * seen and requests a reshape when it differs, and the vertex-group transform helper passes it on
 * to GroupedVertexMesh, so subclasses shaping their groups use the current thickness.
 */
using UnityEngine;


[ExecuteInEditMode, AddComponentMenu("PrivozaSmallBuildings/Building/Mesh/BuildingGroupedVertexMeshWithThickness")]
public abstract class BuildingGroupedVertexMeshWithThickness : BuildingGroupedVertexMeshBase
{
    //------------------------------------------------------------------------------------------------------------------
    // private properties
    //------------------------------------------------------------------------------------------------------------------
	[SerializeField, HideInInspector ] private float m_fLastThickness;

    //------------------------------------------------------------------------------------------------------------------
    // public properties
    //------------------------------------------------------------------------------------------------------------------
	public float thickness = 1.0f;

	//#############################################################################################
	// BEGIN PROTECTED
	//#############################################################################################

	//------------------------------------------------------------------------------------------------------------------
	// virtual methods
	//------------------------------------------------------------------------------------------------------------------
	protected override void OnWatchForMeshChange()
	{
		WatchForThicknessChange();
	}
	
	//------------------------------------------------------------------------------------------------------------------
	// private methods
	//------------------------------------------------------------------------------------------------------------------
	private void WatchForThicknessChange()
	{
		// The comparison is exact, so any edit however small triggers a reshape. The stored value
		// is updated before the request, so the same value is not applied again on the next
		// update.
		if( thickness != m_fLastThickness )
        {
            m_fLastThickness = thickness;

            AskToUpdateGroupedVertexShapeAndDimension();
        }
	}

    //------------------------------------------------------------------------------------------------------------------
    // protected methods
    //------------------------------------------------------------------------------------------------------------------
     protected void TransformVertexGroup( GroupedVertexMesh a_rGroupeVertexMesh, int a_iVertexGroupIndex, float a_fX, float a_fY, float a_fZ )
	{
		// Subclasses call this from their shape update with a group index and the x, y and z
		// values; the thickness of this component is added as the last argument.
		a_rGroupeVertexMesh.TransformVertexGroup( a_iVertexGroupIndex, a_fX, a_fY, a_fZ, thickness );
	}



	//#############################################################################################
	// END PROTECTED
	//#############################################################################################

}
