/*
 * Holds the column width as a single instance reached through Instance; XML can replace the
 * default of 0.4.
 */
using System.Globalization;
using System.Xml;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Parameters/Parameters_Columns")]
public class Parameters_Columns : XmlParametersContainer
{
    #region Serializable fields
    public float columnWidth = 0.4f;

    #endregion

    #region Public methods
    /// <summary>
    /// Half the width, so 0.2 for the default of 0.4.
    /// </summary>
    public float ColumnHalfWidth { get { return columnWidth * 0.5f; } }

    /// <summary>
    /// Only ColumnWidth is accepted, read with a dot as the decimal separator; any other node name
    /// returns false.
    /// </summary>
    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        if (a_rParameterXmlNode.Name == "ColumnWidth")
        {
            columnWidth = float.Parse(a_rParameterXmlNode.InnerText, CultureInfo.InvariantCulture);
        }
        else
            return false;

        return true;
    }

    public static Parameters_Columns Instance { get { return ms_oInstance; } }
    #endregion

    #region Private methods
    void Awake()
    {
        if (ms_oInstance != this)
        {
            ms_oInstance = this;
        }
        else
        {
            Debug.LogWarning("A singleton can only be instantiated once!");
            Destroy(gameObject);
            return;
        }
    }
    #endregion

    #region Private variables
    static Parameters_Columns ms_oInstance;
    #endregion
}
