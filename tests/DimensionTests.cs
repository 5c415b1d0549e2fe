/*
 * Drives the Dimensions screen through the World harness as a user would: it picks size
 * categories, moves sliders and clicks buttons, then reads back the BuildingShapeAndDimensions
 * singleton, which controls are shown or locked, and where the camera, tabs and light end up.
 * Select and Slide advance simulated time after each change, so frame-driven updates have settled
 * before anything is read. Category always returns the currently selected category's parameters.
 * Values read after a Select therefore belong to the new category, which the clamping assertions
 * rely on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Dimensions screen: size categories, dimension controls, slope and parapet, and the
/// orbital view that follows the building.</summary>
public class DimensionTests
{
    /// <summary>
    /// Both properties are looked up again on every access, so nothing cached from an earlier
    /// category leaks into a later assertion.
    /// </summary>
    static BuildingShapeAndDimensions Building { get { return BuildingShapeAndDimensions.Instance; } }
    static SizeCategoryParameters Category { get { return SizeCategory.Instance.SelectedSizeCategoryParameters; } }

    static void Select(ESizeCategory a_eCategory)
    {
        SizeCategory.Instance.SelectSizeCategory(a_eCategory);
        // One second of simulated time lets the category change reach the building, the controls
        // and the view point before anything is asserted.
        World.Run(1f);
    }

    static bool Shown(string a_oName)
    {
        // activeInHierarchy is also false when a parent is inactive, so hiding a whole control
        // group counts as hiding each control in it.
        return World.Find(a_oName).activeInHierarchy;
    }

    /// <summary>The button shows its lock colour: its normal colour renderer is off.</summary>
    static bool Locked(string a_oButton)
    {
        // Both conditions must hold: the normal colour renderer is disabled, and the vertex colour
        // equals the lock renderer's lockColor.
        return !World.Get<gkButtonRenderer_VertexColor>(a_oButton).enabled
            && World.Get<gkVertexColor>(a_oButton).VertexColor == World.Get<ButtonLockRenderer>(a_oButton).lockColor;
    }

    static void Slide(string a_oSlider, float a_fValue)
    {
        // The slider component sits on an object named after the slider plus "Bar", e.g.
        // "LengthSlider" becomes "LengthSliderBar". The tests use 0 as the low end of the range
        // and 1 as the high end.
        World.Get<Slider>(a_oSlider + "Bar").SliderValue = a_fValue;
        World.Run(0.1f);
    }

    static string Label(string a_oArrow)
    {
        // Arrow labels are text meshes named after the arrow plus "Value". The tests expect them
        // in the form "0.00 m".
        return World.Get<TextMesh>(a_oArrow + "Value").text;
    }

    static void AssertNear(Vector3 a_f3Expected, Vector3 a_f3Actual)
    {
        // Vectors match when the distance between them is under 1 cm, so small floating-point
        // drift from interpolation is tolerated.
        Assert.True((a_f3Expected - a_f3Actual).magnitude < 0.01f, "expected " + a_f3Expected + ", got " + a_f3Actual);
    }

    [Fact]
    public void SelectingASizeCategorySetsTheBuildingShowsItsControlsAndMovesTheView()
    {
        World.Configurator(EModeCategory.Dimensions);
        Transform l_rCamera = World.Find("Camera").transform;
        // Vector3 is a struct, so each tuple added to the list holds a snapshot of the positions
        // at that moment. The mismatches are then reported together at the end, so one bad view
        // does not hide the others.
        var l_rView = World.Get<DimensionViewPoint_AdaptViewToDimension>("DimensionViewPoint");
        // Where the camera should be and where it is, checked at the end.
        var l_oViews = new List<(string, Vector3, Vector3)> {
            ("first view point", Vector3.Lerp(l_rView.viewPointBegin.localPosition, l_rView.viewPointEnd.localPosition, l_rView.InterpolationPercent), l_rView.transform.localPosition),
            ("camera at S", l_rView.transform.position, l_rCamera.position) };

        // M fixes the roof type and the width from the category and offers the parapet toggle,
        // while the width and height controls stay hidden.
        Select(ESizeCategory.M);
        Assert.Equal(Category.roofType, Building.RoofType);
        Assert.Equal(Category.width, Building.Width);
        Assert.True(Shown("ParapetButtonOn") && Shown("ParapetButtonOff"));
        Assert.False(Shown("WidthButtons") || Shown("WidthSliderBar") || Shown("HeightSliderBar"));
        l_oViews.Add(("camera at M", l_rView.transform.position, l_rCamera.position));

        // L has a single-pitch roof and shows the width buttons and both sliders; the parapet
        // toggle is hidden.
        Select(ESizeCategory.L);
        Assert.Equal(ERoofType.SinglePitch, Building.RoofType);
        Assert.True(Shown("WidthButtons") && Shown("WidthSliderBar") && Shown("HeightSliderBar"));
        Assert.False(Shown("ParapetButtonOn"));
        // Pushing the length to its maximum moves the view point, and the camera must follow it.
        Slide("LengthSlider", 1f);
        l_oViews.Add(("camera following the view point as L grows", l_rView.transform.position, l_rCamera.position));

        Select(ESizeCategory.XXXL);
        Assert.Equal(Category.width, Building.Width);
        Assert.True(Building.Parapet);
        float l_fPercent = l_rView.InterpolationPercent;
        Assert.True(l_fPercent > 0f);
        // The tabs shift along x by offsetWhenXXXL scaled by the interpolation percent. The slope
        // button's scale is lerped from 1 towards scaleWhenXXXL, so with a percent of 0.5 and a
        // scaleWhenXXXL of 0.8 the expected scale is 0.9.
        AssertNear(World.Get<AdaptOffsetForXXXL>("DimensionTabs").offsetWhenXXXL * l_fPercent * Vector3.right, World.Find("DimensionTabs").transform.localPosition);
        AssertNear(Vector3.Lerp(Vector3.one, World.Get<AdaptScaleForXXXL>("SelectSlopeButton").scaleWhenXXXL * Vector3.one, l_fPercent),
            World.Find("SelectSlopeButton").transform.localScale);
        // At XXXL the camera follows a separate view point, DimensionViewPointXXXL, instead of the
        // interpolated one.
        l_oViews.Add(("camera at XXXL", World.Find("DimensionViewPointXXXL").transform.position, l_rCamera.position));

        Select(ESizeCategory.S);
        Assert.False(Building.Parapet);
        AssertNear(Vector3.zero, World.Find("DimensionTabs").transform.localPosition);
        // Back at S the scale must be exactly one, so Equal is used here rather than AssertNear.
        Assert.Equal(Vector3.one, World.Find("SelectSlopeButton").transform.localScale);
        l_oViews.Add(("camera back at S", l_rView.transform.position, l_rCamera.position));

        // The string stays empty when every view is within 1 cm; otherwise it lists each mismatch
        // with its expected and actual position.
        string l_oWrong = string.Join("; ", l_oViews.Where(v => (v.Item2 - v.Item3).magnitude >= 0.01f)
            .Select(v => v.Item1 + ": expected " + v.Item2 + ", got " + v.Item3));
        Assert.True(l_oWrong == "", l_oWrong);
    }

    [Fact]
    public void SlidersAndButtonsChangeTheDimensionsWithinTheCategoryAndLockAtTheLimits()
    {
        World.Configurator(EModeCategory.Dimensions);
        // S: heights from a list, through the buttons only.
        var l_oHeights = Category.heights;
        // Count clicks are enough from any starting index, but only if clicks past the top leave
        // the height at the last entry, which the next assertion requires.
        for (int i = 0; i < l_oHeights.Count; i++)
            World.Click("HeightButtonUp");
        Assert.Equal(l_oHeights.Last(), Building.Height);
        Assert.True(Locked("HeightButtonUp"));
        Assert.False(Locked("HeightButtonDown"));
        World.Click("HeightButtonDown");
        // One Down click from the top gives the second-to-last height and unlocks the Up button.
        Assert.Equal(l_oHeights[l_oHeights.Count - 2], Building.Height);
        Assert.False(Locked("HeightButtonUp"));

        // Length: the slider spans the category's range, rounded to 10 cm; the buttons step by 1 m.
        float l_fMin = Category.lengthMin, l_fMax = Category.lengthMax;
        Slide("LengthSlider", 0.25f);
        // With a range of 10 to 30 m, a slider value of 0.25 gives 15 m. The result is rounded to
        // 0.1 m by multiplying by 10, rounding, and dividing again.
        Assert.Equal(Mathf.Round((l_fMin + (l_fMax - l_fMin) * 0.25f) * 10f) / 10f, Building.Length, 3);
        World.Click("LengthButtonDown");
        // The Down button subtracts exactly 1 m from the rounded slider value.
        Assert.Equal(Mathf.Round((l_fMin + (l_fMax - l_fMin) * 0.25f) * 10f) / 10f - 1f, Building.Length, 3);
        Slide("LengthSlider", 1f);
        // At the slider's maximum, Up cannot pass lengthMax: the length stays there and the button
        // locks.
        World.Click("LengthButtonUp");
        Assert.Equal(l_fMax, Building.Length);
        Assert.True(Locked("LengthButtonUp"));
        // The labels use two decimals in the current culture, plus " m".
        Assert.Equal(l_fMax.ToString("0.00") + " m", Label("LengthArrow"));
        Assert.Equal(Building.Height.ToString("0.00") + " m", Label("HeightArrow"));

        // L: width and height from ranges, through the sliders and the buttons.
        Select(ESizeCategory.L);
        // The slider at 0 already gives widthMin, so Down is held at the minimum and its button
        // locks.
        Slide("WidthSlider", 0f);
        World.Click("WidthButtonDown");
        // The width clicks are followed by a short run of simulated time before the values are
        // read.
        World.Run(0.1f);
        Assert.Equal(Category.widthMin, Building.Width);
        Assert.True(Locked("WidthButtonDown"));
        World.Click("WidthButtonUp");
        World.Run(0.1f);
        Assert.Equal(Category.widthMin + 1, Building.Width);
        Assert.False(Locked("WidthButtonDown"));
        Assert.Equal(Building.Width.ToString("0.00") + " m", Label("WidthArrow"));
        // Height works like width: the slider at 1 gives heightMax, Up is held there, and Down
        // then steps 1 m below it.
        Slide("HeightSlider", 1f);
        World.Click("HeightButtonUp");
        World.Click("HeightButtonDown");
        Assert.Equal(Category.heightMax - 1, Building.Height);
    }

    [Fact]
    public void SlopeButtonCyclesTheAllowedSlopesAndAParapetForcesRainWater()
    {
        World.Configurator(EModeCategory.Dimensions);
        var l_oSlopes = Category.RoofSlopes;
        // The list is rotated by one because each click moves to the next allowed slope and wraps
        // around at the end. For slopes 5, 10, 15 the expected values are 10, 15 and then 5 again,
        // assuming the building starts at the first slope.
        foreach (int l_iSlope in l_oSlopes.Skip(1).Concat(l_oSlopes.Take(1)))
        {
            World.Click("SelectSlopeButton");
            Assert.Equal(l_iSlope, Building.RoofSlope);
            // The slope text is the slope number followed by "%".
            Assert.Equal(l_iSlope + "%", World.Get<TextMesh>("SlopeText").text);
        }

        Select(ESizeCategory.M);
        // Rain water is switched off first, so that switching the parapet on must turn it back on.
        Building.RainWaterSystem = false;
        World.Click("ParapetButtonOn");
        Assert.True(Building.Parapet);
        Assert.True(Building.RainWaterSystem);
        // With the parapet on, the slope must come from the category's parapet slope list; with it
        // off, from the ordinary list. Turning the parapet off leaves rain water on.
        Assert.Contains((int)Building.RoofSlope, Category.parapetRoofSlopes);
        World.Click("ParapetButtonOff");
        Assert.False(Building.Parapet);
        Assert.True(Building.RainWaterSystem);
        Assert.Contains((int)Building.RoofSlope, Category.roofSlopes);

        // A single allowed slope: nothing to choose.
        Select(ESizeCategory.XXXL);
        // XXXL offers a single slope, so the building takes it and the slope button is hidden.
        Assert.Equal(Category.RoofSlopes[0], Building.RoofSlope);
        Assert.False(Shown("SelectSlopeButton"));
    }

    [Fact]
    public void SelectingACategoryClampsTheDimensionsToIt()
    {
        World.Configurator(EModeCategory.Dimensions);
        // One Up click moves S off its first height. The index is kept to check that XXXL keeps
        // the same position in its own height list.
        World.Click("HeightButtonUp");
        int l_iHeightIndex = Category.heights.IndexOf((int)Building.Height);

        // Lengths clamp to the range; a height list keeps the chosen position in the list.
        Select(ESizeCategory.XXXL);
        // The S length falls below XXXL's range and rises to its minimum. Going back, XXXL's
        // length exceeds S's range and drops to S's maximum.
        Assert.Equal(Category.lengthMin, Building.Length);
        Assert.Equal(Category.heights[l_iHeightIndex], Building.Height);
        Select(ESizeCategory.S);
        Assert.Equal(Category.lengthMax, Building.Length);
        Assert.Equal(Category.width, Building.Width);
        // Ranged width and height clamp to their ranges, or stay when inside.
        float l_fHeight = Building.Height;
        Select(ESizeCategory.L);
        Assert.Equal(Category.widthMin, Building.Width);
        // The height carried over from S lies inside L's range, so it is kept, while the width is
        // clamped to widthMin.
        Assert.Equal(l_fHeight, Building.Height);
        Select(ESizeCategory.XXL);
        Assert.Equal(Category.widthMin, Building.Width);
        Assert.Equal(Category.heightMin, Building.Height);
        Assert.Equal(Category.lengthMin, Building.Length);
        // The length label is refreshed along with the clamped value.
        Assert.Equal(Category.lengthMin.ToString("0.00") + " m", Label("LengthArrow"));
    }

    [Fact]
    public void OrbitalDistanceAndLightRangeFollowTheBuilding()
    {
        // The ratio of light range to the distance to the building is measured for the default
        // building, and must still hold after the building grows.
        World.Configurator();
        Light l_rLight = World.Get<Light>("Light");
        float l_fRatio = l_rLight.range / DistanceToBuilding(l_rLight.transform);

        World.Configurator(EModeCategory.Dimensions);
        l_rLight = World.Get<Light>("Light");
        Select(ESizeCategory.XXXL);
        Slide("LengthSlider", 1f);
        // Switching to Configuration starts the orbital view; half a second of simulated time lets
        // the camera and light settle.
        World.Get<ModeManager>().LaunchModeCategory(EModeCategory.Configuration);
        World.Run(0.5f);

        var l_rDistance = World.Get<AdaptOrbitalDistanceAccordinglyToBuildingLength>();
        var l_rOrbital = World.Get<ConstrainedOrbitalCamera>("Camera");
        // Half the footprint diagonal: width 20 and length 40 give sqrt(2000) ≈ 44.72, halved to
        // 22.36. The surface offsets are added to that for the distance limits.
        float l_fHalfDiagonal = new Vector2(Building.Width, Building.Length).magnitude * 0.5f;
        Assert.Equal(l_fHalfDiagonal + l_rDistance.minimumOffsetFromSurface, l_rOrbital.DistanceFromTargetMin, 3);
        Assert.Equal(l_fHalfDiagonal + l_rDistance.maximumOffsetFromSurface, l_rOrbital.DistanceFromTargetMax, 3);
        // The position's magnitude is the distance from the world origin. The camera must lie
        // within the orbital limits, with 1 cm of slack.
        float l_fCameraDistance = l_rOrbital.transform.position.magnitude;
        Assert.InRange(l_fCameraDistance, l_rOrbital.DistanceFromTargetMin - 0.01f, l_rOrbital.DistanceFromTargetMax + 0.01f);
        // The light's range scales with its distance to the building, compared to two decimals.
        Assert.Equal(l_fRatio * DistanceToBuilding(l_rLight.transform), l_rLight.range, 2);
    }

    /// <summary>Distance along the light's forward to the building's box, or to the world origin
    /// when it misses the building.</summary>
    static float DistanceToBuilding(Transform a_rLight)
    {
        float l_fDistance;
        // When the ray from the light along its forward direction hits the building's local
        // bounding box, IntersectRay gives the distance along that ray.
        if (Building.LocalBoundingBox.IntersectRay(new Ray(a_rLight.position, a_rLight.forward), out l_fDistance))
            return l_fDistance;
        return a_rLight.position.magnitude;
    }
}
