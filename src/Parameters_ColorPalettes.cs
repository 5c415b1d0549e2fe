/*
 * Groups colour items into named palettes and finds palettes by name. A palette read from XML
 * lists colour item references, and FinalizeInitialisation turns them into ColorItem objects
 * through Parameters_ColorItems. Colour items must therefore already be loaded, with their lookup
 * rebuilt, before palettes load. Loading clears the palettes first, adds one per ColorPalette node
 * and then rebuilds the name lookup.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

[System.Serializable]
public class ColorPalette
{
    public string paletteName;
    public List<string> colorItemReferences = new List<string>();

    /// <summary>
    /// Filled only by FinalizeInitialisation; the reference list on its own leaves it empty.
    /// </summary>
    public List<ColorItem> ColorItemList { get { return m_oColorItems; } }

    /// <summary>
    /// Appends without clearing, so a second call repeats every colour. A reference that is not
    /// found adds a null entry in its position.
    /// </summary>
    public void FinalizeInitialisation()
    {
        foreach (string iterColorItemReference in colorItemReferences)
            m_oColorItems.Add(Parameters_ColorItems.Instance.GetColorItem(iterColorItemReference));
    }

    List<ColorItem> m_oColorItems = new List<ColorItem>();
}

[AddComponentMenu("PrivozaSmallBuildings/Parameters/Parameters_ColorPalettes")]
public class Parameters_ColorPalettes : XmlParametersContainer
{
    #region Serializable fields
    public List<ColorPalette> colorPalettes = new List<ColorPalette>();
    #endregion

    #region Public methods

    public static Parameters_ColorPalettes Instance { get { return ms_oInstance; } }

    public ColorPalette GetColorPalette(string a_oColorPaletteName)
    {
        ColorPalette oColorPalette = null;
        // Returns null for an unknown name; a null name makes TryGetValue throw
        // ArgumentNullException.
        if (m_oColorPaletteByName.TryGetValue(a_oColorPaletteName, out oColorPalette))
            return oColorPalette;

        return null;
    }

    public override void BeforeParametersLoad(XmlNode a_rContainerXmlNode)
    {
        colorPalettes.Clear();
    }

    public override void AfterParametersLoad(XmlNode a_rContainerXmlNode)
    {
        FillDictionary();
    }

    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        if (a_rParameterXmlNode.Name == "ColorPalette")
        {
            ColorPalette oColorPalette = new ColorPalette();
            foreach (XmlNode iterXmlNode in a_rParameterXmlNode)
            {
                if (iterXmlNode.Name == "PaletteName")
                {
                    oColorPalette.paletteName = iterXmlNode.InnerText;
                }
                else if (iterXmlNode.Name == "ColorItemReferenceList")
                {
                    string sColorItemReferenceName = "Reference";
                    foreach (XmlNode iterColorItemReferenceXmlNode in iterXmlNode.ChildNodes)
                    {
                        // XML comment nodes report the name "#comment" and are skipped quietly;
                        // any other unexpected node is skipped with a warning.
                        if (iterColorItemReferenceXmlNode.Name == "#comment")
                        {
                            continue;
                        }
                        else if (iterColorItemReferenceXmlNode.Name != sColorItemReferenceName)
                        {
                            Debug.LogWarning("Expected " + sColorItemReferenceName + ", found " + iterColorItemReferenceXmlNode.Name);
                            continue;
                        }

                        oColorPalette.colorItemReferences.Add(iterColorItemReferenceXmlNode.InnerText);
                    }
                }
                else
                {
                    Debug.LogWarning(iterXmlNode.Name + " is not a color palette attribute");
                    // Returning here drops the palette, so it is neither finalised nor added.
                    return false;
                }
            }
            // Runs before the palette is stored, so its ColorItemList is ready as soon as the
            // palette can be looked up.
            oColorPalette.FinalizeInitialisation();
            colorPalettes.Add(oColorPalette);
        }
        else
        {
            Debug.LogWarning("Expected a ColorPalette, but found " + a_rParameterXmlNode.Name);
            return false;
        }

        return true;
    }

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

        // FinalizeInitialisation is not called for the serialized palettes indexed here.
        FillDictionary();
    }

    void FillDictionary()
    {
        // Add throws ArgumentException when two palettes share a name.
        m_oColorPaletteByName.Clear();

        foreach (ColorPalette iterColorPalette in colorPalettes)
            m_oColorPaletteByName.Add(iterColorPalette.paletteName, iterColorPalette);
    }
    #endregion

    #region Private variables
    Dictionary<string, ColorPalette> m_oColorPaletteByName = new Dictionary<string, ColorPalette>();
    
    static Parameters_ColorPalettes ms_oInstance;
    #endregion
}
