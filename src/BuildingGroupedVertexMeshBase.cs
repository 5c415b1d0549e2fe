/*
 * Base component that owns a grouped vertex mesh and keeps it fitted to the building's shape and
 * dimensions. Subclasses build the mesh in CreateAndSelectCurrentGroupedVertexMesh and shape it in
 * UpdateGroupedVertexMeshShapeAndDimension, and the vertex-grouping callbacks are handed to
 * GroupedVertexMesh as delegates when it is constructed. Initialisation builds the mesh and then
 * shapes it, and shape or dimension changes reshape it. On each update, subclasses first check
 * their own inputs, then the current mesh goes to BuildingMeshUtility for the MeshFilter. The
 * m_bValid flag gates every reshape.
 */
using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("PrivozaSmallBuildings/Building/Mesh/BuildingGroupedVertexMeshBase")]
public abstract class BuildingGroupedVertexMeshBase : BuildingShapeAndDimensionsAttribute
{
    //------------------------------------------------------------------------------------------------------------------
    // protected properties
    //------------------------------------------------------------------------------------------------------------------
    [HideInInspector, SerializeField] protected GroupedVertexMesh m_rCurrentGroupedVertexMesh;
    /// <summary>
    /// Subclasses set this once a usable source mesh exists, and OnClear clears it. While it is
    /// false, reshaping is skipped even if a grouped mesh object is still held.
    /// </summary>
    [SerializeField, HideInInspector] protected bool m_bValid;

    //------------------------------------------------------------------------------------------------------------------
    // protected methods
    //------------------------------------------------------------------------------------------------------------------
     protected void AskToUpdateGroupedVertexShapeAndDimension()
	{
		UpdateCurrentGroupedVertexMeshShapeAndDimension();
	}

    protected GroupedVertexMesh CreateNewGroupVertexMesh( Mesh a_rSourceMesh )
	{
		// The delegates bind to the virtual methods, so the grouped mesh calls back into whatever
		// overrides the concrete subclass provides.
		return new GroupedVertexMesh( a_rSourceMesh,
			new GroupedVertexMesh.ChooseVertexGroupIndexFunction( ChooseVertexGroupIndex ), 
			new GroupedVertexMesh.GetVertexGroupOriginFunction( GetVertexGroupOrigin ), 
			new GroupedVertexMesh.CreateWorkingMeshFromModelMesh( CreateWorkingMeshFromModelMesh ) );
	}

    protected virtual Mesh CreateWorkingMeshFromModelMesh( Mesh a_rModelMesh )
    {
        // A mesh whose name contains "Instance" is used as it is; any other mesh goes through
        // gkMeshCopyUtility.CopyMesh first.
        if( a_rModelMesh.name.Contains( "Instance" ) )
        {
            return a_rModelMesh;
        }

        return gkMeshCopyUtility.CopyMesh( a_rModelMesh );
    }
    //------------------------------------------------------------------------------------------------------------------
    // virtual  methods
    //------------------------------------------------------------------------------------------------------------------
    protected virtual int ChooseVertexGroupIndex( Vector3 a_f3Vertex )
	{
		// By default every vertex falls into group 0, and every group origin is zero.
		return 0;
	}

	protected virtual Vector3 GetVertexGroupOrigin( int a_iVertexGroupIndex )
	{
		return Vector3.zero;
	}

	protected virtual void UpdateGroupedVertexMeshShapeAndDimension( GroupedVertexMesh a_rGroupedVertexMesh, BuildingShapeAndDimensions a_rShapeAndDimension )
	{

    }

    protected virtual void OnWatchForMeshChange()
	{

    }

    protected virtual void CreateAndSelectCurrentGroupedVertexMesh()
	{
		
	}

    protected override void OnInitialize()
    {
        CreateAndSelectCurrentGroupedVertexMesh();

        if( m_rCurrentGroupedVertexMesh != null )
        {
            UpdateCurrentGroupedVertexMeshShapeAndDimension();
        }
    }

    protected override void OnClear()
    {
        m_bValid = false;
    }

    protected override void OnUpdate()
    {
        // Watching runs first, so a reshape triggered by a changed input such as thickness happens
        // before the mesh is handed to the MeshFilter in the same update.
        WatchForMeshChange();

        EnsureMeshFilterHasTheCurrentMesh();
    }

    protected override void OnShapeOrDimensionChange()
    {
        UpdateCurrentGroupedVertexMeshShapeAndDimension();
    }

    //------------------------------------------------------------------------------------------------------------------
    // private methods
    //------------------------------------------------------------------------------------------------------------------
    private void EnsureMeshFilterHasTheCurrentMesh()
    {
        if( m_rCurrentGroupedVertexMesh != null )
        {
            BuildingMeshUtility.EnsureMeshFilterHasTheBuildingMesh( gameObject, m_rCurrentGroupedVertexMesh.mesh );
        }
    }
    private void WatchForMeshChange()
    {
        OnWatchForMeshChange();
    }

    private void UpdateCurrentGroupedVertexMeshShapeAndDimension()
    {
        if( m_bValid )
        {
        	UpdateGroupedVertexMeshShapeAndDimension( m_rCurrentGroupedVertexMesh, ShapeAndDimensions );
        }
    }
}
