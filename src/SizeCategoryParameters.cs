/*
 * Describes one building size category: its height, width and length limits, its roof and parapet
 * types, and its allowed roof slopes. CreateFromXml builds it from one XML element, where the
 * element's own name selects the ESizeCategory value and each known child fills its field. Unknown
 * children are ignored. Height and width switch to min/max mode as soon as any of their Min or Max
 * children appears; otherwise IsDimensionUsingMinMax reports false for them. RoofSlopes chooses
 * between the two slope lists from the shared BuildingShapeAndDimensions instance each time it is
 * read.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class SizeCategoryParameters
{
    public ESizeCategory    sizeCategory;
    public int              heightMin;
    public int              heightMax;
    public bool             heightUseMinMax;
    public List<int>        heights = new List<int>();
    
    public int              width;
    public int              widthMin;
    public int              widthMax;
    public bool             widthUseMinMax;

    public int              lengthMin;
    public int              lengthMax;

    public ERoofType        roofType;
    public EParapetType     parapetType;

    public List<int>        roofSlopes = new List<int>();
    public List<int>        parapetRoofSlopes = new List<int>();

	
    public List<int> RoofSlopes
    {
        get
        {
            // The flag is checked on every read, so the result follows the current Parapet state
            // and not the state at load time.
            if(BuildingShapeAndDimensions.Instance.Parapet)
            {
                return parapetRoofSlopes;
            }

            return roofSlopes;
        }
    }


    public bool IsDimensionUsingMinMax(EDimensionType a_eDimensionType)
    {
        switch(a_eDimensionType)
        {
        case EDimensionType.Height:
            return heightUseMinMax;
        case EDimensionType.Width:
            return widthUseMinMax;
        }

        // Length has no flag of its own, so it and any other type fall through to true.
        return true;
    }


    /// <summary>
    /// The int bounds are widened to float.
    /// </summary>
    public void GetDimensionMinMax(EDimensionType a_eDimensionType, out float a_fMin, out float a_fMax)
    {
        switch(a_eDimensionType)
        {
        case EDimensionType.Height:
            a_fMin = heightMin;
            a_fMax = heightMax;
            break;
        case EDimensionType.Width:
            a_fMin = widthMin;
            a_fMax = widthMax;
            break;

        // Every type other than Height and Width gets the length bounds, and Length is one of
        // those types.
        default:
            a_fMin = lengthMin;
            a_fMax = lengthMax;
            break;
        }
    }


    public static SizeCategoryParameters CreateFromXml(XmlNode a_rSizeCategoryNode) 
    {
        SizeCategoryParameters l_rLoadedParam = new SizeCategoryParameters();
        // Enum.Parse is case-sensitive and throws if the element name is not an ESizeCategory
        // member.
        l_rLoadedParam.sizeCategory = (ESizeCategory)Enum.Parse(typeof(ESizeCategory), a_rSizeCategoryNode.Name);

        foreach (XmlNode l_rCurrentNode in a_rSizeCategoryNode.ChildNodes) 
        {
            if (l_rCurrentNode.Name == "Heights") 
            {
                // For example, "3|4|5" yields 3, 4 and 5, while "3|" yields an empty part that
                // makes int.Parse throw.
                string[] l_rHeights = l_rCurrentNode.InnerText.Split(new char[] { '|' });
                foreach(var iHeightString in l_rHeights)
                {
                    // A repeated Heights child appends to the list and does not replace it.
                    l_rLoadedParam.heights.Add( int.Parse(iHeightString) );
                }
            }
            else if (l_rCurrentNode.Name == "HeightMin") 
            {
                l_rLoadedParam.heightMin = int.Parse(l_rCurrentNode.InnerText);
                // Supplying only HeightMin still enables min/max mode and leaves heightMax at 0.
                l_rLoadedParam.heightUseMinMax = true;
            }
            else if (l_rCurrentNode.Name == "HeightMax") 
            {
                l_rLoadedParam.heightMax = int.Parse(l_rCurrentNode.InnerText);
                l_rLoadedParam.heightUseMinMax = true;
            }
            else if (l_rCurrentNode.Name == "Width") 
            {
                l_rLoadedParam.width = int.Parse(l_rCurrentNode.InnerText);
            }
            else if (l_rCurrentNode.Name == "WidthMin") 
            {
                l_rLoadedParam.widthMin = int.Parse(l_rCurrentNode.InnerText);
                l_rLoadedParam.widthUseMinMax = true;
            }
            else if (l_rCurrentNode.Name == "WidthMax") 
            {
                l_rLoadedParam.widthMax = int.Parse(l_rCurrentNode.InnerText);
                // Supplying only WidthMin or only WidthMax likewise leaves the other bound at 0.
                l_rLoadedParam.widthUseMinMax = true;
            }
            else if (l_rCurrentNode.Name == "LengthMin") 
            {
                // Length has no mode flag, and a missing LengthMin or LengthMax stays at 0.
                l_rLoadedParam.lengthMin = int.Parse(l_rCurrentNode.InnerText);
            }
            else if (l_rCurrentNode.Name == "LengthMax") 
            {
                l_rLoadedParam.lengthMax = int.Parse(l_rCurrentNode.InnerText);
            }
            else if (l_rCurrentNode.Name == "RoofType") 
            {
                // This throws on a name that is not an ERoofType member.
                l_rLoadedParam.roofType = (ERoofType)Enum.Parse(typeof(ERoofType), l_rCurrentNode.InnerText);
            }
            else if (l_rCurrentNode.Name == "ParapetType") 
            {
                l_rLoadedParam.parapetType = (EParapetType)Enum.Parse(typeof(EParapetType), l_rCurrentNode.InnerText);
            }
            else if (l_rCurrentNode.Name == "RoofSlopes") 
            {
                string[] l_rRoofSlopes = l_rCurrentNode.InnerText.Split(new char[] { '|' });
                foreach(var iRoofSlopeString in l_rRoofSlopes)
                {
                    l_rLoadedParam.roofSlopes.Add( int.Parse(iRoofSlopeString) );
                }
            }
            else if (l_rCurrentNode.Name == "ParapetRoofSlopes") 
            {
                // Uses the same bar-separated format as RoofSlopes and appends the values to the
                // parapet list.
                string[] l_rRoofSlopes = l_rCurrentNode.InnerText.Split(new char[] { '|' });
                foreach(var iRoofSlopeString in l_rRoofSlopes)
                {
                    l_rLoadedParam.parapetRoofSlopes.Add( int.Parse(iRoofSlopeString) );
                }
            }
        }

        return l_rLoadedParam;
    }
}
