/*
 * Reads a minimum window count and a minimum wall spacing from the parameters XML. It turns each
 * into an AccessoryDimension with no upper bound and exposes both through a static instance.
 * Initialize copies the current field values into the dimensions, so a value loaded after
 * Initialize has run leaves them unchanged. Awake registers the instance and then calls
 * Initialize.
 */
using UnityEngine;
using System.Globalization;
using System.Xml;


[AddComponentMenu("PrivozaSmallBuildings/Parameters/Parameters_WindowRow")]
public class Parameters_WindowRow : XmlParametersContainer
{
    private static Parameters_WindowRow    ms_oInstance;


    public int          minimumWindowCount = 2;
    /// <summary>
    /// Built by Initialize as an integer range that starts at minimumWindowCount.
    /// </summary>
    AccessoryDimension  m_oWindowCountDimension = new AccessoryDimension();

    /// Space to keep between a window row and the walls of the building (on each side)
    public float        minimumWindowSpacing = 0.4f;
    /// <summary>
    /// Built by Initialize as a continuous range that starts at minimumWindowSpacing.
    /// </summary>
    AccessoryDimension  m_oWindowRowSpacingDimension = new AccessoryDimension();



    public AccessoryDimension WindowCountDimension
    {
        get
        {
            return m_oWindowCountDimension;
        }
    }

    public AccessoryDimension WindowRowSpacingDimension
    {
        get
        {
            return m_oWindowRowSpacingDimension;
        }
    }


    #region Singleton access
    
    //! Get singleton instance
    public static Parameters_WindowRow Instance
    {
        get
        {
            return ms_oInstance;
        }
    }

    #endregion


    #region XmlLoading
    
    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        if (a_rParameterXmlNode.Name == "MinimumWindowCount")
        {
            // int.Parse throws on text that is not a whole number, such as "2.5".
            minimumWindowCount = int.Parse(a_rParameterXmlNode.InnerText);
        }
        else if (a_rParameterXmlNode.Name == "MinimumWindowSpacing")
        {
            // The XML's decimal separator is a dot, whatever the current culture.
            minimumWindowSpacing = float.Parse(a_rParameterXmlNode.InnerText, CultureInfo.InvariantCulture);
        }
        else
        {
            return false;
        }

        return true;
    }
    
    #endregion


    #region MonoBehaviour interface
    private void Awake()                    
    {
        // First we check if there are any other instances conflicting
        if(ms_oInstance != this) 
        {
            ms_oInstance = this;
        }
        else
        {
            // Destroy this since it's duplicate
            Debug.LogWarning("A singleton can only be instantiated once!");
            Destroy(gameObject);
            return;
        }

        // Reached only after the instance is registered, because the duplicate branch returns
        // first.
        Initialize();
    }
    #endregion

    void Initialize()
    {
        m_oWindowCountDimension.dimensionType = EAccessoryDimensionType.IntRange;
        m_oWindowCountDimension.rangeMin = minimumWindowCount;
        // With the default of 2, the count range becomes 2 to positive infinity.
        m_oWindowCountDimension.RangeMax = float.PositiveInfinity;    // no max
        
        m_oWindowRowSpacingDimension.dimensionType = EAccessoryDimensionType.Range;
        m_oWindowRowSpacingDimension.rangeMin = minimumWindowSpacing;
        // With the default of 0.4, the spacing range becomes 0.4 to positive infinity.
        m_oWindowRowSpacingDimension.RangeMax = float.PositiveInfinity;    // no max
    }
}
