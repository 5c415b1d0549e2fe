/*
 * Builds and refreshes one face of a building from a shared vertex array and the indices of that
 * face's corners. Initialize sets which face this is, gives it a polygon whose plane is this
 * object's transform, and then makes an origin transform on which bays, panels and accessories
 * components are built. UpdateSurface moves and turns this transform onto the face, refills the
 * polygon, puts the origin at the polygon's local minimum, and then asks bays, panels and
 * accessories to update, in that order. The origin, bays, panels and accessories update steps each
 * rebuild their piece first if its serialized reference is null.
 */
using UnityEngine;


/// <summary>
/// Pairs a face with its kind; Initialize copies both values onto a BuildingSurface.
/// </summary>
public class SurfaceDefinition
{
	public SurfaceDefinition( ESurface a_eSurface, ESurfaceType a_eSurfaceType )
	{
		surface = a_eSurface;
		surfaceType = a_eSurfaceType;
	}
	public ESurface 		surface;
	public ESurfaceType 	surfaceType;
}


[AddComponentMenu("PrivozaSmallBuildings/Building/Surface/BuildingSurface")]
public class BuildingSurface : EditableElement 
{
    #region PublicInterface
	public ESurface 		surface;
	public ESurfaceType 	surfaceType;

    /// <summary>
    /// Only Roof maps to roof panels; EndWall, SideWall and any other type fall back to wall
    /// panels.
    /// </summary>
    public EPanelGenre PanelGenre
    {
        get
        {
            switch( surfaceType )
            {
                case ESurfaceType.Roof:
                {
                    return EPanelGenre.Roof;
                }
                case ESurfaceType.EndWall:
                case ESurfaceType.SideWall:
                default:
                {
                    return EPanelGenre.Wall;
                }
            }
        }
    }

	public Transform Origin
	{
		get { return m_oSurfaceOrigin; }
	}
	
	/// <summary>
	/// Only roof surfaces hand out the one ridge pole kept by the BuildingSurfaces singleton; every
	/// wall gets null.
	/// </summary>
	public RidgePole RidgePole
	{
		get
		{
			if( surfaceType == ESurfaceType.Roof )
			{
				return BuildingSurfaces.Instance.RidgePole;
			}
			else
			{
				return null;
			}
		}
	}
	
	public gkPolygon2DWithTransform Polygon
	{
		get { return m_oPolygon; }
	}
	
	public BuildingSurfacePanels Panels
	{
		get { return m_oSurfacePanels; }
	}

	public SurfaceAccessories Accessories
	{
		get { return m_oSurfaceAccessories; }
	}	

	public BuildingSurfaceBays Bays
	{
		get { return m_oSurfaceBays; }
	}

    public void RemoveAllAccessories() 
	{
		m_oSurfaceAccessories.RemoveAllAccessories();
	}

	public void StartSurfaceEditing()
	{
		m_oSurfaceAccessories.StartSurfaceEditing();
	}
	
	public void StopSurfaceEditing()
	{
		m_oSurfaceAccessories.StopSurfaceEditing();
	}

    #endregion

    #region Utilities

	/// <summary>
	/// Only Front gives the Front end wall; Back, Right, Left and any other value give Back, so a
	/// side face passed here also comes back as Back.
	/// </summary>
	public static EEndWallType GetEndWallType( ESurface a_eSurface )
    {
        switch( a_eSurface )
        {
            case ESurface.Front:
            {
                return EEndWallType.Front;
            }
            case ESurface.Back:
            case ESurface.Right:
            case ESurface.Left:
            default:
            {
                return EEndWallType.Back;
            }
        }
    }

    #endregion
    
	#region PrivateImplementation
	

    /// <summary>
    /// Order matters: the polygon's plane is this transform, so it is placed before the vertices
    /// are added; the origin reads the refreshed polygon, so it comes after them; and bays, panels
    /// and accessories are built on the origin, so they update last.
    /// </summary>
    public void UpdateSurface( Vector3[] a_rBuildingVertices, int[] a_oVerticesIndices )
    {
        UpdateSurfaceTransform( a_rBuildingVertices, a_oVerticesIndices );
        
        UpdateSurfaceVertices( a_rBuildingVertices, a_oVerticesIndices );

        UpdateSurfaceOrigin();

        UpdateSurfaceBays();

        UpdateSurfacePanels();

        UpdateSurfaceAccessories();
    }

	/// <summary>
	/// Must run before UpdateSurface, because the transform and vertex steps use m_oPolygon without
	/// a null check. Each call replaces the polygon. The name is set first because the origin is
	/// named from it: surface Front gives "BuildingSurface_Front" and
	/// "BuildingSurface_Front_Origin".
	/// </summary>
	public void Initialize( SurfaceDefinition a_rSurfaceDefinition )
    {
        surface = a_rSurfaceDefinition.surface;
		surfaceType = a_rSurfaceDefinition.surfaceType;
		name = "BuildingSurface_" + surface;
		m_oPolygon = new gkPolygon2DWithTransform();
        m_oPolygon.polygonXYPlaneTransform = transform;
        InitializeSurfaceOrigin();
        InitializeSurfaceBays();
        InitializeSurfacePanels();
        InitializeSurfaceAccessories();
    }


	/// <summary>
	/// Places this transform at the mean of the face's corners and turns it against the face
	/// normal. The normal is the normalized sum of unit normals of the triangles that run from the
	/// mean to each edge.
	/// </summary>
	void UpdateSurfaceTransform( Vector3[] a_rBuildingVertices, int[] a_oVerticesIndices )
	{
		//Compute approximative mean position
		Vector3 s_f3MeanPosition = Vector3.zero;
		int s_iSurfaceVerticesCount = a_oVerticesIndices.Length;
		foreach( int s_iVertexIndice in a_oVerticesIndices )
		{
			Vector3 s_vertex = a_rBuildingVertices[s_iVertexIndice];
			s_f3MeanPosition += s_vertex;
		}
		if( s_iSurfaceVerticesCount > 0 )
		{
			s_f3MeanPosition /= (float)s_iSurfaceVerticesCount;
		}
		
		//Avearage out polygon normal
		Vector3 s_f3PolygonNormal = Vector3.zero;
		// The modulo closes the loop from the last corner back to the first. Example: corners
		// (0,0,0), (1,0,0), (1,1,0), (0,1,0) give the mean (0.5,0.5,0), and each cross product
		// points along +z, so the normal is (0,0,1) and the transform's forward becomes -z.
		for( int i=0; i<s_iSurfaceVerticesCount; i++ )
		{
			Vector3 s_v1 = a_rBuildingVertices[a_oVerticesIndices[i]];
			Vector3 s_v2 = a_rBuildingVertices[a_oVerticesIndices[(i + 1) % s_iSurfaceVerticesCount]];
			
			Vector3 s_f3Normal = Vector3.Cross( s_v1 - s_f3MeanPosition, s_v2 - s_f3MeanPosition );
			// A zero-length cross product, from a repeated corner or one in line with the mean,
			// stays zero after Normalize and adds nothing to the sum.
			s_f3Normal.Normalize();
			
			s_f3PolygonNormal += s_f3Normal;
		}
		s_f3PolygonNormal.Normalize();
		
		//Recompute surface transform
		Transform s_oPolygonXYPlaneTransform = m_oPolygon.polygonXYPlaneTransform;
		// With no indices, or with corners that all lie on a line, the normal is zero and the
		// transform is left where it was.
		if( s_oPolygonXYPlaneTransform != null && s_f3PolygonNormal != Vector3.zero)
		{
            s_oPolygonXYPlaneTransform.localPosition = s_f3MeanPosition;
            s_oPolygonXYPlaneTransform.localRotation = Quaternion.LookRotation( -s_f3PolygonNormal );
		}
	}
	
	
	/// <summary>
	/// Corners come in the parent's space, so transform.parent is passed as their frame.
	/// </summary>
	void UpdateSurfaceVertices( Vector3[] a_rBuildingVertices, int[] a_oVerticesIndices )
	{
		m_oPolygon.ClearVertices();
		
		foreach( int s_iVertexIndice in a_oVerticesIndices )
		{
			Vector3 vertex = a_rBuildingVertices[s_iVertexIndice];
			m_oPolygon.AddVertex( vertex, transform.parent );
		}
	}
	
	#region DeveloppementIndication

	void OnDrawGizmosSelected()
	{
		DisplayPolygonGizmos();
	}

	void DisplayPolygonGizmos()
	{
		if( m_oPolygon != null )
		{
			m_oPolygon.DisplayGizmos(	drawLines : true,
			                          	drawVertices : true,
			                          	drawNormals : true,
			                           	a_oLineColor : Color.green,
			                           	a_oNormalColor : Color.blue,
			                          	a_fNormalScale : 0.01f );
		}
	}
	
	#endregion

    #region SurfaceBays

    /// <summary>
    /// Reuses a serialized bays component if one exists, and either way binds it to this surface
    /// again.
    /// </summary>
    void InitializeSurfaceBays()
    {
        if( m_oSurfaceBays == null )
        {
            m_oSurfaceBays = CreateSurfaceBays();
        }
        m_oSurfaceBays.Initialize( this );
    }

    /// <summary>
    /// Built on the origin, so the bays follow its position.
    /// </summary>
    BuildingSurfaceBays CreateSurfaceBays()
    {
        return gkComponentUtility.Build<BuildingSurfaceBays>( m_oSurfaceOrigin );
    }

    void UpdateSurfaceBays()
    {
        if( m_oSurfaceBays == null )
        {
            InitializeSurfaceBays();
        }
        m_oSurfaceBays.UpdateSurfaceBays();
    }
    
    #endregion

    #region SurfacePanels
    /// <summary>
    /// Reuses a serialized panels component if one exists, and either way binds it to this surface
    /// again.
    /// </summary>
    void InitializeSurfacePanels()
    {
        if( m_oSurfacePanels == null )
        {
            m_oSurfacePanels = CreateSurfacePanels();
        }
        m_oSurfacePanels.Initialize( this );
    }

    BuildingSurfacePanels CreateSurfacePanels()
    {
        return gkComponentUtility.Build<BuildingSurfacePanels>( m_oSurfaceOrigin );
    }

    void UpdateSurfacePanels()
    {
        if( m_oSurfacePanels == null )
        {
            InitializeSurfacePanels();
        }
        m_oSurfacePanels.UpdateSurfacePanels();
    }

    #endregion

    #region SurfaceAccessories

    /// <summary>
    /// Reuses a serialized accessories component if one exists, and either way binds it to this
    /// surface again.
    /// </summary>
    void InitializeSurfaceAccessories()
    {
        if( m_oSurfaceAccessories == null )
        {
            m_oSurfaceAccessories = CreateSurfaceAccessories();
        }
        m_oSurfaceAccessories.Initialize( this );
    }
    
    SurfaceAccessories CreateSurfaceAccessories()
    {
        return gkComponentUtility.Build<SurfaceAccessories>( m_oSurfaceOrigin );
    }
    
    void UpdateSurfaceAccessories()
    {
        if( m_oSurfaceAccessories == null )
        {
            InitializeSurfaceAccessories();
        }
        m_oSurfaceAccessories.UpdateSurfaceAccessories();
    }
    
    #endregion

    #region Origin

    /// <summary>
    /// The name is refreshed even when the origin already exists, so a surface that is initialized
    /// again keeps its origin's name in step with its own.
    /// </summary>
    void InitializeSurfaceOrigin()
    {
        if( m_oSurfaceOrigin == null )
        {
            m_oSurfaceOrigin = CreateSurfaceOrigin();
        }
        
        m_oSurfaceOrigin.name = name + "_Origin";
    }
    
    Transform CreateSurfaceOrigin()
    {
        return gkComponentUtility.Build<Transform>( gameObject );
    }
    
    /// <summary>
    /// The origin sits at the polygon's local minimum with no rotation of its own, so the pieces
    /// built on it share the surface's axes and start from that corner.
    /// </summary>
    void UpdateSurfaceOrigin()
    {
        if( m_oSurfaceOrigin == null )
        {
            InitializeSurfaceOrigin();
        }
        
        Vector3 localMinPosition = Polygon.ComputeLocalMin();

		m_oSurfaceOrigin.localPosition = localMinPosition;
		m_oSurfaceOrigin.localRotation = Quaternion.identity;
    }
    
    #endregion

	#endregion
	
	#region Fields

    /// <summary>
    /// These references are hidden but serialized, so they survive save and reload; this is why the
    /// initialize steps reuse them rather than always building new ones.
    /// </summary>
    [HideInInspector][SerializeField]
    BuildingSurfaceBays m_oSurfaceBays;

    [SerializeField][HideInInspector]
    BuildingSurfacePanels m_oSurfacePanels;
    
	[HideInInspector][SerializeField]
	SurfaceAccessories m_oSurfaceAccessories;
    
	[HideInInspector][SerializeField]
	Transform m_oSurfaceOrigin;	

	[SerializeField][HideInInspector]
	Transform m_oForbiddenZones;

    /// <summary>
    /// Serialized with the surface, but Initialize always replaces it with a new polygon.
    /// </summary>
    [SerializeField]
    gkPolygon2DWithTransform m_oPolygon;

	#endregion

}
