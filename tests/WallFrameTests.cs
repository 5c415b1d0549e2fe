using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Girt heights, girts, inter-girt areas and studs per bay, attached accessories,
/// forbidden zones and their anchors, and the strip under the gutter.</summary>
public class WallFrameTests
{
    static Accessory NewAccessory(float a_fWidth, float a_fHeight, float a_fX = 0f, float a_fY = 0f)
    {
        Accessory l_oAccessory = new GameObject("Accessory").AddComponent<Accessory>();
        l_oAccessory.size.Width = a_fWidth;
        l_oAccessory.size.Height = a_fHeight;
        l_oAccessory.transform.localPosition = new Vector3(a_fX, a_fY, 0f);
        return l_oAccessory;
    }

    static void Near(IEnumerable<float> a_oExpected, IEnumerable<float> a_oActual)
    {
        Assert.Equal(a_oExpected.Select(v => System.Math.Round(v, 3)), a_oActual.Select(v => System.Math.Round(v, 3)));
    }

    [Fact]
    public void ReachingConfigurationFramesEachBayWithGirtsAreasAndStudsThatHoldAccessories()
    {
        World.Configurator(EModeCategory.Configuration);
        BuildingSurface l_rFront = BuildingSurfaces.Instance.GetSurface(ESurface.Front);
        List<float> l_oHeights = StandardGirtsHeights.Instance.GetStandardGirtsHeights(ESurfaceType.EndWall);
        float l_fTop = l_rFront.Polygon.ComputeLocalHeight();
        List<InterGirtsArea> l_oAreas = WallFrames.Instance.GetAllInterGirtsAreas(l_rFront);

        Assert.NotEmpty(l_oHeights);
        Assert.Equal(l_rFront.Bays.BayList.Count * (l_oHeights.Count + 1), l_oAreas.Count);
        foreach (IGrouping<BuildingSurfaceBay, InterGirtsArea> l_oBay in l_oAreas.GroupBy(a => a.Bay))
        {
            // Bottom to top: one area under each girt, one above the last, each girt shared by the
            // areas around it; each area starts with a column stud at both ends of its bay.
            Assert.Equal(new[] { 0f }.Concat(l_oHeights), l_oBay.Select(a => a.Bottom));
            Assert.Equal(l_oHeights.Concat(new[] { l_fTop }), l_oBay.Select(a => a.Top));
            Assert.Equal(l_oHeights, l_oBay.Take(l_oHeights.Count).Select(a => a.TopGirt.StandardGirtHeight));
            Assert.Equal(l_oBay.Take(l_oHeights.Count).Select(a => a.TopGirt), l_oBay.Skip(1).Select(a => a.BottomGirt));
            float l_fLength = l_oBay.Key.bayLength;
            Assert.All(l_oBay, a => Assert.Equal(new[] { 0f, 0.2f, l_fLength - 0.2f, l_fLength },
                a.Studs.Anchors.SelectMany(s => new[] { s.Min, s.Max })));
        }

        // A door hung under the first girt: the girt's anchor takes the girt thickness below it,
        // and the area gets an accessory stud around the door's centre.
        InterGirtsArea l_rArea = l_oAreas[0];
        Girt l_rGirt = l_rArea.TopGirt;
        float l_fThickness = Parameters_Girts.Instance.AttachedGirtThickness;
        Accessory l_rDoor = NewAccessory(1f, 2f);
        Assert.Same(l_rGirt, l_rGirt.Girts.AttachAccessoryToGirt(l_rDoor, 0, EGirtAttachment.Top));
        Assert.True(l_rGirt.HasAtLeastOneAccessoryAttached);
        Near(new[] { l_rGirt.StandardGirtHeight - l_fThickness, l_rGirt.StandardGirtHeight }, new[] { l_rGirt.Girts.Anchors[0].Min, l_rGirt.Girts.Anchors[0].Max });
        Assert.True(l_rArea.Attach(l_rDoor, 2f, 1.2f));
        Stud l_rStud = l_rArea.GetAccessoryStud(l_rDoor);
        Assert.Equal(EStudType.Accessory, l_rStud.StudType);
        Near(new[] { 1.4f, 2.6f }, new[] { l_rStud.Anchor.Min, l_rStud.Anchor.Max });
        Assert.Contains(l_rStud.Anchor, l_rArea.Studs.Anchors);

        l_rGirt.Detach(l_rDoor);
        l_rArea.Detach(l_rDoor);
        Assert.False(l_rGirt.HasAtLeastOneAccessoryAttached);
        Assert.Equal(l_rGirt.StandardGirtHeight, l_rGirt.Anchor.Min);
        Assert.Equal(l_rGirt.StandardGirtHeight, l_rGirt.Anchor.Max);
        Assert.Null(l_rArea.GetAccessoryStud(l_rDoor));
        Assert.Equal(2, l_rArea.Studs.StudsList.Count);
    }

    [Fact]
    public void GirtHeightsStopAtEachSurfaceTop()
    {
        // The lowest S building: the base girts would go on past the eave, the gable and roof ones
        // past the surface top.
        World.Configurator(EModeCategory.Dimensions);
        for (int i = 0; i < 5; i++)
            World.Click("HeightButtonDown");
        ModeManager.Instance.LaunchModeCategory(EModeCategory.Configuration);
        BuildingShapeAndDimensions l_rShape = BuildingShapeAndDimensions.Instance;
        StandardGirtsHeights l_rGirts = StandardGirtsHeights.Instance;
        Parameters_Girts l_rParameters = Parameters_Girts.Instance;
        Assert.True(l_rShape.Height < l_rParameters.startOffsetFromBaseBottom + l_rParameters.spaceBetweenGirtOnBase);

        Near(new[] { l_rParameters.startOffsetFromBaseBottom }, l_rGirts.GetStandardGirtsHeights(ESurfaceType.SideWall));
        // End walls go on over the base from the eave itself, up to the gable top.
        Near(new[] { l_rParameters.startOffsetFromBaseBottom, l_rShape.Height }, l_rGirts.GetStandardGirtsHeights(ESurfaceType.EndWall));
        Assert.True(l_rShape.Height + l_rParameters.spaceBetweenGirtOverTheBase > l_rShape.RoofHeightFromBuildingBottom);
        // The roof starts one spacing up its slope.
        float l_fRoofSpacing = l_rGirts.RoofSurfaceGirtSpacing;
        Near(new[] { l_fRoofSpacing, 2f * l_fRoofSpacing }, l_rGirts.GetStandardGirtsHeights(ESurfaceType.Roof));
        Assert.True(3f * l_fRoofSpacing > l_rShape.RoofSurfaceHeight);

        // The frames follow the new heights, and every surface's last area ends at its top.
        foreach (BuildingSurface l_rSurface in BuildingSurfaces.Instance.Surfaces)
        {
            List<InterGirtsArea> l_oAreas = WallFrames.Instance.GetAllInterGirtsAreas(l_rSurface);
            Assert.Equal(l_rGirts.GetStandardGirtsHeights(l_rSurface.surfaceType).Count + 1, l_oAreas.Count / l_rSurface.Bays.BayList.Count);
            Assert.Equal(l_rSurface.Polygon.ComputeLocalHeight(), l_oAreas.Last().Top);
        }
    }

    [Fact]
    public void GirtTakesAccessoriesFromOneSideOnlyAndForgetsDestroyedOnes()
    {
        World.Configurator(EModeCategory.Configuration);
        InterGirtsArea l_rArea = WallFrames.Instance.GetAllInterGirtsAreas(BuildingSurfaces.Instance.GetSurface(ESurface.Left))[0];
        Girt l_rGirt = l_rArea.TopGirt;
        float l_fHeight = l_rGirt.StandardGirtHeight;
        float l_fThickness = Parameters_Girts.Instance.AttachedGirtThickness;
        Accessory l_rWindow = NewAccessory(1f, 1f), l_rDoor = NewAccessory(1f, 2f);

        Assert.False(l_rGirt.Attach(null, EGirtAttachment.Bottom));
        Assert.True(l_rGirt.Attach(l_rWindow, EGirtAttachment.Bottom));
        Near(new[] { l_fHeight, l_fHeight + l_fThickness }, new[] { l_rGirt.Anchor.Min, l_rGirt.Anchor.Max });
        Assert.Null(l_rGirt.Girts.AttachAccessoryToGirt(l_rDoor, 0, EGirtAttachment.Top));
        Near(new[] { l_fHeight, l_fHeight + l_fThickness }, new[] { l_rGirt.Anchor.Min, l_rGirt.Anchor.Max });

        // Once the window is destroyed, its side no longer binds the girt.
        Object.DestroyImmediate(l_rWindow.gameObject);
        Assert.True(l_rGirt.Attach(l_rDoor, EGirtAttachment.Top));
        Near(new[] { l_fHeight - l_fThickness, l_fHeight }, new[] { l_rGirt.Anchor.Min, l_rGirt.Anchor.Max });

        // An area keeps an accessory's first stud when it is attached again.
        Assert.True(l_rArea.Attach(l_rDoor, 2f, 1f));
        Assert.True(l_rArea.Attach(l_rDoor, 3f, 2f));
        Assert.Equal(3, l_rArea.Studs.StudsList.Count);
        Near(new[] { 1.5f, 2.5f }, new[] { l_rArea.GetAccessoryStud(l_rDoor).Anchor.Min, l_rArea.GetAccessoryStud(l_rDoor).Anchor.Max });
    }

    [Fact]
    public void ForbiddenZonesGiveAnchorsAgainstOtherAccessoriesInTheirBand()
    {
        SurfaceForbiddenZones l_oZones = new SurfaceForbiddenZones();
        Accessory l_rDoor = NewAccessory(1f, 2f, 2f, 1f);
        Accessory l_rMoved = NewAccessory(1f, 1f, 3f, 1f);
        l_oZones.AddForbiddenZone(l_rDoor, new Vector2(2f, 1f), new Vector2(1f, 2f));
        l_oZones.AddForbiddenZone(l_rMoved, new Vector2(3f, 1f), new Vector2(1f, 1f));

        // Beside the door (edges touching count): the door's bottom and top, never its own zone.
        SnapAnchor l_rVertical = Assert.Single(l_oZones.GetVerticalAnchors(l_rMoved));
        Assert.Equal((0f, 2f), (l_rVertical.Min, l_rVertical.Max));
        Assert.Equal(new[] { 2f }, l_oZones.GetVerticalValues(l_rMoved, 1.5f, 5f));
        SnapAnchor l_rHorizontal = Assert.Single(l_oZones.GetHorizontalAnchors(l_rMoved));
        Assert.Equal((1.5f, 2.5f), (l_rHorizontal.Min, l_rHorizontal.Max));
        // Offset into a bay's frame then reduced on each side; too narrow collapses to the centre.
        l_rHorizontal = l_oZones.GetHorizontalAnchors(l_rMoved, -1f, 0.2f)[0];
        Near(new[] { 0.7f, 1.3f }, new[] { l_rHorizontal.Min, l_rHorizontal.Max });
        l_rHorizontal = l_oZones.GetHorizontalAnchors(l_rMoved, 0f, 1f)[0];
        Assert.Equal((2f, 2f), (l_rHorizontal.Min, l_rHorizontal.Max));

        // Clear of the door's column or band: nothing to snap against.
        l_rMoved.transform.localPosition = new Vector3(3.6f, 3.5f, 0f);
        Assert.Empty(l_oZones.GetVerticalAnchors(l_rMoved));
        Assert.Empty(l_oZones.GetHorizontalAnchors(l_rMoved));

        l_oZones.RemoveForbiddenZone(l_rDoor);
        l_oZones.RemoveForbiddenZone(l_rDoor);
        Assert.Equal(l_rMoved, Assert.Single(l_oZones.ForbiddenZonesList).Accessory);
    }

    [Fact]
    public void StripUnderTheGutterLowersTheWallTopsUntilTheDragEnds()
    {
        World.Configurator(EModeCategory.Configuration);
        SurfaceDraggingInfos l_oForbid = new SurfaceDraggingInfos { forbidSpaceUnderGutter = true };
        float l_fDrop = -ForbiddenSpaceUnderGutter.ForbiddenHeightUnderGutter;

        // Side walls lower their two eave corners, end walls their eave corners and gable top,
        // roofs nothing; without drag infos nothing moves.
        foreach ((ESurface l_eSurface, SurfaceDraggingInfos l_rInfos, float[] l_afDrops) in new[] {
            (ESurface.Left, l_oForbid, new[] { 0f, l_fDrop, l_fDrop, 0f }),
            (ESurface.Front, l_oForbid, new[] { 0f, l_fDrop, l_fDrop, l_fDrop, 0f }),
            (ESurface.RoofLeft, l_oForbid, new[] { 0f, 0f, 0f, 0f }),
            (ESurface.Left, null, new[] { 0f, 0f, 0f, 0f }) })
        {
            BuildingSurface l_rSurface = BuildingSurfaces.Instance.GetSurface(l_eSurface);
            List<Vector2> l_oVertices = l_rSurface.Polygon.polygon2D.Vertices;
            Vector2[] l_oBefore = l_oVertices.ToArray();
            SurfaceMinusForbiddenUnderGutterSpace l_oStrip = ForbiddenSpaceUnderGutter.BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(l_rSurface, l_rInfos);
            Near(l_afDrops, l_oVertices.Select((v, i) => v.y - l_oBefore[i].y));
            Assert.Equal(l_oBefore.Select(v => v.x), l_oVertices.Select(v => v.x));
            ForbiddenSpaceUnderGutter.EndConstraintOnSurfaceMinusForbiddenUnderGutterSpace(l_oStrip);
            Assert.Equal(l_oBefore, l_oVertices);
        }
    }
}
