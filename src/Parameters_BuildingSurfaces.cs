/*
 * Supplies the colour choices for roof, wall and gutter surfaces. Each ColorsParameters names a
 * palette and an opacity, and it looks the palette up through Parameters_ColorPalettes each time
 * its colours are read. XML loading sorts the colour entries into LPA, POLAR and gutter groups by
 * name. The roof or wall entry is then picked by the panel type that BuildingShapeAndDimensions
 * reports for that genre.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

[System.Serializable]
public class ColorsParameters
{
    public string colorPaletteName;
    public string name = string.Empty;
    public float opacity = 1.0f;

    /// <summary>
    /// An unknown palette name yields a new empty list rather than null.
    /// </summary>
    public List<ColorItem> ColorsList
    {
        get
        {
            ColorPalette oColorPalette = Parameters_ColorPalettes.Instance.GetColorPalette(colorPaletteName);
            if (oColorPalette == null)
                return new List<ColorItem>();

            return oColorPalette.ColorItemList;
        }
    }

    /// <summary>
    /// True only with at least two colours; a single colour leaves nothing to choose.
    /// </summary>
    public bool HasColorChoice { get { return ColorsList.Count > 1; } }

    /// <summary>
    /// Child nodes other than Name, ColorPaletteName and Opacity are ignored, and Opacity is read
    /// with a dot as the decimal separator.
    /// </summary>
    public static ColorsParameters CreateFromXml(XmlNode a_rColorXmlNode)
    {
        ColorsParameters oColorsParameters = new ColorsParameters();

        foreach (XmlNode iterXmlNode in a_rColorXmlNode.ChildNodes)
        {
            string oNodeName = iterXmlNode.Name;
            if (oNodeName == "Name")
            {
                oColorsParameters.name = iterXmlNode.InnerText;
            }
            else if (oNodeName == "ColorPaletteName")
            {
                oColorsParameters.colorPaletteName = iterXmlNode.InnerText;
            }
            else if (oNodeName == "Opacity")
            {
                oColorsParameters.opacity = float.Parse(iterXmlNode.InnerText, CultureInfo.InvariantCulture);
            }
        }

        return oColorsParameters;
    }

    public Color GetColor(int a_iColorIndex)
    {
        // Wraps the index: with three colours, index 5 picks colour 2. An empty palette makes the
        // modulo throw DivideByZeroException, and a negative index stays negative and fails the
        // list lookup.
        a_iColorIndex %= ColorsList.Count;
        Color oColor = ColorsList[a_iColorIndex].color;
        // The palette colour's own alpha is replaced by this entry's opacity.
        oColor.a = opacity;
        return oColor;
    }
}

[AddComponentMenu("PrivozaSmallBuildings/Parameters/Parameters_BuildingSurfaces")]
public class Parameters_BuildingSurfaces : XmlParametersContainer
{
    #region Serializable fields
    public List<ColorsParameters> lpaColors;
    public List<ColorsParameters> polarColors;
    public ColorsParameters gutterColors;
    #endregion

    #region Public methods

    public static Parameters_BuildingSurfaces Instance { get { return ms_oInstance; } }

    /// <summary>
    /// The order is roof, gutter, wall.
    /// </summary>
    public List<ColorsParameters> GetColorParametersList()
    {
        List<ColorsParameters> oColorsList = new List<ColorsParameters>();
        oColorsList.Add(GetColorsParameters(EPanelGenre.Roof));
        oColorsList.Add(gutterColors);
        oColorsList.Add(GetColorsParameters(EPanelGenre.Wall));

        return oColorsList;
    }

    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        if (a_rParameterXmlNode.Name == "Colors")
        {
            lpaColors.Clear();
            polarColors.Clear();
            foreach (XmlNode iterXmlNode in a_rParameterXmlNode.ChildNodes)
            {

                ColorsParameters oColorParameter = ColorsParameters.CreateFromXml(iterXmlNode);
                // POLAR is tested first, so a name containing both words goes to the POLAR list; a
                // name with neither becomes the gutter colour, and the last such entry wins.
                if (oColorParameter.name.Contains("POLAR"))
                    polarColors.Add(oColorParameter);
                else if (oColorParameter.name.Contains("LPA"))
                    lpaColors.Add(oColorParameter);
                else
                    gutterColors = oColorParameter;

            }
        }
        // Returns true for any node name; nodes other than Colors are ignored.
        return true;

    }

    #endregion

    #region Private methods
    /// <summary>
    /// Takes the static instance; a component whose Awake finds itself already registered destroys
    /// its GameObject.
    /// </summary>
    void Awake()
    {

        if (Parameters_BuildingSurfaces.ms_oInstance != this)
        {
            Parameters_BuildingSurfaces.ms_oInstance = this;
        }
        else
        {
            Debug.LogWarning("A singleton can only be instantiated once!");
            Destroy(gameObject);
            return;
        }


    }

    ColorsParameters GetColorsParameters(EPanelGenre a_ePanelGenre)
    {
        return GetColorsParameters(a_ePanelGenre, BuildingShapeAndDimensions.Instance.GetPanelType(a_ePanelGenre));
    }

    ColorsParameters GetColorsParameters(EPanelGenre a_ePanelGenre, EPanelType a_ePanelType)
    {
        // This relies on Roof being 0 and Wall being 1 in EPanelGenre. Each colour list must hold
        // the wall entry first and the roof entry second.
        int iColorsListIndex = ((int)a_ePanelGenre + 1) % 2; // 0 in case of wall, 1 in case of roof

        // Any panel type other than LPA falls through to the POLAR list.
        switch (a_ePanelType)
        {
            case EPanelType.LPA:
                return lpaColors[iColorsListIndex];

            case EPanelType.POLAR:
            default:
                return polarColors[iColorsListIndex];
        }
    }
    #endregion

    #region Private variables
    static Parameters_BuildingSurfaces ms_oInstance;
    #endregion
}
