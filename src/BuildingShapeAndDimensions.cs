/*
 * Holds the building's editable shape parameters (width, length, height, roof type and slope,
 * panel choices, side-wall bay spacings) and turns them into ten structural vertices plus cached
 * roof heights for other components. Public setters write into the shapeAndDimensions block and
 * then call UpdateBuildingVerticesIfNeeded. That method compares the block with a snapshot taken
 * at the last rebuild, and only a difference triggers a coherence pass, a vertex rebuild, a new
 * snapshot and the onShapeOrDimensionChange event. Update repeats the check every frame, so direct
 * field edits are picked up too. Side-wall bays are kept consistent with the length: a changed
 * length regenerates the bays, while an unchanged length is reset to the sum of the bay spacings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu( "PrivozaSmallBuildings/Building/BuildingShapeAndDimensions" )]
public class BuildingShapeAndDimensions : MonoBehaviour
{
  /// <summary>
  /// Size of m_oStructuralVertices; Initialize recreates all resources when the serialized array is
  /// missing or has any other length.
  /// </summary>
  const int mc_iStructuralVertexCount = 10;

  /// <summary>
  /// Side-wall bay layout: sideWallBaySpacings holds one spacing per bay, with the first and last
  /// entries being the extremity bays; EnsureCoherence regenerates the list whenever its size
  /// differs from sideWallBayCount.
  /// </summary>
  [System.Serializable]
  public class SideWallBaysParameters
  {
    public int sideWallBayCount = 4;
    public List<float> sideWallBaySpacings = new List<float>();



    /// <summary>
    /// Called by the outer EnsureCoherence only when the length is unchanged since the last
    /// rebuild. A count/list mismatch regenerates the spacings from the current length; otherwise
    /// the bays win and the ref length (the owning length field) becomes their sum, so editing one
    /// spacing changes the building length on the next update.
    /// </summary>
    public void EnsureCoherence( ref float a_fSideLength )
    {
      if ( sideWallBaySpacings.Count != sideWallBayCount )
      {
        OnSideWallBayCountChange( sideWallBayCount, true );
      }
      else
      {
        a_fSideLength = ComputeSideWallLength();
      }
    }


    /// <summary>
    /// Rebuilds the bays from scratch for the singleton's current length: Parameters_BaySpacing
    /// picks the starting count, then the length branch of OnSideWallBayCountChange splits the
    /// length into default-spaced inner bays and two extremity bays.
    /// </summary>
    public void OnSideWallLengthChange()
    {
      sideWallBayCount = Parameters_BaySpacing.Instance.ComputeStartingSideWallBayCount( BuildingShapeAndDimensions.Instance.Length );
      OnSideWallBayCountChange( sideWallBayCount, true );
    }

    /// <summary>
    /// Checks each spacing against the current size category's rule, using the extremity rule for
    /// the first and last bays and the inner rule otherwise. The first violation stops the scan and
    /// the whole layout is regenerated from the length; if every spacing passes, the layout is left
    /// untouched.
    /// </summary>
    public void OnSizeCategoryChange()
    {
      bool spacingsObeyConstraints = true;
      {
        int sideWallBaySpacingIndex = 0;
        foreach ( float sideWallBaySpacing in sideWallBaySpacings )
        {
          AccessoryDimension dimension;
          if ( sideWallBaySpacingIndex == 0 || sideWallBaySpacingIndex == sideWallBaySpacings.Count - 1 )
          {
            dimension = Parameters_BaySpacing.Instance.SideWallExtremityBaySpacingDimension;
          }
          else
          {
            dimension = Parameters_BaySpacing.Instance.SideWallBaySpacingDimension;
          }
          if ( !dimension.ObeyConstraint( sideWallBaySpacing ) )
          {
            spacingsObeyConstraints = false;
            break;
          }
          sideWallBaySpacingIndex++;
        }
      }
      if ( !spacingsObeyConstraints )
      {
        OnSideWallLengthChange();
      }
    }

    public int GetSideWallBayCount()
    {
      return ( sideWallBayCount );
    }

    /// <summary>
    /// The request is clamped through Parameters_BaySpacing before the comparison, so an
    /// out-of-range value can resolve to the current count and change nothing.
    /// </summary>
    public void SetSideWallBayCount( int a_iSideWallBayCount )
    {
      int iClampedSideWallBayCount = ClampSideWallBayCount( a_iSideWallBayCount );
      if ( sideWallBayCount != iClampedSideWallBayCount )
      {
        // Spacings are rebuilt before the new count is stored; OnSideWallBayCountChange takes its
        // count from the argument and reads the existing extremity spacings from the list.
        OnSideWallBayCountChange( iClampedSideWallBayCount );

        sideWallBayCount = iClampedSideWallBayCount;
      }
    }

    /// <summary>
    /// No rebuild happens here; the new total length is applied when the next update's coherence
    /// pass sums the spacings.
    /// </summary>
    public void SetSideWallBaySpacing( int a_iBayIndex, float a_fBaySpacing )
    {
      sideWallBaySpacings[ a_iBayIndex ] = a_fBaySpacing;
    }

    public float GetSideWallBaySpacing( int a_iBayIndex )
    {
      return ( sideWallBaySpacings[ a_iBayIndex ] );
    }

    /// <summary>
    /// Compares the counts first, then each spacing against the same index of the other list;
    /// floats are compared exactly.
    /// </summary>
    public bool EqualsTo( SideWallBaysParameters a_rDimensions )
    {
      if ( sideWallBayCount == a_rDimensions.sideWallBayCount )
      {
        int iBayIndex = 0;
        foreach ( float fBaySpacing in sideWallBaySpacings )
        {
          if ( fBaySpacing != a_rDimensions.sideWallBaySpacings[ iBayIndex ] )
          {
            return ( false );
          }
          ++iBayIndex;
        }
        return ( true );
      }
      else
        return ( false );
    }

    /// <summary>
    /// Refills the target's own list rather than handing it this list, so later edits to one block
    /// do not alter the other.
    /// </summary>
    public void CopyTo( SideWallBaysParameters a_rDimensions )
    {
      a_rDimensions.sideWallBayCount = sideWallBayCount;
      a_rDimensions.sideWallBaySpacings.Clear();
      a_rDimensions.sideWallBaySpacings.AddRange( sideWallBaySpacings );
    }

    static int ClampSideWallBayCount( int a_iSideWallBayCount )
    {
      return ( Parameters_BaySpacing.Instance.ClampSideWallBayCount( a_iSideWallBayCount ) );
    }

    /// <summary>
    /// Rebuilds the whole list for a_iNewSideWallBayCount bays: one left extremity bay, max(count −
    /// 2, 0) inner bays and one right extremity bay, with spacings kept on a 0.1 grid.
    /// </summary>
    void OnSideWallBayCountChange( int a_iNewSideWallBayCount, bool a_bFromLengthChange = false )
    {
      float fSideLength = BuildingShapeAndDimensions.Instance.Length;
      int iSideWallBayCount = a_iNewSideWallBayCount;
      int iInnerSideWallBayCount = iSideWallBayCount - 2;
      if ( iInnerSideWallBayCount < 0 )
      {
        iInnerSideWallBayCount = 0;
      }
      float fSpacingStep = 0.1f;
      float fInnerSideBaysTotalLength;
      float fInnerSideBaysSpacing;
      float fLeftSideBaySpacing;
      float fRightSideBaySpacing;
      // After a length change, the inner bays take the default spacing and the rest of the length
      // is split between the two extremity bays in 0.1 steps, with an odd step going to the left
      // bay. Example: length 20.1, four bays, default inner spacing 6 → inner total 12, extremity
      // total 8.1 = 81 steps, right 40 steps = 4.0, left 41 steps = 4.1.
      if ( a_bFromLengthChange )
      {
        fInnerSideBaysSpacing = Parameters_BaySpacing.Instance.DefaultInnerBaySpacing;
        fInnerSideBaysTotalLength = iInnerSideWallBayCount * fInnerSideBaysSpacing;
        float fExtremityBaysTotalLength = fSideLength - fInnerSideBaysTotalLength;
        int iLengthTotal = Mathf.RoundToInt( fExtremityBaysTotalLength / fSpacingStep );
        int iRightBayStepCount = iLengthTotal / 2;
        int iLeftBayStepCount = iRightBayStepCount + iLengthTotal % 2;
        fLeftSideBaySpacing = iLeftBayStepCount * fSpacingStep;
        fRightSideBaySpacing = iRightBayStepCount * fSpacingStep;
      }
      else
      {
        // After a count change, the inner total comes from Parameters_BaySpacing and is divided
        // evenly among the inner bays, while both extremity bays keep their current spacings.
        fInnerSideBaysTotalLength = Parameters_BaySpacing.Instance.InnerSideBaysTotalLength;
        fInnerSideBaysSpacing = fInnerSideBaysTotalLength / iInnerSideWallBayCount;
        fLeftSideBaySpacing = sideWallBaySpacings[ 0 ];
        fRightSideBaySpacing = sideWallBaySpacings[ sideWallBaySpacings.Count - 1 ];
      }
      // The even inner spacing is floored onto the 0.1 grid; the amount lost, multiplied by the
      // inner bay count, is handed back below as whole steps.
      float fBaySpacingToUse = Mathf.FloorToInt( fInnerSideBaysSpacing / fSpacingStep ) * fSpacingStep;
      sideWallBaySpacings.Clear();
      sideWallBaySpacings.Add( fLeftSideBaySpacing );
      for ( int i = 0; i < iInnerSideWallBayCount; ++i )
      {
        sideWallBaySpacings.Add( fBaySpacingToUse );
      }
      sideWallBaySpacings.Add( fRightSideBaySpacing );
      // Example: an inner total of 25 over 4 inner bays gives 6.25, floored to 6.2, so 4 × 0.05 =
      // 0.2 remains, which is 2 steps.
      float fRemainsLength = iInnerSideWallBayCount * ( fInnerSideBaysSpacing - fBaySpacingToUse );
      if ( fRemainsLength < 0 )
      {
        fRemainsLength = 0;
      }
      int iRemainsLength = Mathf.RoundToInt( fRemainsLength / fSpacingStep );
      // Logs when the remainder does not come out close to a whole number of steps.
      if ( ( iRemainsLength - ( fRemainsLength / fSpacingStep ) ) > 0.001f )
      {
        Debug.LogWarning( "Remains : " + iRemainsLength + " != " + fRemainsLength / fSpacingStep );
      }

      // Gives out the remaining steps one per inner bay, alternating from the outer ends inward
      // (inner index 0, last, 1, last − 1, …) to keep the layout roughly symmetric. Continuing the
      // example, inner bays 0 and 3 get +0.1, giving 6.3, 6.2, 6.2, 6.3 (total 25). The +1 offset
      // skips the left extremity bay.
      for ( int i = 0; ( iRemainsLength > 0 ) && ( i < iInnerSideWallBayCount ); ++i, --iRemainsLength )
      {
        //Compute alternate index
        int iIndex;
        if ( ( i % 2 ) == 0 )
        {
          iIndex = i / 2;
        }
        else
        {
          iIndex = ( iInnerSideWallBayCount - 1 ) - ( i / 2 );
        }

        sideWallBaySpacings[ 1 + iIndex ] += fSpacingStep;
      }
    }


    /// <summary>
    /// Sum of all spacings; this becomes the building length when the bays are authoritative.
    /// </summary>
    float ComputeSideWallLength()
    {
      float length = 0;
      foreach ( float fBaySpacing in sideWallBaySpacings )
      {
        length += fBaySpacing;
      }
      return ( length );
    }
  }


  /// <summary>
  /// Raised by OnPanelTypeChange, OnParapetChange and at the end of each vertex rebuild
  /// respectively; each is null while nothing is subscribed.
  /// </summary>
  public Action onPanelTypeChange;
  public Action onParapetChange;
  public Action onShapeOrDimensionChange;

  /// <summary>
  /// Full set of editable building parameters. The component keeps two instances: the live
  /// shapeAndDimensions and a snapshot from the last rebuild, and compares them with EqualsTo to
  /// detect changes.
  /// </summary>
  [System.Serializable]
  public class ShapeAndDimensionsParameters
  {
    public int wallPanelThicknessIndex = 0;
    public int roofPanelThicknessIndex = 0;
    public int frontWallBaySpacingIndex = 0;
    public int backWallBaySpacingIndex = 0;
    public ERoofType roofType = ERoofType.DoublePitch;
    public EPanelType wallPanelType = EPanelType.Default;
    public EPanelType roofPanelType = EPanelType.Default;
    public bool parapet = false;

    public float width = 9;
    public float length = 20;
    public float height = 6;
    public float roofSlope = 30;
    public float wallPanelWidth = 0.9f;
    public float roofPanelWidth = 1.0f;
    public SideWallBaysParameters sideWallBaysParameters = new SideWallBaysParameters();
    public bool rainWaterSystem = true;

    /// <summary>
    /// Uses the snapshot's length to decide which side wins. A changed length regenerates the bays
    /// from it; an unchanged one lets the bays fix the length and repairs a count mismatch. This
    /// must run before the snapshot is overwritten.
    /// </summary>
    public void EnsureCoherence( ShapeAndDimensionsParameters a_rLastShapeAndDimensionsParameters )
    {
      if ( length == a_rLastShapeAndDimensionsParameters.length )
      {
        sideWallBaysParameters.EnsureCoherence( ref length );
      }
      else
      {
        sideWallBaysParameters.OnSideWallLengthChange();
      }
    }

    /// <summary>
    /// Exact field-by-field comparison that includes the bay layout. A field that is left out here
    /// or in CopyTo would not trigger a rebuild when edited.
    /// </summary>
    public bool EqualsTo( ShapeAndDimensionsParameters a_rDimensions )
    {
      return ( ( width == a_rDimensions.width )
                && ( length == a_rDimensions.length )
                && ( height == a_rDimensions.height )
                && ( roofSlope == a_rDimensions.roofSlope )
                && ( roofType == a_rDimensions.roofType )
                && ( wallPanelWidth == a_rDimensions.wallPanelWidth )
                && ( roofPanelWidth == a_rDimensions.roofPanelWidth )
                && ( wallPanelThicknessIndex == a_rDimensions.wallPanelThicknessIndex )
                && ( roofPanelThicknessIndex == a_rDimensions.roofPanelThicknessIndex )
                && ( frontWallBaySpacingIndex == a_rDimensions.frontWallBaySpacingIndex )
                && ( backWallBaySpacingIndex == a_rDimensions.backWallBaySpacingIndex )
                && ( sideWallBaysParameters.EqualsTo( a_rDimensions.sideWallBaysParameters ) )
                && ( wallPanelType == a_rDimensions.wallPanelType )
                && ( roofPanelType == a_rDimensions.roofPanelType )
                && ( rainWaterSystem == a_rDimensions.rainWaterSystem )
                && ( parapet == a_rDimensions.parapet )
             );
    }

    public void CopyTo( ShapeAndDimensionsParameters a_rDimensions )
    {
      a_rDimensions.width = width;
      a_rDimensions.length = length;
      a_rDimensions.height = height;
      a_rDimensions.roofSlope = roofSlope;
      a_rDimensions.roofType = roofType;
      a_rDimensions.wallPanelWidth = wallPanelWidth;
      a_rDimensions.roofPanelWidth = roofPanelWidth;
      a_rDimensions.wallPanelThicknessIndex = wallPanelThicknessIndex;
      a_rDimensions.roofPanelThicknessIndex = roofPanelThicknessIndex;
      a_rDimensions.frontWallBaySpacingIndex = frontWallBaySpacingIndex;
      a_rDimensions.backWallBaySpacingIndex = backWallBaySpacingIndex;

      sideWallBaysParameters.CopyTo( a_rDimensions.sideWallBaysParameters );

      a_rDimensions.wallPanelType = wallPanelType;
      a_rDimensions.roofPanelType = roofPanelType;
      a_rDimensions.rainWaterSystem = rainWaterSystem;
      a_rDimensions.parapet = parapet;
    }
  }


  /// <summary>
  /// Set in Awake and reclaimed in every Update; OnDestroy clears it, so Instance is null until
  /// another component's Awake or Update sets it again.
  /// </summary>
  static BuildingShapeAndDimensions ms_oInstance;
  bool m_bFirstParapetChange = true;

  public static BuildingShapeAndDimensions Instance
  {
    get
    {
      return ( ms_oInstance );
    }
  }

  public int SideWallBayCount
  {
    get
    {
      return ( shapeAndDimensions.sideWallBaysParameters.GetSideWallBayCount() );
    }

    set
    {
      shapeAndDimensions.sideWallBaysParameters.SetSideWallBayCount( value );
      UpdateBuildingVerticesIfNeeded();
    }
  }

  /// <summary>
  /// Box centred on the vertical axis at half the total height, so its bottom sits at y = 0 like
  /// the ground vertices and its top at Height + RoofHeight.
  /// </summary>
  public Bounds LocalBoundingBox
  {
    get
    {
      Vector3 v3BoundsSize = BoundsSize;
      return new Bounds( new Vector3( 0, v3BoundsSize.y * 0.5f, 0 ), v3BoundsSize );
    }
  }

  public float Width
  {
    get
    {
      return shapeAndDimensions.width;
    }
    set
    {
      if ( shapeAndDimensions.width != value )
      {
        shapeAndDimensions.width = value;
        OnWidthChange();
        UpdateBuildingVerticesIfNeeded();
      }
    }
  }

  public float Length
  {
    get
    {
      return shapeAndDimensions.length;
    }
    set
    {
      if ( shapeAndDimensions.length != value )
      {
        shapeAndDimensions.length = value;
        OnLengthChange();
        UpdateBuildingVerticesIfNeeded();
      }
    }
  }

  public float Height
  {
    get
    {
      return shapeAndDimensions.height;
    }
    set
    {
      shapeAndDimensions.height = value;
      UpdateBuildingVerticesIfNeeded();
    }
  }

  /// <summary>
  /// Eave height on the +X side: Height for a double-pitch roof, otherwise Height plus the roof
  /// rise, matching vertices 6 and 7.
  /// </summary>
  public float RightHeight
  {
    get
    {
      if ( RoofType == ERoofType.DoublePitch )
      {
        return Height;
      }
      else
      {
        return RoofHeightFromBuildingBottom;
      }
    }
  }

  public Vector3 BaseSize
  {
    get
    {
      return new Vector3( Width, Height, Length );
    }
  }

  public Vector3 BoundsSize
  {
    get
    {
      return new Vector3( Width, Height + RoofHeight, Length );
    }
  }

  public Vector3 BaseExtent
  {
    get
    {
      return new Vector3( Width, Height, Length ) * 0.5f;
    }
  }

  /// <summary>
  /// Vertical rise of the roof above Height, cached by UpdateBuildingVerticesPosition and only
  /// refreshed on a rebuild.
  /// </summary>
  public float RoofHeight
  {
    get
    {
      return m_fRoofHeight;
    }
  }

  /// <summary>
  /// Height plus the rise over half the width at the current slope plus a fixed offset; the half
  /// width is used for every roof type.
  /// </summary>
  public float ParapetHeightFromBuildingBottom
  {
    get
    {
      return Height + ( ( Width * 0.5f ) * ( RoofSlopePercent ) ) + 0.20f;
    }
  }

  public float RoofHeightFromBuildingBottom
  {
    get
    {
      return ( m_fRoofHeight + Height );
    }
  }

  public float RoofSurfaceHeight
  {
    get
    {
      return m_fRoofSurfaceHeight;
    }
  }

  public float WallPanelWidth
  {
    get
    {
      return ( shapeAndDimensions.wallPanelWidth );
    }
  }

  public float WallThickness
  {
    get
    {
      return 0.136f;
    }
  }

  public float RoofPanelWidth
  {
    get
    {
      return ( shapeAndDimensions.roofPanelWidth );
    }
  }

  public bool RainWaterSystem
  {
    get
    {
      return ( shapeAndDimensions.rainWaterSystem );
    }
    set
    {
      shapeAndDimensions.rainWaterSystem = value;
      UpdateBuildingVerticesIfNeeded();
    }
  }

  /// <summary>
  /// Unlike most setters, this raises onParapetChange on every assignment, even when the value does
  /// not change.
  /// </summary>
  public bool Parapet
  {
    get
    {
      return ( shapeAndDimensions.parapet );
    }
    set
    {
      m_bFirstParapetChange = false;

      shapeAndDimensions.parapet = value;
      OnParapetChange();
      UpdateBuildingVerticesIfNeeded();
    }
  }

  public float PanelThickness
  {
    get
    {
      return ( 0 );
    }
  }

  public ERoofType RoofType
  {
    get
    {
      return ( shapeAndDimensions.roofType );
    }
    set
    {
      shapeAndDimensions.roofType = value;
      UpdateBuildingVerticesIfNeeded();
    }
  }

  public float RoofSlope
  {
    get
    {
      return ( shapeAndDimensions.roofSlope );
    }
    set
    {
      shapeAndDimensions.roofSlope = value;
      UpdateBuildingVerticesIfNeeded();
    }
  }

  /// <summary>
  /// roofSlope is stored as a percentage of rise per horizontal run, so 30 gives 0.3.
  /// </summary>
  public float RoofSlopePercent
  {
    get
    {
      return ( shapeAndDimensions.roofSlope * 0.01f );
    }
  }

  /// <summary>
  /// Sloped surface length per unit of horizontal run, sqrt(1 + slope²); at 30 % this is sqrt(1.09)
  /// ≈ 1.044. The next property is its inverse.
  /// </summary>
  public float RoofHorizontalYToRoofSurfaceY
  {
    get
    {
      float fRoofSlopePercent = RoofSlopePercent;

      return ( Mathf.Sqrt( fRoofSlopePercent * fRoofSlopePercent + 1.0f ) );
    }
  }

  public float RoofSurfaceYToRoofHorizontalY
  {
    get
    {
      return ( 1.0f / RoofHorizontalYToRoofSurfaceY );
    }
  }

  /// <summary>
  /// Pitch angle taken from the rise/run ratio; 30 % gives about 0.2915 rad.
  /// </summary>
  public float RoofAngleRad
  {
    get
    {
      return ( Mathf.Atan( RoofSlopePercent ) );
    }
  }

  public Vector3[] StructuralVertices
  {
    get
    {
      return ( m_oStructuralVertices );
    }
  }

  /// <summary>
  /// Output of UpdateBuildingVerticesPosition; StructuralVertices returns this array itself, so
  /// callers share the live contents.
  /// </summary>
  [SerializeField][HideInInspector]
  Vector3[] m_oStructuralVertices;

  /// <summary>
  /// Copy of shapeAndDimensions taken at the end of each rebuild; it is the reference for change
  /// detection and for the length test in EnsureCoherence.
  /// </summary>
  [HideInInspector][SerializeField]
  ShapeAndDimensionsParameters m_oLastShapeAndDimensionsParameters;

  [SerializeField][HideInInspector]
  float m_fRoofHeight;

  [SerializeField][HideInInspector]
  float m_fRoofSurfaceHeight;

  public ShapeAndDimensionsParameters shapeAndDimensions;  // parametre permettant de modifier les dimensions du batiment


  /// <summary>
  /// Any genre other than Roof falls back to the wall value, here and in the other panel accessors.
  /// </summary>
  public EPanelType GetPanelType( EPanelGenre a_ePanelGenre )
  {
    switch ( a_ePanelGenre )
    {
    case EPanelGenre.Roof:
      return ( shapeAndDimensions.roofPanelType );
    default:
    case EPanelGenre.Wall:
      return ( shapeAndDimensions.wallPanelType );
    }
  }

  /// <summary>
  /// onPanelTypeChange fires only when the stored type actually changes, but the rebuild check runs
  /// in every case.
  /// </summary>
  public void SetPanelType( EPanelGenre a_ePanelGenre, EPanelType a_ePanelType )
  {
    switch ( a_ePanelGenre )
    {
    case EPanelGenre.Roof:
      if ( shapeAndDimensions.roofPanelType != a_ePanelType )
      {
        shapeAndDimensions.roofPanelType = a_ePanelType;
        OnPanelTypeChange();
      }
      break;
    default:
    case EPanelGenre.Wall:
      if ( shapeAndDimensions.wallPanelType != a_ePanelType )
      {
        shapeAndDimensions.wallPanelType = a_ePanelType;
        OnPanelTypeChange();
      }
      break;
    }
    UpdateBuildingVerticesIfNeeded();
  }

  /// <summary>
  /// Picks the thickness list for the genre and its current panel type, then indexes it with the
  /// stored thickness index, which is not clamped here.
  /// </summary>
  public int GetPanelThickness( EPanelGenre a_ePanelGenre )
  {
    return ( Parameters_PanelThickness.Instance.GetPanelThicknessValues( a_ePanelGenre, GetPanelType( a_ePanelGenre ) )[ GetPanelThicknessIndex( a_ePanelGenre ) ] );
  }

  public int GetPanelThicknessIndex( EPanelGenre a_ePanelGenre )
  {
    switch ( a_ePanelGenre )
    {
    case EPanelGenre.Roof:
      return ( shapeAndDimensions.roofPanelThicknessIndex );
    default:
    case EPanelGenre.Wall:
      return ( shapeAndDimensions.wallPanelThicknessIndex );
    }
  }

  public void SetPanelThicknessIndex( EPanelGenre a_ePanelGenre, int a_iIndex )
  {
    switch ( a_ePanelGenre )
    {
    case EPanelGenre.Roof:
      shapeAndDimensions.roofPanelThicknessIndex = a_iIndex;
      break;
    default:
    case EPanelGenre.Wall:
      shapeAndDimensions.wallPanelThicknessIndex = a_iIndex;
      break;
    }
    UpdateBuildingVerticesIfNeeded();
  }

  public float GetSideWallBaySpacing( int a_iSideWallBayIndex )
  {
    return ( shapeAndDimensions.sideWallBaysParameters.GetSideWallBaySpacing( a_iSideWallBayIndex ) );
  }

  /// <summary>
  /// Writes the list directly, with no rebuild; the change and the resulting total length take
  /// effect at the next Update.
  /// </summary>
  public void SetSideWallBaySpacing( int a_iSideWallBayIndex, float a_fBaySpacing )
  {
    shapeAndDimensions.sideWallBaysParameters.sideWallBaySpacings[ a_iSideWallBayIndex ] = a_fBaySpacing;
  }

  public int GetEndWallBaySpacingIndex( ESurface a_eSurface )
  {
    return ( GetEndWallBaySpacingIndex( BuildingSurface.GetEndWallType( a_eSurface ) ) );
  }

  public void SetEndWallBaySpacingIndex( ESurface a_eSurface, int a_iIndex )
  {
    SetEndWallBaySpacingIndex( BuildingSurface.GetEndWallType( a_eSurface ), a_iIndex );
  }

  /// <summary>
  /// The stored index is clamped into the range of end-wall spacing sets on every read, so an
  /// out-of-range stored value still resolves to the first or last set; unknown end-wall types use
  /// the back wall.
  /// </summary>
  public int GetEndWallBaySpacingIndex( EEndWallType a_eEndWallType )
  {
    int iIndex = 0;
    switch ( a_eEndWallType )
    {
    case EEndWallType.Front:
      iIndex = shapeAndDimensions.frontWallBaySpacingIndex;
      break;
    default:
    case EEndWallType.Back:
      iIndex = shapeAndDimensions.backWallBaySpacingIndex;
      break;
    }

    iIndex = Mathf.Clamp( iIndex, 0, Parameters_BaySpacing.Instance.GetEndWallBaySpacingsCount() - 1 );

    return ( iIndex );
  }

  public void SetEndWallBaySpacingIndex( EEndWallType a_eEndWallType, int a_iIndex )
  {
    a_iIndex = Mathf.Clamp( a_iIndex, 0, Parameters_BaySpacing.Instance.GetEndWallBaySpacingsCount() - 1 );

    switch ( a_eEndWallType )
    {
    case EEndWallType.Front:
      shapeAndDimensions.frontWallBaySpacingIndex = a_iIndex;
      break;
    default:
    case EEndWallType.Back:
      shapeAndDimensions.backWallBaySpacingIndex = a_iIndex;
      break;
    }
    UpdateBuildingVerticesIfNeeded();
  }

  /// <summary>
  /// Unknown dimension types return 0 here and are ignored by SetDimension, which assigns through
  /// the property setters so their change handlers run.
  /// </summary>
  public float GetDimension( EDimensionType a_eDimensionType )
  {
    switch ( a_eDimensionType )
    {
    case EDimensionType.Width:
      return ( Width );

    case EDimensionType.Length:
      return ( Length );

    case EDimensionType.Height:
      return ( Height );
    }
    return ( 0 );
  }

  public void SetDimension( float a_fDimensionValue, EDimensionType a_eDimensionType )
  {
    switch ( a_eDimensionType )
    {
    case EDimensionType.Width:
      Width = a_fDimensionValue;
      break;

    case EDimensionType.Length:
      Length = a_fDimensionValue;
      break;

    case EDimensionType.Height:
      Height = a_fDimensionValue;
      break;
    }
  }

  /// <summary>
  /// Surface types not listed fall back to a panel width of 1.
  /// </summary>
  public float GetPanelWidth( ESurfaceType a_eSurfaceType )
  {
    switch ( a_eSurfaceType )
    {
    case ESurfaceType.EndWall:
    case ESurfaceType.SideWall:
      return ( WallPanelWidth );

    case ESurfaceType.Roof:
      return ( RoofPanelWidth );

    default:
      break;
    }
    return ( 1 );
  }

  /// <summary>
  /// Counts the whole panels that fit along the surface: side walls and roof run along Length, end
  /// walls along Width. Example: Length 20 with 0.9 wall panels gives 22.2, so 22. A zero panel
  /// width or an unlisted surface type gives 0.
  /// </summary>
  public int GetPanelCount( ESurfaceType a_eSurfaceType )
  {
    float fRes = 0;
    switch ( a_eSurfaceType )
    {
    case ESurfaceType.SideWall:
      {
        float fWallPanelWidth = WallPanelWidth;
        if ( fWallPanelWidth != 0 )
        {
          fRes = Length / fWallPanelWidth;
        }
      }
      break;
    case ESurfaceType.EndWall:
      {
        float fWallPanelWidth = WallPanelWidth;
        if ( fWallPanelWidth != 0 )
        {
          fRes = Width / fWallPanelWidth;
        }
      }
      break;
    case ESurfaceType.Roof:
      {
        float fRoofPanelWidth = RoofPanelWidth;
        if ( fRoofPanelWidth != 0 )
        {
          fRes = Length / fRoofPanelWidth;
        }
      }
      break;

    default:
      break;
    }
    return ( Mathf.FloorToInt( fRes ) );
  }

  /// <summary>
  /// Front and back return the size of their selected end-wall spacing set; every other surface
  /// returns the side-wall bay count.
  /// </summary>
  public int GetNumberOfBays( ESurface a_eSurface )
  {
    switch ( a_eSurface )
    {
    case ESurface.Back:
    case ESurface.Front:
      return ( Parameters_BaySpacing.Instance.GetEndWallBaySpacings( GetEndWallBaySpacingIndex( a_eSurface ) ).Count );
    default:
    case ESurface.Left:
    case ESurface.Right:
      return ( shapeAndDimensions.sideWallBaysParameters.GetSideWallBayCount() );
    }
  }

  public List< float > GetEndWallBaySpacings( ESurface a_eSurface )
  {
    return ( Parameters_BaySpacing.Instance.GetEndWallBaySpacings( GetEndWallBaySpacingIndex( a_eSurface ) ) );
  }

  /// <summary>
  /// Clear height for an element a_fWidth wide centred at a_fAbscisseX: the lower of the roof
  /// heights at its two edges, so it fits under the slope on both sides.
  /// </summary>
  public float ComputeFaceWallDistanceFromTheGroundToTheRoof( float a_fAbscisseX,
                                                              float a_fWidth )
  {
    float fHalfWidth = a_fWidth * 0.5f;
    float a = ComputeFaceWallDistanceFromTheGroundToTheRoof( a_fAbscisseX - fHalfWidth );
    float b = ComputeFaceWallDistanceFromTheGroundToTheRoof( a_fAbscisseX + fHalfWidth );

    return ( Mathf.Min( a, b ) );
  }


  /// <summary>
  /// Height from the ground to the roof at a_fAbscisseX, measured across the width from 0 to Width.
  /// For a double pitch the rise falls linearly from RoofHeight at Width/2 to 0 at either edge; for
  /// a single pitch it falls from RoofHeight at 0 to 0 at Width. Example: Width 9, Height 6, double
  /// pitch at 30 %: RoofHeight 1.35, so x = 4.5 gives 7.35 and x = 0 gives 6. A zero Width, or a
  /// roof type neither case handles, returns Height.
  /// </summary>
  public float ComputeFaceWallDistanceFromTheGroundToTheRoof( float a_fAbscisseX )
  {
    float fRoofHeight_y = RoofHeight;
    float baseLength = 0;
    float baseHeight = 0;

    switch ( RoofType )
    {
      case ERoofType.DoublePitch:
        {
          baseLength = Width * 0.5f;
          baseHeight = Mathf.Abs( a_fAbscisseX - baseLength );
        }
        break;
      case ERoofType.SinglePitch:
        {
          baseLength = Width;
          baseHeight = a_fAbscisseX;
        }
        break;
    }

    if ( baseLength == 0 )
    {
      return ( Height );
    }

    return Height + ( ( fRoofHeight_y * ( baseLength - baseHeight ) ) / baseLength );
  }

  /// <summary>
  /// Copies every parameter in, then runs the width and length handlers; the length handler
  /// regenerates the side-wall bays from the new length, replacing the copied spacings. The rebuild
  /// skips the coherence pass, and onParapetChange is raised after the shape notification.
  /// </summary>
  public void SetShapeAndDimensions( ShapeAndDimensionsParameters a_rShapeAndDimensions )
  {
    a_rShapeAndDimensions.CopyTo( shapeAndDimensions );
    OnWidthChange();
    OnLengthChange();
    UpdateBuildingVerticesIfNeeded( false );
    OnParapetChange();
  }

  /// <summary>
  /// In edit mode every component that wakes takes over Instance. In play mode a second one
  /// destroys its GameObject before initializing or subscribing. Only in play mode does it listen
  /// for size-category selection, and OnDestroy unsubscribes under the same condition.
  /// </summary>
  void Awake()
  {
    if ( ms_oInstance == null || !Application.isPlaying )
    {
      ms_oInstance = this;
    }
    else if ( Application.isPlaying )
    {
      Debug.LogWarning( "A singleton can only be instantiated once!" );
      Destroy( gameObject );
      return;
    }

    Initialize();

    if ( Application.isPlaying )
    {
      SizeCategory.Instance.onSizeCategorySelection += OnSizeCategorySelection;
    }
  }

  void OnDestroy()
  {
    if ( Application.isPlaying )
    {
      SizeCategory.Instance.onSizeCategorySelection -= OnSizeCategorySelection;
    }
    ms_oInstance = null;
  }

  void Reset()
  {
    Initialize();
  }

  /// <summary>
  /// Reclaims Instance each frame and polls for parameter changes, so inspector or direct field
  /// edits also reach the vertices and the subscribers.
  /// </summary>
  void Update()
  {
    if ( ms_oInstance != this )
    {
      ms_oInstance = this;
    }

    UpdateBuildingVerticesIfNeeded();
  }

  void OnSizeCategorySelection()
  {
    shapeAndDimensions.sideWallBaysParameters.OnSizeCategoryChange();
  }

  void OnPanelTypeChange()
  {
    if ( onPanelTypeChange != null )
    {
      onPanelTypeChange();
    }
  }

  void OnParapetChange()
  {
    if ( onParapetChange != null )
    {
      onParapetChange();
    }
  }

  void OnLengthChange()
  {
    shapeAndDimensions.sideWallBaysParameters.OnSideWallLengthChange();
  }

  void OnWidthChange()
  {
    Parameters_BaySpacing.Instance.OnBuildingWidthChange();
  }

  void NotifyShapeOrDimensionChange()
  {
    if ( onShapeOrDimensionChange != null )
    {
      onShapeOrDimensionChange();
    }
  }

  /// <summary>
  /// Resources are created only when the serialized vertex array is missing or the wrong size;
  /// otherwise the serialized state is kept as it is.
  /// </summary>
  void Initialize()
  {
    if ( m_oStructuralVertices == null || ( m_oStructuralVertices.Length != mc_iStructuralVertexCount ) )
    {
      CreateBuildingResources();
      UpdateBuildingVertices();
    }
  }

  /// <summary>
  /// The snapshot is always replaced with a default block, so the rebuild that follows compares
  /// against default values; an existing shapeAndDimensions is kept.
  /// </summary>
  void CreateBuildingResources()
  {
    m_oLastShapeAndDimensionsParameters = new ShapeAndDimensionsParameters();
    if ( shapeAndDimensions == null )
    {
      shapeAndDimensions = new ShapeAndDimensionsParameters();
    }
    m_oStructuralVertices = new Vector3[ mc_iStructuralVertexCount ];
  }

  void UpdateBuildingVerticesIfNeeded( bool a_bEnsureCoherence = true )
  {
    if ( BuildingVerticesNeedUpdate() )
    {
      UpdateBuildingVertices( a_bEnsureCoherence );
    }
  }

  bool BuildingVerticesNeedUpdate()
  {
    return ( !shapeAndDimensions.EqualsTo( m_oLastShapeAndDimensionsParameters ) );
  }

  /// <summary>
  /// The order matters. Coherence reads the old snapshot's length, vertices are computed from the
  /// corrected parameters, and the snapshot is then refreshed so the next check finds no
  /// difference. Subscribers are told last.
  /// </summary>
  void UpdateBuildingVertices( bool a_bEnsureCoherence = true )
  {
    if ( a_bEnsureCoherence )
    {
      shapeAndDimensions.EnsureCoherence( m_oLastShapeAndDimensionsParameters );
    }
    UpdateBuildingVerticesPosition();
    shapeAndDimensions.CopyTo( m_oLastShapeAndDimensionsParameters );
    NotifyShapeOrDimensionChange();
  }

  /// <summary>
  /// Derives the vertical rise and the sloped surface length from the slope: a double pitch rises
  /// over half the width, a single pitch over the whole width. Example, Width 9 at 30 %: double
  /// pitch gives 1.35 and ≈ 4.70, single pitch gives 2.7 and ≈ 9.40.
  /// </summary>
  void UpdateBuildingVerticesPosition()
  {
    float width = shapeAndDimensions.width;
    float halfWidth = 0.5f * width;
    float halfLength = 0.5f * shapeAndDimensions.length;
    float height = shapeAndDimensions.height;

    m_fRoofHeight = 0;
    m_fRoofSurfaceHeight = 0;

    float roofSlopePercent = shapeAndDimensions.roofSlope * 0.01f;
    switch ( shapeAndDimensions.roofType )
    {
    case ERoofType.DoublePitch:
      {
        m_fRoofHeight = roofSlopePercent * halfWidth;
        m_fRoofSurfaceHeight = Mathf.Sqrt( halfWidth * halfWidth + m_fRoofHeight * m_fRoofHeight );
      }
      break;

    case ERoofType.SinglePitch:
      {
        m_fRoofHeight = roofSlopePercent * width;
        m_fRoofSurfaceHeight = Mathf.Sqrt( width * width + m_fRoofHeight * m_fRoofHeight );
      }
      break;
    }

    float roofTopOffsetYForBottomFace = 0;
    float sideWallRightHeightOffsetY = 0;

    // Y of the line at x = 0 is Height plus the full rise for a double pitch, but only half the
    // rise for a single pitch, because x = 0 lies halfway along its slope. The +X eave is raised
    // by the full rise only for a single pitch.
    switch ( shapeAndDimensions.roofType )
    {
    case ERoofType.DoublePitch:
      roofTopOffsetYForBottomFace = m_fRoofHeight;
      sideWallRightHeightOffsetY = height;
      break;

    case ERoofType.SinglePitch:
      roofTopOffsetYForBottomFace = m_fRoofHeight * 0.5f;
      sideWallRightHeightOffsetY = height + m_fRoofHeight;
      break;
    }

    float roofHeightOffsetYForBottomFace = height + roofTopOffsetYForBottomFace;

    // Vertices 0–3 are the ground corners, 4–5 the −X eave at Height, 6–7 the +X eave, and 8–9 the
    // points at x = 0 on the −Z and +Z ends.
    m_oStructuralVertices[ 0 ] = new Vector3( -halfWidth, 0, -halfLength );
    m_oStructuralVertices[ 1 ] = new Vector3( -halfWidth, 0, halfLength );
    m_oStructuralVertices[ 2 ] = new Vector3( halfWidth, 0, halfLength );
    m_oStructuralVertices[ 3 ] = new Vector3( halfWidth, 0, -halfLength );



    m_oStructuralVertices[ 4 ] = new Vector3( -halfWidth, height, -halfLength );
    m_oStructuralVertices[ 5 ] = new Vector3( -halfWidth, height, halfLength );

    // 6
    m_oStructuralVertices[ 6 ] = new Vector3( halfWidth, sideWallRightHeightOffsetY, halfLength );
    // 7
    m_oStructuralVertices[ 7 ] = new Vector3( halfWidth, sideWallRightHeightOffsetY, -halfLength );

    // 8
    m_oStructuralVertices[ 8 ] = new Vector3( 0, roofHeightOffsetYForBottomFace, -halfLength );
    // 9
    m_oStructuralVertices[ 9 ] = new Vector3( 0, roofHeightOffsetYForBottomFace, halfLength );
  }
}
