/*
 * Holds the thickness of the zone kept around accessories and exposes a single instance through
 * Instance. The default is 0.2, and the XML node AccessoryForbiddenZoneThickness can replace it.
 */
using System.Globalization;
using System.Xml;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Parameters/Parameters_ForbiddenZone")]
public class Parameters_ForbiddenZone : XmlParametersContainer
{
    #region Serializable fields
    public float accessoryForbiddenZoneThickness = 0.2f;
    #endregion

    #region Public methods
    public float AccessoryForbiddenZoneThickness { get { return accessoryForbiddenZoneThickness; } }

    public static Parameters_ForbiddenZone Instance { get { return ms_oInstance; } }

    /// <summary>
    /// The value is read with a dot as the decimal separator; any other node name returns false,
    /// and text that is not a number throws FormatException.
    /// </summary>
    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        if (a_rParameterXmlNode.Name == "AccessoryForbiddenZoneThickness")
        {
            accessoryForbiddenZoneThickness = float.Parse(a_rParameterXmlNode.InnerText, CultureInfo.InvariantCulture);
        }
        else
            return false;

        return true;
    }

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
    static Parameters_ForbiddenZone ms_oInstance;
    #endregion
}
