using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// Bay spacing rules of one size category, built from one child element of the
/// CategoryBayParameters XML node.
/// </summary>
[Serializable]
public class CategoryBayParameters
{
    #region Serializable fields
    public ESizeCategory sizeCategory;
    public List<EndWallBaySpacings> endWallBaySpacingsList = new List<EndWallBaySpacings>();
    public SideWallBaySpacings sideWallBaySpacings = new SideWallBaySpacings();
    #endregion

    #region Public methods
    /// <summary>
    /// The element name is the ESizeCategory member. It holds one SideWallBaySpacings element and
    /// one EndWallBaySpacings element per end wall choice, e.g. "4|4" (pipe separated spacings).
    /// </summary>
    public static CategoryBayParameters CreateFromXml(XmlNode a_rCategoryXmlNode)
    {
        CategoryBayParameters oParameters = new CategoryBayParameters();
        oParameters.sizeCategory = (ESizeCategory)Enum.Parse(typeof(ESizeCategory), a_rCategoryXmlNode.Name);

        // Unknown child elements are skipped silently.
        foreach (XmlNode iterXmlNode in a_rCategoryXmlNode.ChildNodes)
        {
            if (iterXmlNode.Name == "SideWallBaySpacings")
            {
                SideWallBaySpacings oSideWall = oParameters.sideWallBaySpacings;
                foreach (XmlNode iterValueNode in iterXmlNode.ChildNodes)
                {
                    float fValue = float.Parse(iterValueNode.InnerText, CultureInfo.InvariantCulture);
                    switch (iterValueNode.Name)
                    {
                        case "BaySpacingMin": oSideWall.baySpacingMin = fValue; break;
                        case "BaySpacingMax": oSideWall.baySpacingMax = fValue; break;
                        case "ExtremityBaySpacingMin": oSideWall.extremityBaySpacingMin = fValue; break;
                        case "ExtremityBaySpacingMax": oSideWall.extremityBaySpacingMax = fValue; break;
                        case "DefaultInnerBaySpacing": oSideWall.defaultInnerBaySpacing = fValue; break;
                    }
                }
            }
            else if (iterXmlNode.Name == "EndWallBaySpacings")
            {
                EndWallBaySpacings oEndWall = new EndWallBaySpacings();
                foreach (string iterSpacingString in iterXmlNode.InnerText.Split('|'))
                    oEndWall.baySpacingPattern.Add(float.Parse(iterSpacingString, CultureInfo.InvariantCulture));
                oParameters.endWallBaySpacingsList.Add(oEndWall);
            }
        }

        return oParameters;
    }
    #endregion
}
