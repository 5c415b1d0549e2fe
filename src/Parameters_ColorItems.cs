/*
 * Keeps a catalogue of named colours and finds them by reference string; each colour has a
 * reference, a paint type and an RGB value. Loading clears the list in BeforeParametersLoad, adds
 * one item per ColorItem node in LoadParameter and rebuilds the reference lookup in
 * AfterParametersLoad. Until that last step runs, newly loaded items cannot be found by
 * GetColorItem. Parameters_ColorPalettes resolves its references through this lookup.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

[System.Serializable]
public class ColorItem
{
    public string reference;
    public EPaintType paintType;
    public Color color;
}

[AddComponentMenu("PrivozaSmallBuildings/Parameters/Parameters_ColorItems")]
public class Parameters_ColorItems : XmlParametersContainer
{
    #region Serializable fields
    public List<ColorItem> colorItems = new List<ColorItem>();
    #endregion

    #region Public methods

    public static Parameters_ColorItems Instance { get { return ms_oInstance; } }

    /// <summary>
    /// Returns null for an unknown reference; a null reference makes TryGetValue throw
    /// ArgumentNullException.
    /// </summary>
    public ColorItem GetColorItem(string a_oColorItemReference)
    {
        ColorItem oColorItem = null;
        if (m_oColorItemByReference.TryGetValue(a_oColorItemReference, out oColorItem))
            return oColorItem;

        return null;
    }

    public override void BeforeParametersLoad(XmlNode a_rContainerXmlNode)
    {
        colorItems.Clear();
    }

    public override void AfterParametersLoad(XmlNode a_rContainerXmlNode)
    {
        FillDictionary();
    }

    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        if (a_rParameterXmlNode.Name == "ColorItem")
        {
            ColorItem oColorItem = new ColorItem();
            foreach (XmlNode iterXmlNode in a_rParameterXmlNode)
            {
                if (iterXmlNode.Name == "Reference")
                {
                    oColorItem.reference = iterXmlNode.InnerText;
                }
                else if (iterXmlNode.Name == "PaintType")
                {
                    // Enum.Parse throws on a paint type name that is not in EPaintType.
                    oColorItem.paintType = (EPaintType)System.Enum.Parse(typeof(EPaintType), iterXmlNode.InnerText);
                }
                else if (iterXmlNode.Name == "Color")
                {
                    // The text is "R|G|B" with each part from 0 to 255, such as "12|200|7". Extra
                    // parts are ignored, fewer than three throw IndexOutOfRangeException, and a
                    // value above 255 makes byte.Parse throw OverflowException.
                    string[] oColorRGBStringList = iterXmlNode.InnerText.Split('|');
                    int iNumRGBValues = 3;
                    byte[] a8ColorValues = new byte[iNumRGBValues];
                    for(int iColorIndex = 0; iColorIndex < iNumRGBValues; ++iColorIndex)
                        a8ColorValues[iColorIndex] = byte.Parse(oColorRGBStringList[iColorIndex]);
                    // Alpha is fixed at fully opaque.
                    oColorItem.color = new Color32(a8ColorValues[0], a8ColorValues[1], a8ColorValues[2], 255);
                }
                else
                {
                    Debug.LogWarning(iterXmlNode.Name + " is not a color palette attribute");
                    // Returning here drops the partly read item, so it is never added to
                    // colorItems.
                    return false;
                }
            }
            colorItems.Add(oColorItem);
        }
        else
        {
            Debug.LogWarning("Expected a ColorPalette, but found " + a_rParameterXmlNode.Name);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Building the lookup from the serialized list lets lookups work before any XML load.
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

        FillDictionary();
    }

    /// <summary>
    /// Add throws ArgumentException on a duplicate reference.
    /// </summary>
    void FillDictionary()
    {
        m_oColorItemByReference.Clear();

        foreach (ColorItem iterColorItem in colorItems)
            m_oColorItemByReference.Add(iterColorItem.reference, iterColorItem);
    }
    #endregion

    #region Private variables
    Dictionary<string, ColorItem> m_oColorItemByReference = new Dictionary<string, ColorItem>();

    static Parameters_ColorItems ms_oInstance;
    #endregion
}
