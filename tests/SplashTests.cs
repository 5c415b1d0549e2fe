/*
 * Drives the logo scene and the welcome screen by advancing simulated time with World.Run, then
 * checking renderer alpha, animation progress and mode state at chosen moments. The time points
 * are placed around the durations the assertions reveal: fades sit near halfway at 0.5 s and are
 * done by 1.1 s, and the start timer switches to the Project category between 1.9 s and 2.1 s
 * after PressStart. Language, version text and localisation fallback are checked through the flag
 * selector and Localisation.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The logo, the welcome screen with its start, languages and disclaimer.</summary>
public class SplashTests
{
    /// <summary>
    /// The overlay is faded through its material colour, so alpha is read there rather than from
    /// the renderer.
    /// </summary>
    static float Alpha(string a_oRendererName) => World.Get<MeshRenderer>(a_oRendererName).material.color.a;

    /// <summary>
    /// Collects every StartingAnimation in the scene. The start test expects seven of them, one per
    /// tab.
    /// </summary>
    static StartingAnimation[] TabAnimations() => Player.AllGameObjects
        .Select(g => g.GetComponent<StartingAnimation>()).Where(a => a != null).ToArray();

    /// <summary>
    /// Progress of each tab's own clip: 0 before the start animation runs and 1 once it has
    /// finished.
    /// </summary>
    static float AnimationTime(StartingAnimation a_rAnimation) => a_rAnimation.animation[a_rAnimation.animation.clip.name].normalizedTime;

    [Fact]
    public void LogoPlaysThenFadesOutAndLoadsTheConfigurator()
    {
        World.Load(0);
        Logo l_rLogo = World.Get<Logo>();
        // At 1.5 s the logo animation is still playing and the fade overlay has not been switched
        // on yet.
        World.Run(1.5f);
        Assert.True(l_rLogo.animation.isPlaying);
        Assert.False(World.Get<MeshRenderer>("FadeOverlay").enabled);

        // Animation (2 s), wait (0.5 s), then halfway through the fade (1 s).
        World.Run(1.5f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.InRange(Alpha("FadeOverlay"), 0.3f, 0.7f);

        // At 3.7 s in total, the 3.5 s sequence has ended, so scene 1 is loaded and its
        // ModeManager exists.
        World.Run(0.7f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(ModeManager.Instance);
    }

    [Fact]
    public void WelcomeFadesInThenPressStartAnimatesTheTabsAndTheTimerOpensProject()
    {
        World.Configurator();
        ModeManager l_rModeManager = World.Get<ModeManager>();
        Assert.Equal(EMode.PressStart, l_rModeManager.Mode);
        // At 0.5 s the background is about half faded in; by 1.1 s the background and the sprite
        // are fully opaque while every tab is still unplayed.
        World.Run(0.5f);
        Assert.InRange(Alpha("WelcomeBackground"), 0.4f, 0.6f);
        World.Run(0.6f);
        Assert.Equal(1f, Alpha("WelcomeBackground"));
        Assert.Equal(1f, World.Get<Uni2DSprite>("Background").VertexColor.a);
        Assert.All(TabAnimations(), a => Assert.Equal(0f, AnimationTime(a)));

        l_rModeManager.PressStart();
        Assert.Equal(EMode.Starting, l_rModeManager.Mode);
        // At 1.9 s the timer has not fired: the category is still Splash and the price tag is
        // hidden. Some tabs have already begun to slide in.
        World.Run(1.9f);
        Assert.Equal(EModeCategory.Splash, l_rModeManager.ModeCategory);
        Assert.False(World.Find("PriceTag").activeSelf);
        Assert.Contains(TabAnimations(), a => AnimationTime(a) > 0f);

        // At 2.1 s in total, the timer has switched to Project, cleared the mode and completed all
        // seven tab animations.
        World.Run(0.2f);
        Assert.Equal(EModeCategory.Project, l_rModeManager.ModeCategory);
        Assert.Equal(EMode.None, l_rModeManager.Mode);
        Assert.Equal(7, TabAnimations().Length);
        Assert.All(TabAnimations(), a => Assert.Equal(1f, AnimationTime(a)));
    }

    [Fact]
    public void BackToSplashStartsANewSession()
    {
        World.Configurator(EModeCategory.Project);
        ModeManager l_rModeManager = World.Get<ModeManager>();
        // Going back from Project returns to the welcome screen. After 2 s it shows the price tag
        // again, is fully faded in and has its tabs rewound.
        l_rModeManager.PreviousModeCategory();
        World.Run(2f);
        Assert.Equal(EMode.PressStart, l_rModeManager.Mode);
        Assert.True(World.Find("PriceTag").activeSelf);
        Assert.Equal(1f, Alpha("WelcomeBackground"));
        Assert.All(TabAnimations(), a => Assert.Equal(0f, AnimationTime(a)));

        // The timer counts again from zero.
        l_rModeManager.PressStart();
        World.Run(1.9f);
        Assert.Equal(EMode.Starting, l_rModeManager.Mode);
        World.Run(0.2f);
        Assert.Equal(EModeCategory.Project, l_rModeManager.ModeCategory);
    }

    [Fact]
    public void ChoosingAFlagChangesTheLanguageOfTheTexts()
    {
        World.Configurator();
        TextMesh l_rPriceTag = World.Get<TextMesh>("PriceTagText");
        PriceTag l_rPriceTagLayout = World.Get<PriceTag>();
        string l_oVersion = Parameters_VersionInfos.Instance.VersionNumber;
        Assert.Equal("From\n<Size=100>89</Size> €/m²", l_rPriceTag.text);
        // The price tag has a text offset per language, and the English layout uses the default
        // one.
        Assert.Equal(l_rPriceTagLayout.defaultPriceTagTextOffset, l_rPriceTag.transform.localPosition);
        Assert.Equal("Version " + l_oVersion, World.Get<TextMesh>("VersionNumber").text);

        // The list is closed: its flags can't be clicked until the selected flag opens it.
        World.Click("FlagSelector_hu");
        Assert.Equal("en", Language.Instance.SelectedLanguageCode);
        World.Click("SelectedFlag_en");
        Assert.True(World.Find("FlagSelectorsPivot").activeSelf);
        World.Click("FlagSelector_hu");

        Assert.Equal("hu", Language.Instance.SelectedLanguageCode);
        // Choosing a flag sets the language and closes the list. The price tag moves to the
        // Hungarian offset because its text puts the price first and the suffix on a second line.
        Assert.False(World.Find("FlagSelectorsPivot").activeSelf);
        Assert.Equal("<Size=100>89</Size> €/m²\n-től", l_rPriceTag.text);
        Assert.Equal(l_rPriceTagLayout.huPriceTagTextOffset, l_rPriceTag.transform.localPosition);
        Assert.Equal("Verzió " + l_oVersion, World.Get<TextMesh>("VersionNumber").text);
        Assert.Equal("Méretek", ModeManager.GetCategoryName(EModeCategory.Dimensions));
        // The selected flag now answers to the Hungarian code, which the next click relies on.
        Assert.NotNull(World.Find("SelectedFlag_hu"));

        // Back to English through the open list; a click on the selected flag closes it again.
        World.Click("SelectedFlag_hu");
        World.Click("FlagSelector_en");
        Assert.Equal("From\n<Size=100>89</Size> €/m²", l_rPriceTag.text);
        // The first click opens the list again and the second closes it.
        World.Click("SelectedFlag_en");
        World.Click("SelectedFlag_en");
        Assert.False(World.Find("FlagSelectorsPivot").activeSelf);
    }

    [Fact]
    public void MissingLocalisationKeyComesBackAsItself()
    {
        World.Configurator();
        // An unknown key is returned unchanged rather than as an empty string or an exception.
        Assert.Equal("Splash_NoSuchText", Localisation.GetString("Splash_NoSuchText"));
    }

    [Fact]
    public void DisclaimerFadesInAndOut()
    {
        World.Configurator();
        GameObject l_rDisclaimer = World.Find("DisclaimerScreen");
        gkTextMeshColor l_rText = World.Get<gkTextMeshColor>("DisclaimerText");
        Assert.False(l_rDisclaimer.activeSelf);

        // The disclaimer screen is activated at once and then faded in: partway at 0.5 s, fully
        // opaque by 1.1 s.
        World.Click("ShowDisclaimerButton");
        Assert.True(l_rDisclaimer.activeSelf);
        World.Run(0.5f);
        Assert.InRange(l_rText.color.a, 0.4f, 0.65f);
        World.Run(0.6f);
        Assert.Equal(1f, l_rText.color.a);
        Assert.Equal(1f, World.Get<gkVertexColor>("DisclaimerBackground").VertexColor.a);

        // Hiding fades out first and keeps the screen active until the fade ends, then deactivates
        // it with a text alpha of 0.
        World.Click("HideDisclaimerButton");
        World.Run(0.5f);
        Assert.True(l_rDisclaimer.activeSelf);
        Assert.InRange(l_rText.color.a, 0.3f, 0.6f);
        World.Run(0.6f);
        Assert.False(l_rDisclaimer.activeSelf);
        Assert.Equal(0f, l_rText.color.a);
    }
}
