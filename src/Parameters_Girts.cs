/*
 * Holds the girt offsets and spacings for the base, above the base and on the roof, plus the
 * thickness of an attached girt. Each value has a default and can be replaced by an XML node with
 * the same name and a capital first letter. A single instance is reached through Instance.
 */
using System.Globalization;
using System.Xml;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Parameters/Parameters_Girts")]
public class Parameters_Girts : XmlParametersContainer
{
    #region Serializable fields
    /// <summary>
    /// These are the defaults used when the XML omits a value. The XML's decimal separator is a
    /// dot, whatever the current culture.
    /// </summary>
    public float startOffsetFromBaseBottom = 2.2f;
    public float endOffsetFromBaseTop = 0.5f;

    /// <summary>
    /// These spacing values are read as public fields; attachedGirtThickness is the only value that
    /// also has a property.
    /// </summary>
    public float spaceBetweenGirtOnBase = 1.8f;
    public float spaceBetweenGirtOverTheBase = 1.0f;
    public float spaceBetweenGirtOnRoof = 1.5f;

    public float attachedGirtThickness = 0.2f;
    #endregion

    #region Public methods
    public float AttachedGirtThickness { get { return attachedGirtThickness; } }

    /// <summary>
    /// Each recognised node replaces one field. An unknown name returns false and changes nothing,
    /// while text that is not a number throws FormatException.
    /// </summary>
    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        if (a_rParameterXmlNode.Name == "StartOffsetFromBaseBottom")
        {
            startOffsetFromBaseBottom = float.Parse(a_rParameterXmlNode.InnerText, CultureInfo.InvariantCulture);
        }
        else if (a_rParameterXmlNode.Name == "EndOffsetFromBaseTop")
        {
            endOffsetFromBaseTop = float.Parse(a_rParameterXmlNode.InnerText, CultureInfo.InvariantCulture);
        }
        else if (a_rParameterXmlNode.Name == "SpaceBetweenGirtOnBase")
        {
            spaceBetweenGirtOnBase = float.Parse(a_rParameterXmlNode.InnerText, CultureInfo.InvariantCulture);
        }
        else if (a_rParameterXmlNode.Name == "SpaceBetweenGirtOverTheBase")
        {
            spaceBetweenGirtOverTheBase = float.Parse(a_rParameterXmlNode.InnerText, CultureInfo.InvariantCulture);
        }
        else if (a_rParameterXmlNode.Name == "SpaceBetweenGirtOnRoof")
        {
            spaceBetweenGirtOnRoof = float.Parse(a_rParameterXmlNode.InnerText, CultureInfo.InvariantCulture);
        }
        else if (a_rParameterXmlNode.Name == "AttachedGirtThickness")
        {
            attachedGirtThickness = float.Parse(a_rParameterXmlNode.InnerText, CultureInfo.InvariantCulture);
        }
        else
            return false;

        return true;
    }

    public static Parameters_Girts Instance { get { return ms_oInstance; } }
    #endregion

    #region Private methods
    /// <summary>
    /// Takes the static instance; a component whose Awake finds itself already registered destroys
    /// its GameObject.
    /// </summary>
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
    static Parameters_Girts ms_oInstance;
    #endregion
}
