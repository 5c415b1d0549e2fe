/*
 * Builds the grouped vertex mesh from a source mesh when the base class asks for one. The mesh
 * comes from the assigned vertex-colour component if there is one, otherwise from the sourceMesh
 * field, and is then fitted to the current building dimensions and thickness.
 */
using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("PrivozaSmallBuildings/Building/Mesh/BuildingGroupedVertexMesh")]
public class BuildingGroupedVertexMesh : BuildingGroupedVertexMeshWithThickness
{
    //------------------------------------------------------------------------------------------------------------------
    // public properties
    //------------------------------------------------------------------------------------------------------------------
	public Mesh 				sourceMesh;
    public gkVertexColor        sourceVertexColor;

    //------------------------------------------------------------------------------------------------------------------
    // methods
    //------------------------------------------------------------------------------------------------------------------
    protected override void CreateAndSelectCurrentGroupedVertexMesh()
    {
        CreateMesh();
    }



	private void CreateMesh()
    {

        Mesh sourceMesh;

        if( sourceVertexColor == null )
        {
            sourceMesh = this.sourceMesh;
        }
        else
        {
            sourceVertexColor.ResetInstance();

            sourceMesh = sourceVertexColor.MeshInstance;
        }

        // With no source the flag stays false and the previously held grouped mesh is kept, so the
        // base class skips every reshape until a later call finds a source.
        m_bValid = sourceMesh != null;
        if( m_bValid )
        {
            m_rCurrentGroupedVertexMesh = CreateNewGroupVertexMesh( sourceMesh );
            AskToUpdateGroupedVertexShapeAndDimension();
        }
    }
}
