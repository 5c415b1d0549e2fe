/*
 * Creates and maintains a building's six surfaces and a ridge pole as child components, and
 * reshapes them from the building's structural vertices. OnInitialize grows or trims the surface
 * list to match the static definition table, initializes each surface with its definition in table
 * order, and rebuilds the lookup by surface kind. OnShapeOrDimensionChange gives each surface a
 * fixed set of vertex indices by list position. Because both steps go by position, the order of
 * the table must match the order of the UpdateSurface calls. Two empty attribute subclasses
 * follow.
 */
using System.Collections.Generic;
using UnityEngine;

#region Surfaces
[AddComponentMenu("PrivozaSmallBuildings/Building/Surface/BuildingSurfaces")]
[ExecuteInEditMode]
public class BuildingSurfaces : BuildingShapeAndDimensionsAttribute
{
    #region References
    [HideInInspector] [SerializeField] List<BuildingSurface> m_rSurfaces;
    [SerializeField] [HideInInspector] RidgePole m_oRidgePole;
    #endregion

    #region Optimizations
    /// <summary>
    /// Filled lazily and not serialized, so it is null after a reload until GetSurface or OnUpdate
    /// refills it.
    /// </summary>
    Dictionary<ESurface, BuildingSurface> m_oSurfacesDictionary;
    #endregion

    #region Parameters
    /// <summary>
    /// The position in this table fixes each surface's index in m_rSurfaces and the vertex set it
    /// receives in UpdateSurfaces.
    /// </summary>
    static SurfaceDefinition[] ms_oSurfacesDefinitions =
        new SurfaceDefinition[]
        {
            new SurfaceDefinition(ESurface.Front, ESurfaceType.EndWall),
            new SurfaceDefinition(ESurface.Left, ESurfaceType.SideWall),
            new SurfaceDefinition(ESurface.Back, ESurfaceType.EndWall),
            new SurfaceDefinition(ESurface.Right, ESurfaceType.SideWall),
            new SurfaceDefinition(ESurface.RoofLeft, ESurfaceType.Roof),
            new SurfaceDefinition(ESurface.RoofRight, ESurfaceType.Roof)
        };
    #endregion

    #region Singleton
    static BuildingSurfaces ms_oInstance = null;
    public static BuildingSurfaces Instance { get { return ms_oInstance; } }
    #endregion

    #region Accessors
    public RidgePole RidgePole { get { return m_oRidgePole; } }

    public List<BuildingSurface> Surfaces { get { return m_rSurfaces; } }
    #endregion

    #region API
    public void RemoveAllAccessories()
    {
        foreach(var oSurface in m_rSurfaces)
        {
            oSurface.RemoveAllAccessories();
        }
    }

    public BuildingSurface GetSurface(ESurface a_eSurface)
    {
        if (m_oSurfacesDictionary == null)
        {
            FillSurfacesDictionnary();
        }
        BuildingSurface rResult = null;
        // An unknown kind returns null.
        m_oSurfacesDictionary.TryGetValue(a_eSurface, out rResult);
        return rResult;
    }
    #endregion

    #region BuildingShapeAndDimensionsAttribute
    protected override void OnInitialize()
    {
        InitializeSurfaces();
    }

    protected override void OnClear()
    {
    }

    protected override void OnUpdate()
    {
        // Refills the lookup when a destroyed surface was replaced or when the dictionary was
        // lost.
        if(RecreateNullSurface() || m_oSurfacesDictionary == null)
        {
            FillSurfacesDictionnary();
        }
    }

    protected override void OnShapeOrDimensionChange()
    {
        UpdateSurfaces();
    }
    #endregion

    #region MonoBehaviour Callbacks
    protected override void Awake()
    {
        //Singleton mecanism
        if (ms_oInstance == null || !Application.isPlaying)
        {
            ms_oInstance = this;
        }
        else if(Application.isPlaying)
        {
            Debug.LogWarning("A singleton can only be instantiated once!");
            Destroy(gameObject);
            return;
        }

        base.Awake();
    }

    protected override void OnDestroy()
    {
        // Clears Instance even if another object holds it; that object's Update reclaims it on the
        // next frame.
        ms_oInstance = null;
        base.OnDestroy();
    }

    protected override void Update()
    {
        // Reclaims Instance every frame, for example after another instance's OnDestroy has
        // cleared it.
        if(ms_oInstance != this)
        {
            ms_oInstance = this;
        }
        base.Update();
    }
    #endregion

    #region Methods
    void InitializeSurfaces()
    {
        CreateOrDestroySurfacesIfNeeded();
        SetupSurfaces();
        FillSurfacesDictionnary();
    }

    void CreateOrDestroySurfacesIfNeeded()
    {
        if(m_oRidgePole == null)
        {
            m_oRidgePole = CreateRidgePole();
        }

        if(m_rSurfaces == null)
        {
            m_rSurfaces = new List<BuildingSurface>();
        }

        var iCurrentSurfaceCount = m_rSurfaces.Count;
        // Always 6, the number of definitions.
        var iTargetSurfaceCount = ms_oSurfacesDefinitions.Length;
        if (iCurrentSurfaceCount > iTargetSurfaceCount)
        {
            for (int i = iCurrentSurfaceCount - 1; i >= iTargetSurfaceCount; i--)
            {
                DestroySurface(m_rSurfaces[i]);
                m_rSurfaces.RemoveAt(i);
            }
        }
        else if (iCurrentSurfaceCount < iTargetSurfaceCount)
        {
            for (int i = iCurrentSurfaceCount; i < iTargetSurfaceCount; i++)
            {
                m_rSurfaces.Add(CreateSurface());
            }
        }

        var iLowestCount = Mathf.Min(iTargetSurfaceCount, iCurrentSurfaceCount);
        for (int i = 0; i < iLowestCount; i++)
        {
            if (m_rSurfaces[i] == null)
            {
                m_rSurfaces[i] = CreateSurface();
            }
        }
    }

    bool RecreateNullSurface()
    {
        bool bResult = false;
        for (int i = 0, iSurfaceCount = m_rSurfaces.Count; i < iSurfaceCount; i++)
        {
            if (m_rSurfaces[i] == null)
            {
                m_rSurfaces[i] = CreateSurface();
                SetupSurface(i);
                bResult = true;
            }
        }

        return bResult;
    }

    void SetupSurfaces()
    {
        SetupRidgePole();
        var iSurfaceCount = ms_oSurfacesDefinitions.Length;
        for (int i = 0; i < iSurfaceCount; i++)
        {
            SetupSurface(i);
        }
    }

    BuildingSurface CreateSurface()
    {
        return gkComponentUtility.Build<BuildingSurface>(gameObject);
    }

    void DestroySurface(BuildingSurface a_rSurface)
    {
        if(Application.isPlaying)
        {
            Destroy(a_rSurface.gameObject);
        }
        else
        {
            DestroyImmediate(a_rSurface.gameObject);
        }
    }

    RidgePole CreateRidgePole()
    {
        return gkComponentUtility.Build<RidgePole>(gameObject);
    }

    void UpdateSurfaces()
    {
        if(ShapeAndDimensions != null)
        {
            var f3StructuralVertices = ShapeAndDimensions.StructuralVertices;

            // Vertices 8 and 9 serve as the ridge pole's ends.
            UpdateRidgePole(
                f3StructuralVertices,
                8, 9);

            var iSurfaceIndex = 0;
            // Index 0 (Front) is a pentagon whose peak is ridge vertex 8.
            iSurfaceIndex = UpdateSurface(
                iSurfaceIndex,
                f3StructuralVertices,
                new int[]{
                    0,
                    4,
                    8,
                    7,
                    3
                    });
            // Index 1 (Left) is a quad.
            iSurfaceIndex = UpdateSurface(
                iSurfaceIndex,
                f3StructuralVertices,
                new int[]{
                    1,
                    5,
                    4,
                    0
                });
            // Index 2 (Back) is a pentagon whose peak is ridge vertex 9.
            iSurfaceIndex = UpdateSurface(
                iSurfaceIndex,
                f3StructuralVertices,
                new int[]
                {
                    2,
                    6,
                    9,
                    5,
                    1
                });
            // Index 3 (Right) is a quad.
            iSurfaceIndex = UpdateSurface(
                iSurfaceIndex,
                f3StructuralVertices,
                new int[]{
                    3,
                    7,
                    6,
                    2
                });
            // Any roof type other than the two listed leaves both roof surfaces unchanged.
            switch (BuildingShapeAndDimensions.Instance.RoofType)
            {
                case ERoofType.SinglePitch:
                    iSurfaceIndex = UpdateSurface(
                        iSurfaceIndex,
                        f3StructuralVertices,
                        new int[]
                        {
                            5,
                            6,
                            7,
                            4
                        });
                    // A single-pitch roof gives RoofRight four copies of vertex 6, a polygon
                    // collapsed to one point.
                    iSurfaceIndex = UpdateSurface(
                        iSurfaceIndex,
                        f3StructuralVertices,
                        new int[]
                        {
                            6,
                            6,
                            6,
                            6
                        });
                    break;
                case ERoofType.DoublePitch:
                    iSurfaceIndex = UpdateSurface(
                        iSurfaceIndex,
                        f3StructuralVertices,
                        new int[]
                        {
                            5,
                            9,
                            8,
                            4
                        });
                    // The returned index is not needed after the last surface.
                    UpdateSurface(
                        iSurfaceIndex,
                        f3StructuralVertices,
                        new int[]
                        {
                            7,
                            8,
                            9,
                            6
                        });
                    break;
            }
        }
    }

    void SetupSurface(int a_iSurfaceIndex)
    {
        var rSurface = m_rSurfaces[a_iSurfaceIndex];
        rSurface.Initialize(ms_oSurfacesDefinitions[a_iSurfaceIndex]);
    }

    void SetupRidgePole()
    {
        m_oRidgePole.Initialize();
    }

    int UpdateSurface(
        int iSurfaceIndex,
        Vector3[] a_rBuildingVertices,
        int[] a_oVerticesIndices)
    {
        m_rSurfaces[iSurfaceIndex].UpdateSurface(
            a_rBuildingVertices,
            a_oVerticesIndices);
        // Returns the next index so the calls can be chained.
        return iSurfaceIndex + 1;
    }

    void UpdateRidgePole(
        Vector3[] a_rBuildingVertices,
        int a_iBeginIndex,
        int a_iEndIndex)
    {
        var f3Begin = a_rBuildingVertices[a_iBeginIndex];
        var f3End = a_rBuildingVertices[a_iEndIndex];
        // The ridge pole's up direction is always world up.
        var f3Up = Vector3.up;
        m_oRidgePole.UpdateRidgePole(f3Begin, f3End, f3Up);
    }

    void FillSurfacesDictionnary()
    {
        if(m_oSurfacesDictionary == null)
        {
            m_oSurfacesDictionary = new Dictionary<ESurface, BuildingSurface>();
        }
        else
        {
            m_oSurfacesDictionary.Clear();
        }
        foreach(var oSurface in m_rSurfaces)
        {
            // Dictionary.Add throws if two surfaces report the same kind, so each kind must be
            // unique, as initializing from the table gives.
            m_oSurfacesDictionary.Add(oSurface.surface, oSurface);
        }
    }
    #endregion
}
#endregion

#region Templates

#region Surface

/// <summary>
/// Overrides both hooks with empty bodies, so it adds no behavior to its base.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Building/BuildingSurfaceAttributeTemplate")]
[ExecuteInEditMode]
public class BuildingSurfaceAttributeTemplate : BuildingSurfaceAttribute
{
    #region BuildingSurfaceAttribute
    protected override void OnLateUpdate()
    {
    }

    protected override void OnSurfaceChange()
    {
    }
    #endregion
}
#endregion

#region Building
/// <summary>
/// Overrides all four hooks with empty bodies, so it adds no behavior to its base.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("PrivozaSmallBuildings/Building/BuildingShapeAndDimensionsAttributeTemplate")]
public class BuildingShapeAndDimensionsAttributeTemplate : BuildingShapeAndDimensionsAttribute
{
    #region BuildingShapeAndDimensionsAttribute
    protected override void OnInitialize()
    {
    }

    protected override void OnClear()
    {
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnShapeOrDimensionChange()
    {
    }
    #endregion
}
#endregion
#endregion
