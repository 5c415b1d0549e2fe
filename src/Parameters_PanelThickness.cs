/*
 * Holds the allowed panel thickness values for each panel type, kept separately for walls and
 * roofs. The XML gives one list per genre, and each child becomes a PanelThickness whose values
 * are read from a bar-separated string. Lookups index these lists by the integer value of
 * EPanelType, so the order of entries in the XML decides which type each entry serves.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

[System.Serializable]
public class PanelThickness
{
    public EPanelType panelType;
    public List<int> panelThicknessValues = new List<int>();

    /// <summary>
    /// Unknown child nodes are ignored; Enum.Parse throws on a type name that is not in EPanelType.
    /// </summary>
    public static PanelThickness CreateFromXml(XmlNode a_rPanelXmlNode)
    {
        PanelThickness oPanelThickness = new PanelThickness();

        foreach (XmlNode iterXmlNode in a_rPanelXmlNode.ChildNodes)
        {
            if (iterXmlNode.Name == "PanelType")
            {
                oPanelThickness.panelType = (EPanelType)System.Enum.Parse(typeof(EPanelType), iterXmlNode.InnerText);
            }
            else if (iterXmlNode.Name == "PanelThicknessValues")
            {
                // "12|15|20" gives 12, 15 and 20 in that order; an empty part, as in "12||20" or
                // empty text, makes int.Parse throw FormatException.
                string[] oPanelThicknessValues = iterXmlNode.InnerText.Split('|');

                foreach (string iterValueString in oPanelThicknessValues)
                    oPanelThickness.panelThicknessValues.Add(int.Parse(iterValueString));
            }
        }

        return oPanelThickness;
    }
}

[AddComponentMenu("PrivozaSmallBuildings/Parameters/Parameters_PanelThickness")]
public class Parameters_PanelThickness : XmlParametersContainer
{
    #region Serializable fields
    public List<PanelThickness> wallPanelThicknessList = new List<PanelThickness>();
    public List<PanelThickness> roofPanelThicknessList = new List<PanelThickness>();
    #endregion

    #region Public methods
    public List<int> GetPanelThicknessValues(EPanelGenre a_ePanelGenre, EPanelType a_ePanelType)
    {
        // The panelType stored in each entry is not consulted: entry i serves the type whose enum
        // value is i, and a list too short for that index throws ArgumentOutOfRangeException.
        int iPanelTypeIndex = (int)a_ePanelType;

        switch (a_ePanelGenre)
        {
            case EPanelGenre.Roof:
                return roofPanelThicknessList[iPanelTypeIndex].panelThicknessValues;

            // Any genre other than Roof uses the wall list.
            case EPanelGenre.Wall:
            default:
                return wallPanelThicknessList[iPanelTypeIndex].panelThicknessValues;
        }
    }

    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        if (a_rParameterXmlNode.Name == "Wall")
        {
            LoadPanelThicknessList(wallPanelThicknessList, a_rParameterXmlNode);
        }
        else if (a_rParameterXmlNode.Name == "Roof")
        {
            LoadPanelThicknessList(roofPanelThicknessList, a_rParameterXmlNode);
        }
        else
            return false;

        return true;
    }

    /// <summary>
    /// The list is cleared first, so a load replaces its entries rather than adding to them.
    /// </summary>
    public void LoadPanelThicknessList(List<PanelThickness> a_rPanelThicknessList, XmlNode a_rPanelThicknessListNode)
    {
        a_rPanelThicknessList.Clear();
        // Every child node becomes one entry, comment nodes included, so a comment shifts the
        // index of every entry after it.
        foreach (XmlNode panelNode in a_rPanelThicknessListNode)
            a_rPanelThicknessList.Add(PanelThickness.CreateFromXml(panelNode));
    }

    public static Parameters_PanelThickness Instance { get { return ms_oInstance; } }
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
    static Parameters_PanelThickness ms_oInstance;
    #endregion
}
