using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The building: its surfaces, bays, pillars and panels, and bays mode with its rules.</summary>
public class BuildingTests
{
    static BuildingShapeAndDimensions Building { get { return BuildingShapeAndDimensions.Instance; } }
    static Parameters_BaySpacing BaySpacing { get { return Parameters_BaySpacing.Instance; } }
    static List<float> Spacings { get { return Building.shapeAndDimensions.sideWallBaysParameters.sideWallBaySpacings; } }

    static BuildingSurface Surface(ESurface a_eSurface)
    {
        return BuildingSurfaces.Instance.GetSurface(a_eSurface);
    }

    /// <summary>The Dimensions screen at that category, with the length slider at that length.</summary>
    static void Dimensions(ESizeCategory a_eCategory, float a_fLength)
    {
        World.Configurator(EModeCategory.Dimensions);
        SizeCategory.Instance.SelectSizeCategory(a_eCategory);
        var l_rCategory = SizeCategory.Instance.SelectedSizeCategoryParameters;
        World.Get<Slider>("LengthSliderBar").SliderValue = (a_fLength - l_rCategory.lengthMin) / (l_rCategory.lengthMax - l_rCategory.lengthMin);
        World.Run(0.1f);
        Assert.Equal(a_fLength, Building.Length, 3);
    }

    static BuildingArcPillarMeshInstance Pillar(BuildingSurfaceBay a_rBay)
    {
        return Enumerable.Range(0, a_rBay.transform.childCount)
            .Select(i => a_rBay.transform.GetChild(i).GetComponent<BuildingArcPillarMeshInstance>()).FirstOrDefault(p => p != null);
    }

    /// <summary>The side wall spacings add up to the length and keep within the category's limits.</summary>
    static void AssertSpacingsWithinRules()
    {
        Assert.Equal(Building.SideWallBayCount, Spacings.Count);
        Assert.Equal(Building.Length, Spacings.Sum(), 3);
        for (int i = 0; i < Spacings.Count; i++)
        {
            bool l_bEnd = i == 0 || i == Spacings.Count - 1;
            Assert.InRange(Spacings[i], (l_bEnd ? BaySpacing.MinimumSideWallExtremityBaySpacing : BaySpacing.MinimumSideWallBaySpacing) - 0.001f,
                (l_bEnd ? BaySpacing.MaximumSideWallExtremityBaySpacing : BaySpacing.MaximumSideWallBaySpacing) + 0.001f);
        }
    }

    static void AssertSpacings(params float[] a_fExpected)
    {
        Assert.Equal(a_fExpected.Length, Spacings.Count);
        for (int i = 0; i < a_fExpected.Length; i++)
            Assert.Equal(a_fExpected[i], Spacings[i], 3);
    }

    [Fact]
    public void SurfacesBaysPillarsAndPanelsFollowTheDimensionsAndTheRoofType()
    {
        Dimensions(ESizeCategory.S, 20f);
        float l_fRidge = Building.Height + Building.RoofSlopePercent * Building.Width * 0.5f;
        Assert.Equal(6, BuildingSurfaces.Instance.Surfaces.Count);
        Assert.Equal(new Vector3(0f, l_fRidge, -10f), BuildingSurfaces.Instance.RidgePole.Begin);
        Assert.Equal(new Vector3(0f, l_fRidge, 10f), BuildingSurfaces.Instance.RidgePole.End);
        Assert.Equal(5, Surface(ESurface.Front).Polygon.polygon2D.Vertices.Count);
        Assert.Equal(l_fRidge, Surface(ESurface.Front).Polygon.ComputeLocalHeight(), 3);
        float l_fPitch = new Vector2(Building.Width * 0.5f, l_fRidge - Building.Height).magnitude;
        Assert.Equal(l_fPitch, Surface(ESurface.RoofLeft).Polygon.ComputeLocalHeight(), 3);
        Assert.Equal(l_fPitch, Surface(ESurface.RoofRight).Polygon.ComputeLocalHeight(), 3);
        Assert.Equal((int)(20f / Building.WallPanelWidth), Surface(ESurface.Right).Panels.PanelCount);

        // L: a single pitch rising towards the right wall, on a length over 30 m.
        SizeCategory.Instance.SelectSizeCategory(ESizeCategory.L);
        World.Get<Slider>("LengthSliderBar").SliderValue = 1f;
        World.Run(0.1f);
        float l_fRise = Building.RoofSlopePercent * Building.Width;
        Assert.Equal(Building.Height, Surface(ESurface.Left).Polygon.ComputeLocalHeight(), 3);
        Assert.Equal(Building.Height + l_fRise, Surface(ESurface.Right).Polygon.ComputeLocalHeight(), 3);
        Assert.Equal(new Vector2(Building.Width, l_fRise).magnitude, Surface(ESurface.RoofLeft).Polygon.ComputeLocalHeight(), 3);
        Assert.Equal(0f, Surface(ESurface.RoofRight).Polygon.ComputeLocalWidth());
        Assert.Equal(Building.Length, Surface(ESurface.Right).Polygon.ComputeLocalWidth(), 3);

        // Side wall bays: the spacings laid end to end, the second and second-to-last braced, an arc
        // pillar at each bay but the first on the right wall, standing at the bay's start.
        var l_oBays = Surface(ESurface.Right).Bays.BayList;
        Assert.Equal(Building.SideWallBayCount, l_oBays.Count);
        Assert.Equal(Spacings, l_oBays.Select(b => b.bayLength));
        Assert.Equal(new[] { 1, l_oBays.Count - 2 }, l_oBays.Where(b => b.Braced).Select(b => b.BayIndex));
        Assert.All(l_oBays.Where(b => b.Braced), b => Assert.Equal(EBracedBayType.Cross, b.BracedBayType));
        Assert.Null(Pillar(l_oBays[0]));
        for (int i = 1; i < l_oBays.Count; i++)
            Assert.Equal(-Building.Length * 0.5f + Spacings.Take(i).Sum(), Pillar(l_oBays[i]).transform.position.z, 3);
        Assert.All(Surface(ESurface.Left).Bays.BayList, b => Assert.Null(Pillar(b)));
        // End wall bays: the first and last braced towards their ends.
        var l_oFront = Surface(ESurface.Front).Bays.BayList;
        Assert.Equal(Building.GetEndWallBaySpacings(ESurface.Front), l_oFront.Select(b => b.bayLength));
        Assert.Equal(EBracedBayType.Left, l_oFront[0].BracedBayType);
        Assert.Equal(EBracedBayType.Right, l_oFront.Last().BracedBayType);
        Assert.Equal((int)(Building.Length / Building.RoofPanelWidth), Surface(ESurface.RoofLeft).Panels.PanelCount);

        // A side wall of a single bay braces that bay.
        Building.shapeAndDimensions.sideWallBaysParameters.sideWallBayCount = 1;
        Spacings.Clear();
        Spacings.Add(Building.Length);
        Assert.DoesNotContain("Exception", World.Log(() => World.Run(0.1f)));
        Assert.True(Surface(ESurface.Right).Bays.BayList.Single().Braced);

        // A second building wakes and is destroyed; the first stays the instance.
        BuildingShapeAndDimensions l_rBuilding = Building;
        BuildingShapeAndDimensions l_rDuplicate = new GameObject("Duplicate").AddComponent<BuildingShapeAndDimensions>();
        Assert.Same(l_rBuilding, Building);
        World.Run(0.1f);
        Assert.True(l_rDuplicate == null);
        Assert.Same(l_rBuilding, Building);
    }

    [Fact]
    public void ArcPillarMovesItsCornerGroupsToTheFrameCorners()
    {
        Dimensions(ESizeCategory.L, 30f);
        World.Get<Slider>("HeightSliderBar").SliderValue = 0.5f;
        World.Run(0.1f);
        var l_rPillar = Pillar(Surface(ESurface.Right).Bays.BayList[1]);
        Vector3[] l_f3Vertices = l_rPillar.GetComponent<MeshFilter>().sharedMesh.vertices;

        // Outer corners at the walls' feet and tops; inner corners a column width inside, each
        // moving with its outer corner.
        float x = Building.Width * 0.5f, l = Building.Height, r = Building.RightHeight, c = Parameters_Columns.Instance.columnWidth;
        Assert.True(r > l);
        var l_f3Expected = new[] { new Vector3(-x, 0, 0), new Vector3(-x, l, 0), new Vector3(x, r, 0), new Vector3(x, 0, 0),
            new Vector3(-x + c, 0, 0), new Vector3(-x + c, l - c, 0), new Vector3(x - c, r - c, 0), new Vector3(x - c, 0, 0) };
        for (int i = 0; i < l_f3Expected.Length; i++)
            Assert.True((l_f3Expected[i] - l_f3Vertices[i]).magnitude < 0.001f, i + ": expected " + l_f3Expected[i] + ", got " + l_f3Vertices[i]);
    }

    [Fact]
    public void BaysModeFreezesTheDimensionControlsAndKeepsTheBaysWithinTheRules()
    {
        Dimensions(ESizeCategory.S, 24f);
        var l_rModeManager = World.Get<ModeManager>();
        l_rModeManager.StartBaysEdition();
        Assert.Equal(EMode.Bays, l_rModeManager.Mode);
        Assert.False(World.Get<gkButton>("HeightButtonUp").enabled);
        Assert.False(World.Get<gkButton>("ParapetButtonOn").enabled);
        World.Get<Slider>("LengthSliderBar").SliderValue = 0f;
        World.Run(0.1f);
        Assert.Equal(24f, Building.Length, 3);

        int l_iCount = Building.SideWallBayCount;
        Building.SideWallBayCount = 99;
        World.Run(0.1f);
        Assert.True(Building.SideWallBayCount > l_iCount);
        Assert.Equal(Building.SideWallBayCount, Surface(ESurface.Right).Bays.BayList.Count);
        AssertSpacingsWithinRules();

        // The end wall spacing choices, stretched to the width.
        int l_iLast = BaySpacing.GetEndWallBaySpacingsCount() - 1;
        Building.SetEndWallBaySpacingIndex(ESurface.Front, 99);
        World.Run(0.1f);
        Assert.Equal(l_iLast, Building.GetEndWallBaySpacingIndex(ESurface.Front));
        var l_oPattern = BaySpacing.GetEndWallBaySpacingsList()[l_iLast].baySpacingPattern;
        var l_oFront = Surface(ESurface.Front).Bays.BayList;
        Assert.Equal(l_oPattern.Count, l_oFront.Count);
        Assert.Equal(Building.Width, l_oFront.Sum(b => b.bayLength), 3);
        Assert.Equal(0, Building.GetEndWallBaySpacingIndex(ESurface.Back));

        l_rModeManager.QuitBaysEdition();
        Assert.Equal(EMode.Dimensions, l_rModeManager.Mode);
        Assert.True(World.Get<gkButton>("HeightButtonUp").enabled);
        World.Get<Slider>("LengthSliderBar").SliderValue = 0f;
        World.Run(0.1f);
        Assert.Equal(SizeCategory.Instance.SelectedSizeCategoryParameters.lengthMin, Building.Length);
    }

    [Fact]
    public void BayCountIsClampedToTheCountsTheSpacingLimitsAllow()
    {
        // S, 21.3 m: end bays 3.2 and 3.1, 15 m of inner bays of 3 to 6 m: 5 to 7 bays.
        Dimensions(ESizeCategory.S, 21.3f);
        World.Get<ModeManager>().StartBaysEdition();
        AssertSpacings(3.2f, 5f, 5f, 5f, 3.1f);
        Building.SideWallBayCount = 1;
        Assert.Equal(5, Building.SideWallBayCount);
        // The inner length is cut on a 10 cm grid; what is left goes a step each to the outer inner
        // bays first.
        Building.SideWallBayCount = 6;
        AssertSpacings(3.2f, 3.8f, 3.7f, 3.7f, 3.8f, 3.1f);

        // S, 10.7 m: end bays of 5.4 and 5.3 m and no inner length but float noise: 2 bays only.
        Dimensions(ESizeCategory.S, 10.7f);
        World.Get<ModeManager>().StartBaysEdition();
        Building.SideWallBayCount = 3;
        World.Run(0.1f);
        Assert.Equal(2, Building.SideWallBayCount);
        AssertSpacingsWithinRules();
        Assert.Equal(10.7f, Building.Length, 3);
    }

    [Fact]
    public void ANewLengthStartsTheBaysAtTheDefaultSpacingAndSplitsTheRestBetweenTheEndBays()
    {
        Dimensions(ESizeCategory.S, 16f);
        AssertSpacings(3f, 5f, 5f, 3f);
        World.Get<Slider>("LengthSliderBar").SliderValue = 0.3f / 14f;
        World.Run(0.1f);
        // 10.3 m: the odd 10 cm goes to the first bay.
        AssertSpacings(5.2f, 5.1f);
        AssertSpacingsWithinRules();
    }

    [Fact]
    public void EditedSpacingsSetTheLengthAndACategoryKeepsOnlyTheSpacingsItAllows()
    {
        Dimensions(ESizeCategory.S, 20f);
        World.Get<ModeManager>().StartBaysEdition();
        Building.SetSideWallBaySpacing(1, 5.5f);
        World.Run(0.1f);
        Assert.Equal(20.5f, Building.Length, 3);
        Assert.Equal("20.50 m", World.Get<TextMesh>("LengthArrowValue").text);
        World.Get<ModeManager>().QuitBaysEdition();

        // M allows these spacings: they stay; XL's inner bays are 6 m at least: they are redone.
        SizeCategory.Instance.SelectSizeCategory(ESizeCategory.M);
        World.Run(0.1f);
        AssertSpacings(5f, 5.5f, 5f, 5f);
        SizeCategory.Instance.SelectSizeCategory(ESizeCategory.XL);
        World.Run(0.1f);
        AssertSpacingsWithinRules();
    }

    [Fact]
    public void EndWallSpacingChoiceIsClampedToTheCategoryAndStretchedToTheWidth()
    {
        Dimensions(ESizeCategory.XXL, 30f);
        Building.SetEndWallBaySpacingIndex(ESurface.Front, -1);
        Assert.Equal(0, Building.GetEndWallBaySpacingIndex(ESurface.Front));
        Building.SetEndWallBaySpacingIndex(ESurface.Back, 2);
        World.Get<Slider>("WidthSliderBar").SliderValue = 0.5f;
        World.Run(0.1f);
        var l_oPattern = BaySpacing.GetEndWallBaySpacingsList()[2].baySpacingPattern;
        float l_fScale = Building.Width / l_oPattern.Sum();
        Assert.Equal(l_oPattern.Select(s => s * l_fScale), Surface(ESurface.Back).Bays.BayList.Select(b => b.bayLength), new FloatComparer());

        // S offers fewer choices: the stored choice reads as S's last.
        SizeCategory.Instance.SelectSizeCategory(ESizeCategory.S);
        World.Run(0.1f);
        Assert.Equal(BaySpacing.GetEndWallBaySpacingsCount() - 1, Building.GetEndWallBaySpacingIndex(ESurface.Back));
        Assert.Equal(Building.Width, Surface(ESurface.Back).Bays.BayList.Sum(b => b.bayLength), 3);
    }

    class FloatComparer : IEqualityComparer<float>
    {
        public bool Equals(float a, float b) { return Mathf.Abs(a - b) < 0.001f; }
        public int GetHashCode(float a) { return 0; }
    }
}
