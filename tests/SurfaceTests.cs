/*
 * Checks surface edition in the configurator. It covers entering and leaving surface mode on a
 * wall, the panel with its accessory icon groups and bay labels, drawing of wall frames, colour
 * slots and renderers that follow them, how colour indices wrap and are clamped, how accessories
 * are kept on a wall and removed below Configuration, and the limits of accessory dimensions.
 * Accessories are built on bare GameObjects by NewAccessory and then handed to a surface, which
 * adjusts their position. Shown looks only at active objects, so a closed panel yields no groups
 * or labels.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Surface mode, surface colours, the accessory panel and accessories, and the accessory
/// parameters (door handles, window rows).</summary>
public class SurfaceTests
{
    /// <summary>
    /// The position is the requested centre before the surface adds the accessory; AddAccessory
    /// then moves it inside the wall when it lies outside.
    /// </summary>
    static Accessory NewAccessory(float a_fWidth, float a_fHeight, float a_fX, float a_fY)
    {
        Accessory l_oAccessory = new GameObject("Accessory").AddComponent<Accessory>();
        l_oAccessory.size.Width = a_fWidth;
        l_oAccessory.size.Height = a_fHeight;
        l_oAccessory.transform.localPosition = new Vector3(a_fX, a_fY, 0f);
        return l_oAccessory;
    }

    /// <summary>
    /// Uses activeInHierarchy, so components under an inactive parent such as the closed panel are
    /// not counted.
    /// </summary>
    static List<T> Shown<T>() where T : Component => Player.AllGameObjects.Where(g => g.activeInHierarchy)
        .Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();

    [Fact]
    public void SurfaceModeOpensThePanelWithTheSurfaceIconsAndDrawsItsFramesUntilQuit()
    {
        World.Configurator(EModeCategory.Configuration);
        ModeManager l_rModes = ModeManager.Instance;
        BuildingSurface l_rFront = World.Get<BuildingSurface>("BuildingSurface_Front");
        GameObject l_rPanel = World.Find("SurfacePanel");
        GameObject l_rQuit = World.Find("QuitSurfaceEditionButton");
        Assert.False(l_rPanel.activeSelf);
        Assert.False(l_rQuit.activeSelf);

        // Surface edition starts here because the configurator is in orbital mode in the
        // Configuration category; it sets the edited surface and shows the panel and the quit
        // button.
        l_rModes.StartSurfaceEdition(l_rFront);
        Assert.Equal(EMode.Surface, l_rModes.Mode);
        Assert.Same(l_rFront, l_rModes.EditedSurface);
        Assert.True(l_rPanel.activeSelf);
        Assert.True(l_rQuit.activeSelf);
        AnimationState l_rOpening = l_rPanel.GetComponent<Animation>()["SurfacePanelOpening"];
        // The opening animation is about halfway at 0.25 s and complete by 0.75 s.
        World.Run(0.25f);
        Assert.InRange(l_rOpening.normalizedTime, 0.3f, 0.7f);
        World.Run(0.5f);
        Assert.Equal(1f, l_rOpening.normalizedTime, 3);

        // A group for each accessory group with icons the end wall allows, one after the other: no Skylight.
        List<AccessoryIconsGroup> l_oGroups = Shown<AccessoryIconsGroup>();
        Assert.Equal(new[] { "Doors", "Windows" }, l_oGroups.Select(g => g.groupNameTextMesh.TextMesh.text));
        // The groups are laid out left to right: the second starts beyond the first group's x plus
        // its size, so they do not overlap.
        Assert.True(l_oGroups[1].transform.localPosition.x > l_oGroups[0].transform.localPosition.x + l_oGroups[0].GroupSize);
        AccessoryIcon l_rIcon = l_oGroups[0].transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
            .Select(t => t.GetComponent<AccessoryIcon>()).First(i => i != null);
        Assert.Equal("SingleDoor", l_rIcon.draggableObjectIcon.accessoryDefinition.AccessoryName);
        Assert.Equal("Single door", l_rIcon.accessoryNameTextMesh.GetComponent<TextMesh>().text);
        // A label at the bottom of the wall on each bay boundary, with its distance from the first edge.
        List<BayCoordinatesLabel> l_oLabels = Shown<BayCoordinatesLabel>();
        // Running sum of bay lengths: for example, bays of 5 and 5 give labels at 0, 5 and 10. The
        // last boundary must equal the wall's local width.
        float l_fBoundary = 0f;
        var l_oBoundaries = new List<float> { 0f };
        foreach (BuildingSurfaceBay l_rBay in l_rFront.Bays.BayList)
            l_oBoundaries.Add(l_fBoundary += l_rBay.bayLength);
        Assert.Equal(l_rFront.Polygon.ComputeLocalWidth(), l_fBoundary, 3);
        Assert.Equal(l_oBoundaries.Select(DimensionUtility.MetersToString_CentimetersPrecison), l_oLabels.Select(l => l.valueLabelTextMesh.TextMesh.text));
        // Each label sits at height 0 in the surface origin's frame, which is the bottom of the
        // wall.
        Assert.All(l_oLabels, l => Assert.Equal(0f, l_rFront.Origin.InverseTransformPoint(l.transform.position).y, 3));

        // The front's wall frames are drawn on its plane, and only in surface mode.
        List<Vector3> l_oSegments = WallFramesRenderer.Instance.DrawnSegments;
        Assert.NotEmpty(l_oSegments);
        // Every drawn point has z 0 in the front's frame. At least one lies at the first standard
        // girt height for end walls, measured from the origin.
        Assert.All(l_oSegments, p => Assert.Equal(0f, l_rFront.transform.InverseTransformPoint(p).z, 3));
        Assert.Contains(l_oSegments, p => System.Math.Abs(l_rFront.Origin.InverseTransformPoint(p).y - StandardGirtsHeights.Instance.GetStandardGirtsHeights(ESurfaceType.EndWall)[0]) < 1e-3);

        // Quitting returns to orbital mode and clears the frames at once. The panel stays active
        // for its closing animation and is hidden after 1 s.
        World.Click("QuitSurfaceEditionButton");
        Assert.Equal(EMode.Orbital, l_rModes.Mode);
        Assert.Null(l_rModes.EditedSurface);
        Assert.False(l_rQuit.activeSelf);
        Assert.Empty(WallFramesRenderer.Instance.DrawnSegments);
        Assert.True(l_rPanel.activeSelf);
        World.Run(1f);
        Assert.False(l_rPanel.activeSelf);
        Assert.Empty(Shown<AccessoryIconsGroup>());
        Assert.Empty(Shown<BayCoordinatesLabel>());
    }

    [Fact]
    public void SurfaceColoursComeFromThePalettesAndARendererFollowsItsSlot()
    {
        World.Configurator(EModeCategory.Configuration);
        BuildingSurfaceColors l_rColors = BuildingSurfaceColors.Instance;
        // Slots, set up when the scene starts: roof, gutter, wall, each on its palette's first colour.
        List<ColorsParameters> l_oSlots = Parameters_BuildingSurfaces.Instance.GetColorParametersList();
        // The slots are read by index: 0 roof, 1 gutter, 2 wall. GetColor(i) starts on the first
        // colour of slot i's palette.
        Assert.EndsWith("_Roof", l_oSlots[0].colorPaletteName);
        Assert.Equal("Gutter", l_oSlots[1].colorPaletteName);
        Assert.EndsWith("_Wall", l_oSlots[2].colorPaletteName);
        List<ColorItem> l_oWall = Parameters_ColorPalettes.Instance.GetColorPalette(l_oSlots[2].colorPaletteName).ColorItemList;
        for (int i = 0; i < 3; i++)
            Assert.Equal(Parameters_ColorPalettes.Instance.GetColorPalette(l_oSlots[i].colorPaletteName).ColorItemList[0].color, l_rColors.GetColor(i));

        // A renderer of an accessory painted with the surface colours, following the wall slot.
        Accessory l_rAccessory = NewAccessory(1f, 1f, 0f, 0f);
        l_rAccessory.colors = l_rColors;
        AccessoryRenderer l_rAccessoryRenderer = l_rAccessory.gameObject.AddComponent<AccessoryRenderer>();
        l_rAccessoryRenderer.accessory = l_rAccessory;
        gkVertexColor l_rVertexColor = l_rAccessory.gameObject.AddComponent<gkVertexColor>();
        SelectableColorRenderer l_rRenderer = l_rAccessory.gameObject.AddComponent<SelectableColorRenderer>();
        l_rRenderer.accessoryRenderer = l_rAccessoryRenderer;
        l_rRenderer.vertexColors = new[] { l_rVertexColor };
        l_rRenderer.colorIndex = 2;
        // One fixed step lets the new renderer pick up the colour of slot 2. After that, it
        // follows changes to slot 2 immediately and ignores changes to other slots.
        World.Run(Player.FixedStep);
        Assert.Equal(l_oWall[0].color, l_rVertexColor.VertexColor);

        l_rColors.SetColor(2, 3);
        Assert.Equal(l_oWall[3].color, l_rVertexColor.VertexColor);
        l_rColors.SetColor(0, 1);
        Assert.Equal(l_oWall[3].color, l_rVertexColor.VertexColor);
    }

    [Fact]
    public void ColourIndexWrapsRoundThePaletteAndIsClampedIntoItOnReinitialisation()
    {
        World.Configurator(EModeCategory.Configuration);
        BuildingSurfaceColors l_rColors = BuildingSurfaceColors.Instance;
        List<ColorItem> l_oWall = Parameters_ColorPalettes.Instance.GetColorPalette(Parameters_BuildingSurfaces.Instance.GetColorParametersList()[2].colorPaletteName).ColorItemList;
        int l_iCount = l_oWall.Count;
        int l_iChanges = 0;
        // Counts the change events raised by the colours object.
        l_rColors.onColorChange += (c, i) => l_iChanges++;

        l_rColors.SetColor(2, 1);
        // One past the end plus one is the same colour again: kept as chosen, and no change heard.
        l_rColors.SetColor(2, l_iCount + 1);
        Assert.Equal(1, l_iChanges);
        Assert.Equal(l_oWall[1].color, l_rColors.GetColor(2));
        Assert.Equal(l_iCount + 1, l_rColors.GetColorValueIndex(2));

        // Reinitialising clamps the stored index into the palette instead of wrapping it: with 8
        // colours, 9 becomes 7, the last colour.
        l_rColors.DoInitialize();
        Assert.Equal(l_iCount - 1, l_rColors.GetColorValueIndex(2));
        Assert.Equal(l_oWall[l_iCount - 1].color, l_rColors.GetColor(2));
    }

    [Fact]
    public void SurfaceEditionStartsOnlyFromOrbitalModeAndEndsWithItsCategory()
    {
        World.Configurator(EModeCategory.Dimensions);
        ModeManager l_rModes = ModeManager.Instance;
        BuildingSurface l_rFront = BuildingSurfaces.Instance.GetSurface(ESurface.Front);
        // In the Dimensions category the request is ignored: the mode stays Dimensions and no
        // surface is edited.
        l_rModes.StartSurfaceEdition(l_rFront);
        Assert.Equal(EMode.Dimensions, l_rModes.Mode);
        Assert.Null(l_rModes.EditedSurface);
        Assert.False(World.Find("QuitSurfaceEditionButton").activeInHierarchy);

        l_rModes.LaunchModeCategory(EModeCategory.Configuration);
        // Quitting without an edited surface still puts the mode in Orbital, which surface edition
        // needs to start.
        l_rModes.QuitSurfaceEdition();
        Assert.Equal(EMode.Orbital, l_rModes.Mode);
        l_rModes.StartSurfaceEdition(l_rFront);
        // A second start while the front is being edited is ignored, so the edited surface stays
        // the front.
        l_rModes.StartSurfaceEdition(BuildingSurfaces.Instance.GetSurface(ESurface.Back));
        Assert.Same(l_rFront, l_rModes.EditedSurface);

        // Leaving the category ends surface mode and hides its controls.
        l_rModes.LaunchModeCategory(EModeCategory.Structure);
        World.Run(1f);
        Assert.Equal(EMode.None, l_rModes.Mode);
        Assert.Null(l_rModes.EditedSurface);
        Assert.False(World.Find("QuitSurfaceEditionButton").activeSelf);
        Assert.False(World.Find("SurfacePanel").activeInHierarchy);
        l_rModes.LaunchModeCategory(EModeCategory.Configuration);
        World.Run(1f);
        Assert.False(World.Find("SurfacePanel").activeSelf);
    }

    [Fact]
    public void AccessoryPanelFollowsTheSelectionAndAccessoriesGoBelowConfiguration()
    {
        World.Configurator(EModeCategory.Configuration);
        ModeManager l_rModes = ModeManager.Instance;
        BuildingSurface l_rFront = BuildingSurfaces.Instance.GetSurface(ESurface.Front);
        AccessorySelection l_rSelection = AccessorySelectionManager.Instance.accessorySelection;
        GameObject l_rPanel = World.Find("AccessoryPositionAndSize");
        l_rModes.StartSurfaceEdition(l_rFront);
        Assert.False(l_rPanel.activeSelf);

        // Placed past the surface's corner, the accessory is kept inside it.
        Accessory l_rDoor = NewAccessory(1f, 2f, -3f, 100f);
        l_rFront.Accessories.AddAccessory(l_rDoor);
        Assert.Equal(l_rDoor, Assert.Single(l_rFront.Accessories.AccessoriesList));
        // The position is the accessory's centre, clamped inside the wall: a 1 by 2 door at x -3
        // ends at 0.5, half its width from the left edge, and at y 100 ends 1 below the top, half
        // its height.
        Assert.Equal(new Vector3(0.5f, l_rFront.Polygon.ComputeLocalHeight() - 1f, 0f), l_rDoor.transform.localPosition);

        l_rSelection.Select(l_rDoor);
        Assert.True(l_rPanel.activeSelf);
        // The position panel is shown only while an accessory is selected, and selecting null
        // hides it.
        l_rSelection.Select(null);
        Assert.False(l_rPanel.activeSelf);
        l_rSelection.Select(l_rDoor);

        // Up to Structure and back, the door stays; down to Dimensions, it goes with its selection.
        l_rModes.LaunchModeCategory(EModeCategory.Structure);
        l_rModes.LaunchModeCategory(EModeCategory.Configuration);
        // Unity's Destroy takes effect only after the frame, so one fixed step runs before
        // checking. The == null test uses Unity's check for destroyed objects.
        World.Run(Player.FixedStep);
        Assert.True(l_rDoor != null);
        Assert.Single(l_rFront.Accessories.AccessoriesList);
        l_rModes.LaunchModeCategory(EModeCategory.Dimensions);
        World.Run(Player.FixedStep);
        // Going down to Dimensions destroys the door, empties the wall's list and clears the
        // selection, which hides the panel.
        Assert.True(l_rDoor == null);
        Assert.Empty(l_rFront.Accessories.AccessoriesList);
        Assert.False(AccessorySelectionManager.Instance.IsThereAnAccessorySelected);
        Assert.False(l_rPanel.activeSelf);
    }

    [Fact]
    public void DoorHandleRadioNamesAndWindowRowRangesComeFromTheParameters()
    {
        World.Configurator();
        Parameters_DoorHandleTypes l_rHandles = Parameters_DoorHandleTypes.Instance;
        List<RadioButtonName> l_oSingle = l_rHandles.GetDoorHandleTypeRadioButtonNames(EDoorType.SingleDoor);
        // The radio names are localisation IDs, resolved through Localisation.GetString. A double
        // door offers no knob.
        Assert.All(l_oSingle, n => Assert.True(n.isLocalisationID));
        Assert.Equal(new[] { "Lever handle", "Knob", "Panic bar" }, l_oSingle.Select(n => Localisation.GetString(n.nameID)));
        Assert.Equal(new[] { "Lever handle", "Panic bar" },
            l_rHandles.GetDoorHandleTypeRadioButtonNames(EDoorType.DoubleDoor).Select(n => Localisation.GetString(n.nameID)));

        // A window count is whole and at least the minimum; the spacing any value from its minimum.
        Parameters_WindowRow l_rRow = Parameters_WindowRow.Instance;
        AccessoryDimension l_rCount = l_rRow.WindowCountDimension;
        Assert.True(l_rCount.ObeyConstraint(l_rRow.minimumWindowCount));
        Assert.True(l_rCount.ObeyConstraint(l_rRow.minimumWindowCount + 50));
        Assert.False(l_rCount.ObeyConstraint(l_rRow.minimumWindowCount - 1));
        // A count must be whole and at least the minimum: half a window above the minimum is
        // rejected.
        Assert.False(l_rCount.ObeyConstraint(l_rRow.minimumWindowCount + 0.5f));
        AccessoryDimension l_rSpacing = l_rRow.WindowRowSpacingDimension;
        Assert.True(l_rSpacing.ObeyConstraint(l_rRow.minimumWindowSpacing + 0.05f));
        // The spacing has a lower bound but accepts a large value such as 100.5.
        Assert.True(l_rSpacing.ObeyConstraint(100.5f));
        Assert.False(l_rSpacing.ObeyConstraint(l_rRow.minimumWindowSpacing - 0.05f));
    }

    [Fact]
    public void DimensionTakesItsBoundsWithATinyToleranceAndWholeValuesOnlyForIntRange()
    {
        AccessoryDimension l_oRange = new AccessoryDimension { rangeMin = 1f, RangeMax = 3f };
        AccessoryDimension l_oIntRange = new AccessoryDimension { dimensionType = EAccessoryDimensionType.IntRange, rangeMin = 1f, RangeMax = 3f };
        foreach ((float l_fValue, bool l_bRange, bool l_bIntRange) in new[] {
            (0.9995f, true, true), (2.5f, true, false), (2.0005f, true, true),
            (3.0005f, true, true), (3.01f, false, false), (0.99f, false, false) })
        {
            // Both bounds accept values a tiny amount past them, such as 0.9995 and 3.0005, and
            // reject 0.99 and 3.01, so the tolerance lies between 0.0005 and 0.01. IntRange also
            // rejects 2.5 but accepts 2.0005, applying the same tolerance to wholeness.
            Assert.Equal(l_bRange, l_oRange.ObeyConstraint(l_fValue));
            Assert.Equal(l_bIntRange, l_oIntRange.ObeyConstraint(l_fValue));
        }
    }
}
