/*
 * Exercises ModeManager's category navigation and the project tabs: which tabs are unlocked, which
 * panels, titles, backgrounds and mock-up shots show for each category, and which mode each
 * category starts. Tests call PressStart, StartingEnd, Next/Previous and LaunchModeCategory
 * directly or click tabs, then read the manager's ModeCategory and Mode. Static ModeManager events
 * are subscribed inside try/finally so handlers are removed even when an assertion fails, keeping
 * other tests' counts clean. The event-order test checks that the old mode ends before the
 * category switches and the new mode begins afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Categories, their tabs and what shows per category; the modes' rules.</summary>
public class ModeTests
{
    /// <summary>
    /// A tab counts as unlocked when the gkButton on the object named "Tab_" plus the category name
    /// is enabled.
    /// </summary>
    static bool Unlocked(EModeCategory a_eCategory) => World.Get<gkButton>("Tab_" + a_eCategory).enabled;

    static float TabIntensity(EModeCategory a_eCategory) => World.Get<gkVertexColor>("Tab_" + a_eCategory).Intensity;

    [Fact]
    public void TabsUnlockAsCategoriesAreReachedAndTheScreenFollowsTheCategory()
    {
        World.Configurator();
        ModeManager l_rModeManager = World.Get<ModeManager>();
        Assert.True(Unlocked(EModeCategory.Splash));
        Assert.False(Unlocked(EModeCategory.Project));
        // A locked tab is drawn at the renderer's lockAlpha intensity; once unlocked it is drawn
        // at full intensity 1.
        Assert.Equal(World.Get<LaunchModeCategoryButtonRenderer>("Tab_Project").lockAlpha, TabIntensity(EModeCategory.Project));
        Assert.Equal("CategoryBackground_Splash", World.Get<MeshRenderer>("CategoryBackground").sharedMaterial.name);
        Assert.False(World.Find("ModeCategoryScreenMockUp").activeSelf);

        l_rModeManager.PressStart();
        // Three seconds of simulated time let the Starting sequence run through to the Project
        // category.
        World.Run(3f);
        Assert.Equal(EModeCategory.Project, l_rModeManager.ModeCategory);
        Assert.True(Unlocked(EModeCategory.Project));
        Assert.Equal(1f, TabIntensity(EModeCategory.Project));
        Assert.False(Unlocked(EModeCategory.Location));
        Assert.Equal("Project", World.Get<TextMesh>("ModeCategoryTitleText").text);
        Assert.True(World.Find("ProjectPanel").activeSelf);
        Assert.False(World.Find("LocationPanel").activeSelf);
        Assert.Equal(1f, World.Get<MeshRenderer>("TitleBar").material.color.a);
        Assert.Equal("CategoryBackground", World.Get<MeshRenderer>("CategoryBackground").sharedMaterial.name);
        Assert.True(World.Find("ModeCategoryScreenMockUp").activeSelf);
        Assert.Equal("MockshotsProject", World.Get<MeshRenderer>("ModeCategoryScreenMockUp").material.mainTexture.name);

        // Two Next calls go from Project to Location to Dimensions, unlocking both tabs on the
        // way.
        l_rModeManager.NextModeCategory();
        l_rModeManager.NextModeCategory();
        World.Run(1f);
        Assert.Equal(EModeCategory.Dimensions, l_rModeManager.ModeCategory);
        Assert.True(Unlocked(EModeCategory.Location) && Unlocked(EModeCategory.Dimensions));
        Assert.Equal("Dimensions", World.Get<TextMesh>("ModeCategoryTitleText").text);
        Assert.False(World.Find("ProjectPanel").activeSelf);
        // No mock-up shot for Dimensions: it fades out and hides.
        Assert.False(World.Find("ModeCategoryScreenMockUp").activeSelf);
        // The renderer is disabled as well as the object being inactive.
        Assert.False(World.Get<MeshRenderer>("ModeCategoryScreenMockUp").enabled);

        // Clicking an unlocked tab switches category at once, without advancing any frames.
        World.Click("Tab_Location");
        Assert.Equal(EModeCategory.Location, l_rModeManager.ModeCategory);
        Assert.True(World.Find("LocationPanel").activeSelf);
        l_rModeManager.PreviousModeCategory();
        Assert.Equal(EModeCategory.Project, l_rModeManager.ModeCategory);

        // Returning to Splash fades the title bar to alpha 0 and restores the splash background.
        l_rModeManager.LaunchModeCategory(EModeCategory.Splash);
        World.Run(1f);
        Assert.Equal(0f, World.Get<MeshRenderer>("TitleBar").material.color.a);
        Assert.Equal("CategoryBackground_Splash", World.Get<MeshRenderer>("CategoryBackground").sharedMaterial.name);
    }

    [Fact]
    public void LockedTabIgnoresClicksAndTabsNeverLockAgain()
    {
        World.Configurator();
        ModeManager l_rModeManager = World.Get<ModeManager>();
        // Dimensions has not been reached yet, so the click leaves the manager on Splash.
        World.Click("Tab_Dimensions");
        Assert.Equal(EModeCategory.Splash, l_rModeManager.ModeCategory);

        // Reaching a category unlocks every earlier tab too.
        l_rModeManager.LaunchModeCategory(EModeCategory.Configuration);
        Assert.True(Unlocked(EModeCategory.Project) && Unlocked(EModeCategory.SubSurface) && Unlocked(EModeCategory.Configuration));
        // Structure comes after Configuration and stays locked.
        Assert.False(Unlocked(EModeCategory.Structure));
        Assert.Equal(EModeCategory.Configuration, World.Get<ProjectCategoryTabs>().LastUnlockedModeCategory);

        // Going back to an earlier category does not lower LastUnlockedModeCategory or relock any
        // tab.
        World.Click("Tab_Project");
        World.Click("Tab_Dimensions");
        Assert.Equal(EModeCategory.Dimensions, l_rModeManager.ModeCategory);
        Assert.True(Unlocked(EModeCategory.Configuration));
        Assert.Equal(EModeCategory.Configuration, World.Get<ProjectCategoryTabs>().LastUnlockedModeCategory);
    }

    [Fact]
    public void PressStartAndStartingEndOnlyActFromTheirModes()
    {
        World.Configurator();
        ModeManager l_rModeManager = World.Get<ModeManager>();
        // StartingEnd outside the Starting mode does nothing.
        l_rModeManager.StartingEnd();
        Assert.Equal(EModeCategory.Splash, l_rModeManager.ModeCategory);
        Assert.Equal(EMode.PressStart, l_rModeManager.Mode);

        // One counter is shared by the begin and end events, so each value pins down how many
        // Starting transitions have happened.
        int l_iStartingEvents = 0;
        Action l_oCount = () => l_iStartingEvents++;
        ModeManager.onStartingModeBegin += l_oCount;
        ModeManager.onStartingModeEnd += l_oCount;
        try
        {
            l_rModeManager.PressStart();
            // The second PressStart is ignored because Starting has already begun, so only one
            // begin event is counted.
            l_rModeManager.PressStart();
            Assert.Equal(1, l_iStartingEvents);
            // Starting ends once on its way to Project.
            l_rModeManager.StartingEnd();
            Assert.Equal(2, l_iStartingEvents);
            Assert.Equal(EModeCategory.Project, l_rModeManager.ModeCategory);
        }
        finally { ModeManager.onStartingModeBegin -= l_oCount; ModeManager.onStartingModeEnd -= l_oCount; }

        // From Dimensions, neither PressStart nor StartingEnd changes the category or the mode.
        l_rModeManager.LaunchModeCategory(EModeCategory.Dimensions);
        l_rModeManager.PressStart();
        l_rModeManager.StartingEnd();
        Assert.Equal(EModeCategory.Dimensions, l_rModeManager.ModeCategory);
        Assert.Equal(EMode.Dimensions, l_rModeManager.Mode);
    }

    [Fact]
    public void PreviousAndNextStayWithinTheCategories()
    {
        World.Configurator();
        ModeManager l_rModeManager = World.Get<ModeManager>();
        // Previous at the first category leaves it on Splash in PressStart.
        l_rModeManager.PreviousModeCategory();
        Assert.Equal(EModeCategory.Splash, l_rModeManager.ModeCategory);
        Assert.Equal(EMode.PressStart, l_rModeManager.Mode);

        l_rModeManager.LaunchModeCategory(EModeCategory.Structure);
        // Next from Structure leaves the category unchanged, while Previous steps back to
        // Configuration.
        l_rModeManager.NextModeCategory();
        Assert.Equal(EModeCategory.Structure, l_rModeManager.ModeCategory);
        l_rModeManager.PreviousModeCategory();
        Assert.Equal(EModeCategory.Configuration, l_rModeManager.ModeCategory);
    }

    [Theory]
    [InlineData(EModeCategory.Dimensions, EMode.Dimensions)]
    [InlineData(EModeCategory.Configuration, EMode.Orbital)]
    [InlineData(EModeCategory.Splash, EMode.PressStart)]
    [InlineData(EModeCategory.Location, EMode.None)]
    public void EachCategoryStartsItsMode(EModeCategory a_eCategory, EMode a_eMode)
    {
        // Each case launches from Project. Location has no mode of its own, so its mode is None.
        World.Configurator(EModeCategory.Project);
        ModeManager l_rModeManager = World.Get<ModeManager>();
        l_rModeManager.LaunchModeCategory(a_eCategory);
        Assert.Equal(a_eMode, l_rModeManager.Mode);
    }

    [Fact]
    public void OldModeEndsBeforeTheCategoryChangesAndTheNewModeBegins()
    {
        World.Configurator(EModeCategory.Dimensions);
        ModeManager l_rModeManager = World.Get<ModeManager>();
        var l_oEvents = new List<string>();
        Action l_oDimensionsEnd = () => l_oEvents.Add("DimensionsEnd " + l_rModeManager.Mode);
        Action l_oOrbitalBegin = () => l_oEvents.Add("OrbitalBegin");
        Action l_oOrbitalEnd = () => l_oEvents.Add("OrbitalEnd");
        // The handler receives the new and the previous category. It records the mode at that
        // moment, which must be None, showing the old mode ended before the event and the new one
        // begins after it.
        Action<EModeCategory, EModeCategory> l_oLaunch = (c, p) => l_oEvents.Add(p + ">" + c + " " + l_rModeManager.Mode);
        ModeManager.onDimensionsModeEnd += l_oDimensionsEnd;
        ModeManager.onOrbitalModeBegin += l_oOrbitalBegin;
        ModeManager.onOrbitalModeEnd += l_oOrbitalEnd;
        ModeManager.onLaunchModeCategory += l_oLaunch;
        try
        {
            l_rModeManager.LaunchModeCategory(EModeCategory.Configuration);
            l_rModeManager.LaunchModeCategory(EModeCategory.Location);
        }
        finally
        {
            ModeManager.onDimensionsModeEnd -= l_oDimensionsEnd;
            ModeManager.onOrbitalModeBegin -= l_oOrbitalBegin;
            ModeManager.onOrbitalModeEnd -= l_oOrbitalEnd;
            ModeManager.onLaunchModeCategory -= l_oLaunch;
        }
        // Going from Dimensions to Configuration ends Dimensions while it is still the current
        // mode, switches with no mode, then begins Orbital. Leaving Configuration ends Orbital
        // before its own switch.
        Assert.Equal(new[] { "DimensionsEnd Dimensions", "Dimensions>Configuration None", "OrbitalBegin",
            "OrbitalEnd", "Configuration>Location None" }, l_oEvents);
    }
}
