/*
 * Checks that XmlParametersLoader fills each Parameters_* singleton from the ApplicationParameters
 * resource. The first test loads under a comma-decimal culture and compares container values with
 * the same XML read separately through XmlDocument. The second builds a loader on an inactive
 * object, gives it a small XML and a container list, then activates it to run the load and
 * inspects the captured log for its warnings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>The parameters XML read into every Parameters_* container, and the loader's warnings.</summary>
public class ParametersTests
{
    [Fact]
    public void EveryContainerHoldsTheShippedParametersWithoutAWarning()
    {
        // Loaded on a system whose decimal mark is a comma.
        System.Globalization.CultureInfo l_oCulture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE uses a comma decimal mark, so values such as "2.5" must load correctly regardless
        // of the current culture. The original culture is restored in finally.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        string l_oLog;
        try { l_oLog = World.Log(() => World.Configurator()); }
        finally { System.Globalization.CultureInfo.CurrentCulture = l_oCulture; }
        Assert.DoesNotContain("Missing xml element", l_oLog);
        Assert.DoesNotContain("Invalid or not found parameter", l_oLog);

        XmlDocument l_oXml = new XmlDocument();
        l_oXml.LoadXml((Resources.Load("ApplicationParameters") as TextAsset).text);
        System.Func<string, string> X = a_oPath => l_oXml.SelectSingleNode("/ApplicationParameters/" + a_oPath).InnerText;
        // F uses float.Parse in the culture current at that point, which has already been
        // restored.
        System.Func<string, float> F = a_oPath => float.Parse(X(a_oPath));

        Assert.Equal(X("VersionInfos/VersionNumber"), Parameters_VersionInfos.Instance.VersionNumber);
        SizeCategoryParameters l_oXXXL;
        Parameters_SizeCategories.Instance.TryGetSizeCategoryParameters(ESizeCategory.XXXL, out l_oXXXL);
        // The tuples let width and lengthMax be compared in one assertion.
        Assert.Equal((F("SizeCategories/XXXL/Width"), F("SizeCategories/XXXL/LengthMax")), (l_oXXXL.width, l_oXXXL.lengthMax));
        Assert.Equal(F("BaySpacing/CategoryBayParameters/S/SideWallBaySpacings/BaySpacingMax"), Parameters_BaySpacing.Instance.MaximumSideWallBaySpacing);
        Assert.Equal(2, Parameters_BaySpacing.Instance.GetEndWallBaySpacingsCount());
        // Color32 channels of 0–255 are converted to Color's 0–1 floats for the comparison.
        Assert.Equal((Color)new Color32(100, 36, 36, 255), Parameters_ColorItems.Instance.GetColorItem("RAL3009").color);
        Assert.Equal(new[] { "RAL9002", "RAL7016", "RAL8017" },
            Parameters_ColorPalettes.Instance.GetColorPalette("Gutter").ColorItemList.Select(c => c.reference));
        Assert.Equal(new[] { "POLAR_Wall", "POLAR_Roof" }, Parameters_BuildingSurfaces.Instance.polarColors.Select(c => c.name));
        Assert.Equal("Gutter", Parameters_BuildingSurfaces.Instance.gutterColors.colorPaletteName);
        Assert.Equal(F("Columns/ColumnWidth"), Parameters_Columns.Instance.columnWidth);
        Assert.Equal(l_oXml.SelectNodes("//SingleDoor/HandleType").Cast<XmlNode>().Select(n => n.InnerText),
            Parameters_DoorHandleTypes.Instance.singleDoorHandleTypes);
        Assert.Equal(F("ForbiddenZone/AccessoryForbiddenZoneThickness"), Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness);
        Assert.Equal(F("Girts/SpaceBetweenGirtOnRoof"), Parameters_Girts.Instance.spaceBetweenGirtOnRoof);
        // The expected roof panel thicknesses for the POLAR type, in order.
        Assert.Equal(new List<int> { 80, 100, 120, 150, 200 }, Parameters_PanelThickness.Instance.GetPanelThicknessValues(EPanelGenre.Roof, EPanelType.POLAR));
        Assert.Equal(F("WindowRow/MinimumWindowSpacing"), Parameters_WindowRow.Instance.minimumWindowSpacing);
        // The countries listed in the Location screen are those of the XML.
        Assert.Equal(l_oXml.SelectNodes("//Country/@countryName").Cast<XmlNode>().Select(n => n.Value), Parameters_Countries.Instance.CountryNames);
        // Countries are looked up by name to get their two-letter ISO code.
        Assert.Equal("SI", Parameters_Countries.Instance.GetCountryIsoCode2("Slovenia"));
    }

    [Fact]
    public void AnUnknownElementIsReportedAndSkippedAndAMissingOneLeavesItsContainerAsItWas()
    {
        World.Configurator();
        float l_fColumnWidth = Parameters_Columns.Instance.columnWidth;
        GameObject l_rLoaderObject = new GameObject("ProjParametersLoader");
        // The object is inactive before the component is added, so Unity does not wake the loader
        // until SetActive(true) inside World.Log.
        l_rLoaderObject.SetActive(false);
        XmlParametersLoader l_rLoader = l_rLoaderObject.AddComponent<XmlParametersLoader>();
        // The XML holds an unknown element, a comment and a known value under Girts, has no
        // Columns element, and adds one country.
        l_rLoader.applicationParameters = new TextAsset("<P><Girts><Bogus>1</Bogus><!-- note --><SpaceBetweenGirtOnRoof>2.5</SpaceBetweenGirtOnRoof></Girts>" +
            "<Countries><Country countryName=\"Italy\" isoCode2=\"IT\"/></Countries></P>");
        l_rLoader.xmlParametersContainers.AddRange(new XmlParametersContainer[] { Parameters_Girts.Instance, Parameters_Columns.Instance, Parameters_Countries.Instance });

        string l_oLog = World.Log(() => l_rLoaderObject.SetActive(true));
        Assert.Contains("Invalid or not found parameter : Bogus for " + Parameters_Girts.Instance, l_oLog);
        Assert.Contains("Missing xml element for " + Parameters_Columns.Instance, l_oLog);
        // The comment node must not be reported as an unknown parameter.
        Assert.DoesNotContain("#comment", l_oLog);
        Assert.Equal(2.5f, Parameters_Girts.Instance.spaceBetweenGirtOnRoof);
        // With no Columns element, that container keeps its earlier width.
        Assert.Equal(l_fColumnWidth, Parameters_Columns.Instance.columnWidth);
        // Countries loaded after their container woke are looked up too.
        Assert.Equal("IT", Parameters_Countries.Instance.GetCountryIsoCode2("Italy"));
    }
}
