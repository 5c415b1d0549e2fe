/*
 * Holds the side-wall and end-wall bay spacing rules for each building size category and answers
 * bay-count questions for the selected category. XML loading fills categoryBayParameters and
 * rebuilds a lookup keyed by size category. Every spacing property reads the entry for
 * SizeCategory.Instance.SelectedSizeCategory. The allowed side-wall bay counts come from the
 * building length in BuildingShapeAndDimensions, minus its two extremity bays, divided by the
 * largest or smallest inner spacing. End-wall spacings are computed for every category at Start
 * and again whenever OnBuildingWidthChange is called.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("PrivozaSmallBuildings/Parameters/Parameters_BaySpacing")]
public class Parameters_BaySpacing : XmlParametersContainer
{
    #region Serializable fields
    /// <summary>
    /// Serialized source list; FillDictionary turns it into the category lookup, so each
    /// sizeCategory may appear only once.
    /// </summary>
    public List<CategoryBayParameters> categoryBayParameters;

    /// <summary>
    /// Copied into the bay-count dimension's rangeMin by Initialize only; a value loaded later from
    /// XML reaches that range only if Initialize runs again.
    /// </summary>
    public int minimumSideWallBayCount = 2;
    public int startingBayCountOffsetFromAverageBayCount = 2;
    #endregion

    #region Public methods
    public AccessoryDimension SideWallBayCountDimension { get { return m_oSideWallBayCountDimension; } }
    /// <summary>
    /// This property and the spacing properties after it throw KeyNotFoundException when the
    /// selected size category has no loaded entry.
    /// </summary>
    public AccessoryDimension SideWallBaySpacingDimension { get { return m_oCategoryBayParametersByCategory[SizeCategory.Instance.SelectedSizeCategory].sideWallBaySpacings.SideWallBaySpacingDimension; } }
    public AccessoryDimension SideWallExtremityBaySpacingDimension { get { return m_oCategoryBayParametersByCategory[SizeCategory.Instance.SelectedSizeCategory].sideWallBaySpacings.SideWallExtremityBaySpacingDimension; } }
    public float MinimumSideWallBaySpacing { get { return m_oCategoryBayParametersByCategory[SizeCategory.Instance.SelectedSizeCategory].sideWallBaySpacings.baySpacingMin; } }
    public float MaximumSideWallBaySpacing { get { return m_oCategoryBayParametersByCategory[SizeCategory.Instance.SelectedSizeCategory].sideWallBaySpacings.baySpacingMax; } }
    public float MinimumSideWallExtremityBaySpacing { get { return m_oCategoryBayParametersByCategory[SizeCategory.Instance.SelectedSizeCategory].sideWallBaySpacings.extremityBaySpacingMin; } }
    public float MaximumSideWallExtremityBaySpacing { get { return m_oCategoryBayParametersByCategory[SizeCategory.Instance.SelectedSizeCategory].sideWallBaySpacings.extremityBaySpacingMax; } }

    /// <summary>
    /// Length left for the inner bays once the first and last side-wall bays are removed; a length
    /// of 30 with extremity bays of 4 and 4 gives 22.
    /// </summary>
    public float InnerSideBaysTotalLength
    {
        get
        {
            BuildingShapeAndDimensions oBuildingShapeAndDimensions = BuildingShapeAndDimensions.Instance;
            // Index SideWallBayCount - 1 is the last bay, so both lookups need the building to
            // have at least one bay.
            float fExtremityBaysTotalLength = oBuildingShapeAndDimensions.GetSideWallBaySpacing(0) + oBuildingShapeAndDimensions.GetSideWallBaySpacing(oBuildingShapeAndDimensions.SideWallBayCount - 1);
            return oBuildingShapeAndDimensions.Length - fExtremityBaysTotalLength;
        }
    }
    public float DefaultInnerBaySpacing { get { return m_oCategoryBayParametersByCategory[SizeCategory.Instance.SelectedSizeCategory].sideWallBaySpacings.defaultInnerBaySpacing; } }

    public static Parameters_BaySpacing Instance { get { return ms_oInstance; } }

    /// <summary>
    /// Recomputes the end-wall spacings of all categories, not only the selected one.
    /// </summary>
    public void OnBuildingWidthChange()
    {
        ComputeEndWallBaySpacings();
    }

    /// <summary>
    /// Returns false for node names it does not handle; int.Parse throws on text that is not an
    /// integer.
    /// </summary>
    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        if (a_rParameterXmlNode.Name == "MinimumSideWallBayCount")
        {
            minimumSideWallBayCount = int.Parse(a_rParameterXmlNode.InnerText);
        }
        else if (a_rParameterXmlNode.Name == "StartingBayCountOffsetFromAverageBayCount")
        {
            startingBayCountOffsetFromAverageBayCount = int.Parse(a_rParameterXmlNode.InnerText);
        }
        else if (a_rParameterXmlNode.Name == "CategoryBayParameters")
        {
            // The list is replaced rather than merged, and the lookup is rebuilt straight after,
            // because the spacing properties read only the lookup.
            categoryBayParameters.Clear();
            foreach (XmlNode iterXmlNode in a_rParameterXmlNode.ChildNodes)
                categoryBayParameters.Add(CategoryBayParameters.CreateFromXml(iterXmlNode));
 
            FillDictionary();
        }
        else
            return false;

        return true;
    }

    /// <summary>
    /// Both bounds are recomputed from the current building length on each call.
    /// </summary>
    public int ClampSideWallBayCount(int a_iBayCount)
    {
        return Mathf.Clamp(a_iBayCount, ComputeMinimumSideWallBayCount(), ComputeMaximumSideWallBayCount());
    }

    public int ComputeMinimumSideWallBayCount()
    {
        return ComputeMinimalPossibleSideWallBayCount();
    }

    public int ComputeMaximumSideWallBayCount()
    {
        return ComputeMaximalPossibleSideWallBayCount();
    }

    public int GetEndWallBaySpacingsCount()
    {
        return GetEndWallBaySpacingsList().Count;
    }

    /// <summary>
    /// The index must be below GetEndWallBaySpacingsCount for the selected category.
    /// </summary>
    public List<float> GetEndWallBaySpacings(int a_iBaySpacingIndex)
    {
        return GetEndWallBaySpacingsList()[a_iBaySpacingIndex].BaySpacings;
    }

    public List<EndWallBaySpacings> GetEndWallBaySpacingsList()
    {
        return GetEndWallBaySpacingsList(SizeCategory.Instance.SelectedSizeCategory);
    }

    /// <summary>
    /// Estimates the side-wall bay count for a surface length from the default inner spacing,
    /// before any spacing has been solved.
    /// </summary>
    public int ComputeStartingSideWallBayCount(float a_fSurfaceLength)
    {
        // Here we need an recursiv initial guess because the bay count is the INPUT of the computation process!
        // Initial guess is the bay count corresponding to an bay spacing of DefaultInnerBaySpacing
        float fBaySpacingWidth = DefaultInnerBaySpacing;
        // How much longer a minimum extremity bay is than half an inner bay; a minimum extremity
        // of 3 and a default inner spacing of 5 give 3 - 2.5 = 0.5.
        float fOneSideSpacing = MinimumSideWallExtremityBaySpacing - fBaySpacingWidth * 0.5f;
        // With a length of 30 and the values above: (30 - 0.5 * 2) / 5 = 5.8, floored to 5 on the
        // next line.
        float fInitialGuessBaySpacingCount = (a_fSurfaceLength - fOneSideSpacing * 2) / fBaySpacingWidth;
        int iInitialGuessBaySpacingCount = Mathf.FloorToInt(fInitialGuessBaySpacingCount);

        // The floored count is raised by one unless the quotient is within 0.001 above a whole
        // number and fOneSideSpacing is zero or negative; 5.8 becomes 6, while an exact 5.0 with
        // fOneSideSpacing of 0 stays 5.
        if (fInitialGuessBaySpacingCount - iInitialGuessBaySpacingCount >= 0.0f && (fInitialGuessBaySpacingCount - iInitialGuessBaySpacingCount >= 0.001f || fOneSideSpacing > 0))
            iInitialGuessBaySpacingCount += 1;

        return iInitialGuessBaySpacingCount;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Claims the static instance and runs Initialize. In play mode, a component whose Awake finds
    /// itself already registered destroys its GameObject and stops; in edit mode it still runs
    /// Initialize.
    /// </summary>
    void Awake()
    {
        if (ms_oInstance != this)
        {
            ms_oInstance = this;
        }
        else if (Application.isPlaying == true)
        {
            Debug.LogWarning("A singleton can only be instantiated once!");
            Destroy(gameObject);
            return;
        }

        Initialize();
    }

    /// <summary>
    /// Runs after all Awake calls, so the categories are loaded before their end-wall spacings are
    /// first computed.
    /// </summary>
    void Start()
    {
        ComputeEndWallBaySpacings();
    }

    /// <summary>
    /// Because of ExecuteInEditMode this also runs in the editor; it builds the lookup when none
    /// exists and takes back the static instance if another component holds it.
    /// </summary>
    void Update()
    {
        if (m_oCategoryBayParametersByCategory == null)
            FillDictionary();

        if (ms_oInstance != this)
        {
            ms_oInstance = this;
        }
    }

    void Initialize()
    {
        FillDictionary();

        m_oSideWallBayCountDimension.dimensionType = EAccessoryDimensionType.IntRange;
        m_oSideWallBayCountDimension.rangeMin = minimumSideWallBayCount;
        // PositiveInfinity leaves the count unbounded here; ClampSideWallBayCount applies the real
        // limits.
        m_oSideWallBayCountDimension.RangeMax = float.PositiveInfinity;
    }

    /// <summary>
    /// A new dictionary is built on each call; Add throws ArgumentException if two entries share a
    /// sizeCategory.
    /// </summary>
    void FillDictionary()
    {
        m_oCategoryBayParametersByCategory = new Dictionary<ESizeCategory, CategoryBayParameters>();
        foreach (CategoryBayParameters iterParams in categoryBayParameters)
            m_oCategoryBayParametersByCategory.Add(iterParams.sizeCategory, iterParams);
    }

    List<EndWallBaySpacings> GetEndWallBaySpacingsList(ESizeCategory a_eSizeCategory)
    {
        return m_oCategoryBayParametersByCategory[a_eSizeCategory].endWallBaySpacingsList;
    }

    /// <summary>
    /// With 22 of inner length and a maximum spacing of 6: ceil(3.667 - 0.001) + 2 = 6. The 0.001
    /// stops an exact multiple such as 24 / 6 = 4 from being pushed to 5 by rounding error, and the
    /// + 2 adds the two extremity bays.
    /// </summary>
    int ComputeMinimalPossibleSideWallBayCount()
    {
        //Minimal possible number of bays is when the bay spacings are HIGHEST possible, aside from the two extremity bays which are symmetricaly same different
        return Mathf.CeilToInt(InnerSideBaysTotalLength / MaximumSideWallBaySpacing - 0.001f) + 2;
    }

    /// <summary>
    /// With 22 of inner length and a minimum spacing of 5: floor(4.4 + 0.001) + 2 = 6. The 0.001
    /// lets a quotient such as 20 / 5 that comes out just under 4 still floor to 4.
    /// </summary>
    int ComputeMaximalPossibleSideWallBayCount()
    {
        //Maximal possible number of bays is when the bay spacings are SMALLEST possible, aside from the two extremity bays which are symmetricaly same different
        return Mathf.FloorToInt(InnerSideBaysTotalLength / MinimumSideWallBaySpacing + 0.001f) + 2;
    }

    /// <summary>
    /// Calls Compute on every end-wall option of every category, whichever category is selected.
    /// </summary>
    void ComputeEndWallBaySpacings()
    {
        foreach (CategoryBayParameters iterParams in categoryBayParameters)
        {
            foreach (EndWallBaySpacings iterSpacing in iterParams.endWallBaySpacingsList)
                iterSpacing.Compute();
        }
    }
    #endregion

    #region Private variables
    Dictionary<ESizeCategory, CategoryBayParameters> m_oCategoryBayParametersByCategory;
    AccessoryDimension m_oSideWallBayCountDimension = new AccessoryDimension();

    static Parameters_BaySpacing ms_oInstance;
    #endregion
}
