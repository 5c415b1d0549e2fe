/*
 * Builds the program's two scenes in code and sets the script execution order Player uses.
 * Register hands Player.RegisterScene one builder each for indices 0 and 1, and fills
 * Player.ExecutionOrder before any scene is built. Each builder creates GameObjects, adds
 * components and sets the fields they read, wiring components to one another by direct references,
 * much as values would be set in the editor. Scene 0 holds the logo. Scene 1 holds the
 * configurator: parameters, managers, the building, the camera, the screens and storage. Helpers
 * at the end make the recurring pieces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The two scenes as the .unity files would hold them: GameObjects, components and the fields the
/// editor would have set; and the script execution order settings.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Player.RegisterScene(0, BuildLogoScene);
        Player.RegisterScene(1, BuildConfiguratorScene);
        // Execution order is filled at registration, so it is in place before either builder runs.
        SetExecutionOrder();
    }

    #region Execution order
    static void SetExecutionOrder()
    {
        // The loader fills the parameter containers, then they read what it loaded in their Awake;
        // only the colour items and palettes come first, as other containers ask them while loading.
        foreach (Type l_oType in typeof(XmlParametersContainer).Assembly.GetTypes())
            if (l_oType.IsSubclassOf(typeof(XmlParametersContainer)) && !l_oType.IsAbstract)
                Player.ExecutionOrder[l_oType] = -150;
        // These two entries must come after the loop, which sets every non-abstract
        // XmlParametersContainer subclass to -150, these two included. Entries are keyed by type,
        // so a later assignment replaces an earlier one, and placing these first would reset them
        // to -150.
        Player.ExecutionOrder[typeof(Parameters_ColorItems)] = -300;
        Player.ExecutionOrder[typeof(Parameters_ColorPalettes)] = -300;
        // Assuming lower values run first, as in Unity's script execution order, -200 puts the
        // loader after the colour containers at -300 and before the other containers at -150.
        Player.ExecutionOrder[typeof(XmlParametersLoader)] = -200;

        // Singletons whose Instance other components read in their Awake.
        foreach (Type l_oType in new[] { typeof(ModeManager), typeof(SizeCategory), typeof(Language), typeof(CameraManager),
            typeof(AccessorySelectionManager), typeof(AccessoryLayer), typeof(ProjectInfos), typeof(TemplateFilesManager),
            typeof(WallFrames), typeof(WallFramesRenderer), typeof(BuildingSurfaceColors), typeof(ProjectStorage) })
            Player.ExecutionOrder[l_oType] = -100;
        // Reads SizeCategory and the loaded bay spacings; the building parts read it.
        Player.ExecutionOrder[typeof(BuildingShapeAndDimensions)] = -50;
        // Both of these come after BuildingShapeAndDimensions at -50. They share the same value,
        // so their order relative to each other is not fixed here.
        Player.ExecutionOrder[typeof(BuildingSurfaces)] = -40;
        // LaunchModeCategoryButtonRenderer gets -10 next, while LaunchModeCategoryButton itself
        // has no entry.
        Player.ExecutionOrder[typeof(StandardGirtsHeights)] = -40;
        // Listens to the lock that the button raises in its Awake.
        Player.ExecutionOrder[typeof(LaunchModeCategoryButtonRenderer)] = -10;

        // Components that hide their own GameObject (or a child) in Awake: after the children awoke.
        foreach (Type l_oType in new[] { typeof(DimensionTabs), typeof(ConfigurationTabs), typeof(DisclaimerScreen),
            typeof(OpenWithAnimationOnSurfaceMode), typeof(ModeCategoryScreenMockUp), typeof(AccessoryIconsGroup),
            typeof(AccessoryPositionAndSize), typeof(ButtonQuitSurfaceEdition), typeof(LanguageSelector) })
            Player.ExecutionOrder[l_oType] = 100;
    }
    #endregion

    #region Scene 0: the logo
    static void BuildLogoScene()
    {
        var l_oCamera = Add<Camera>("Camera", null);
        // The camera sits 10 units back along -z with its default rotation, facing +z toward the
        // origin, where Logo is created.
        l_oCamera.transform.position = new Vector3(0f, 0f, -10f);

        var l_oLogo = Add<Logo>("Logo", null);
        // The clip carries only a name and a length of 2; no curves are set.
        l_oLogo.gameObject.AddComponent<Animation>().clip = Clip("LogoAnimation", 2f);
        Quad("LogoImage", l_oLogo.transform);
        var l_oOverlay = Quad("FadeOverlay", l_oLogo.transform);
        // The overlay starts black and fully transparent, so until something changes it, show
        // prints renderer FadeOverlay (alpha 0).
        l_oOverlay.sharedMaterial = new Material { name = "FadeOverlay", color = new Color(0f, 0f, 0f, 0f) };
        // Only the overlay is listed for fading. LogoImage has no material, so show reports it at
        // alpha 1.
        l_oLogo.renderersToFade.Add(l_oOverlay);
        l_oLogo.timeToWaitForNextScene = 0.5f;
        l_oLogo.fadeDuration = 1f;
    }
    #endregion

    #region Scene 1: the configurator
    static void BuildConfiguratorScene()
    {
        // Parameters and their loader.
        Transform l_rParameters = new GameObject("Parameters").transform;
        var l_oLoader = Add<XmlParametersLoader>("XmlParametersLoader", null);
        // As TextAsset leaves the field null if Resources.Load finds no asset of that name or
        // finds one of another type.
        l_oLoader.applicationParameters = Resources.Load("ApplicationParameters") as TextAsset;
        // Each container is a child of Parameters and is passed to the loader as a direct
        // reference. Their execution-order values only decide when their Awake runs, not whether
        // they are listed.
        l_oLoader.xmlParametersContainers.AddRange(new XmlParametersContainer[] {
            Add<Parameters_VersionInfos>("Parameters_VersionInfos", l_rParameters),
            Add<Parameters_SizeCategories>("Parameters_SizeCategories", l_rParameters),
            Add<Parameters_BaySpacing>("Parameters_BaySpacing", l_rParameters),
            Add<Parameters_ColorItems>("Parameters_ColorItems", l_rParameters),
            Add<Parameters_ColorPalettes>("Parameters_ColorPalettes", l_rParameters),
            Add<Parameters_BuildingSurfaces>("Parameters_BuildingSurfaces", l_rParameters),
            Add<Parameters_Columns>("Parameters_Columns", l_rParameters),
            Add<Parameters_Countries>("Parameters_Countries", l_rParameters),
            Add<Parameters_DoorHandleTypes>("Parameters_DoorHandleTypes", l_rParameters),
            Add<Parameters_ForbiddenZone>("Parameters_ForbiddenZone", l_rParameters),
            Add<Parameters_Girts>("Parameters_Girts", l_rParameters),
            Add<Parameters_PanelThickness>("Parameters_PanelThickness", l_rParameters),
            Add<Parameters_WindowRow>("Parameters_WindowRow", l_rParameters) });

        // Managers.
        Add<ModeManager>("ModeManager", null);
        Add<SizeCategory>("SizeCategory", null).startingSizeCategory = ESizeCategory.S;
        var l_oLanguage = Add<Language>("Language", null);
        // Two languages are given by code only. hu also has its own price-tag offset further down.
        l_oLanguage.supportedLanguages.Add(new LanguageDefinition { languageCode = "en" });
        l_oLanguage.supportedLanguages.Add(new LanguageDefinition { languageCode = "hu" });
        Add<AccessorySelectionManager>("AccessorySelectionManager", null);
        Add<AccessoryLayer>("AccessoryLayer", null);
        Add<ProjectInfos>("ProjectInfos", null);
        Add<TemplateFilesManager>("TemplateFilesManager", null);
        Add<WallFrames>("WallFrames", null);
        Add<WallFramesRenderer>("WallFramesRenderer", null);
        Add<SurfaceWallFramesBaseDisplayer>("SurfaceWallFramesBaseDisplayer", null);

        // The building, sized as the starting category S.
        var l_oBuilding = Add<BuildingShapeAndDimensions>("BuildingShapeAndDimensions", null);
        var l_oShape = l_oBuilding.shapeAndDimensions;
        // Width 8, length 20, height 5 and roof slope 10. The slope button's text below starts as
        // 10% to match, and the view adaptor's x range starts at 8.
        l_oShape.width = 8f;
        l_oShape.length = 20f;
        l_oShape.height = 5f;
        l_oShape.roofSlope = 10f;
        // The building's parts are its children, and the orbital camera is given this same
        // transform as its target.
        Transform l_rBuilding = l_oBuilding.transform;
        var l_oSurfaces = Add<BuildingSurfaces>("BuildingSurfaces", l_rBuilding);
        Add<StandardGirtsHeights>("StandardGirtsHeights", l_rBuilding);
        Add<InitializeWallFrames>("InitializeWallFrames", l_rBuilding);
        var l_oSurfaceColors = Add<BuildingSurfaceColors>("BuildingSurfaceColors", l_rBuilding);
        Add<ChangeWidthAccordinglyToSizeCategory>("ChangeWidthAccordinglyToSizeCategory", l_rBuilding);
        Add<ChangeRoofTypeAccordinglyToSizeCategory>("ChangeRoofTypeAccordinglyToSizeCategory", l_rBuilding);
        Add<ChangeParapetAccordinglyToParapetType>("ChangeParapetAccordinglyToParapetType", l_rBuilding);
        Add<ForceRainWaterSystemWhenParapetEnabled>("ForceRainWaterSystemWhenParapetEnabled", l_rBuilding);
        Add<RemoveAllAccessoriesWhenCategoryDownFromConfiguration>("RemoveAllAccessoriesWhenCategoryDownFromConfiguration", l_rBuilding).buildingSurfaces = l_oSurfaces;

        // Camera, light and view points.
        var l_oCamera = Add<Camera>("Camera", null);
        l_oCamera.transform.position = new Vector3(0f, 8f, -32f);
        // Position (0, 8, -32) plus the look direction (0, -5, 32) is (0, 3, 0), so the camera
        // first faces a point 3 units above the building's origin.
        l_oCamera.transform.rotation = Quaternion.LookRotation(new Vector3(0f, -5f, 32f));
        var l_oOrbital = l_oCamera.gameObject.AddComponent<ConstrainedOrbitalCamera>();
        l_oOrbital.targetObjectTransform = l_rBuilding;
        // The same Camera is handed to CameraManager and later to the bay coordinates label.
        Add<CameraManager>("CameraManager", null).controlledCamera = l_oCamera;
        Add<AdaptOrbitalDistanceAccordinglyToBuildingLength>("AdaptOrbitalDistanceAccordinglyToBuildingLength", null).orbitalConstraint = l_oOrbital;
        // The light is a child of the camera at local (5, 5, 0), so it moves with the camera;
        // PointLightOrbitalConstraint is given that light.
        var l_oLight = Add<Light>("Light", l_oCamera.transform);
        l_oLight.transform.localPosition = new Vector3(5f, 5f, 0f);
        l_oLight.range = 40f;
        l_oLight.gameObject.AddComponent<PointLightOrbitalConstraint>().lightComponent = l_oLight;

        // The anchor is a child of the building. The begin and end poses and both view points are
        // set in its local space.
        var l_oViewPointAnchor = Add<DimensionsViewPointAnchor>("DimensionsViewPointAnchor", l_rBuilding).transform;
        var l_rViewBegin = new GameObject("DimensionViewPointBegin").transform;
        l_rViewBegin.parent = l_oViewPointAnchor;
        l_rViewBegin.localPosition = new Vector3(-6f, 6f, -16f);
        l_rViewBegin.localRotation = Quaternion.Euler(15f, 20f, 0f);
        var l_rViewEnd = new GameObject("DimensionViewPointEnd").transform;
        l_rViewEnd.parent = l_oViewPointAnchor;
        l_rViewEnd.localPosition = new Vector3(-30f, 30f, -80f);
        l_rViewEnd.localRotation = Quaternion.Euler(20f, 20f, 0f);
        var l_oViewPoint = Add<CameraViewPoint>("DimensionViewPoint", l_oViewPointAnchor);
        // The view point starts at the begin pose, with position and rotation copied from that
        // transform rather than linked to it.
        l_oViewPoint.transform.localPosition = l_rViewBegin.localPosition;
        l_oViewPoint.transform.localRotation = l_rViewBegin.localRotation;
        var l_oAdaptView = l_oViewPoint.gameObject.AddComponent<DimensionViewPoint_AdaptViewToDimension>();
        l_oAdaptView.viewPointBegin = l_rViewBegin;
        l_oAdaptView.viewPointEnd = l_rViewEnd;
        // Each axis gets a begin and an end size: x from 8 to 40, y from 4 to 20 and z from 10 to
        // 120.
        l_oAdaptView.x.sizeBegin = 8f; l_oAdaptView.x.sizeEnd = 40f;
        l_oAdaptView.y.sizeBegin = 4f; l_oAdaptView.y.sizeEnd = 20f;
        l_oAdaptView.z.sizeBegin = 10f; l_oAdaptView.z.sizeEnd = 120f;
        // A second pose, fixed further out at (-45, 40, -110), is handed to the controller along
        // with the adapted view point.
        var l_oViewPointXXXL = Add<CameraViewPoint>("DimensionViewPointXXXL", l_oViewPointAnchor);
        l_oViewPointXXXL.transform.localPosition = new Vector3(-45f, 40f, -110f);
        l_oViewPointXXXL.transform.localRotation = Quaternion.Euler(20f, 20f, 0f);
        var l_oViewPointController = Add<DimensionViewPointController>("DimensionViewPointController", null);
        l_oViewPointController.dimensionViewPoint = l_oViewPoint;
        l_oViewPointController.dimensionViewPointXXXL = l_oViewPointXXXL;

        // The dimension arrows and the slope button, on the building, shown in Dimensions.
        var l_rVisualisation = ShownIn(new GameObject("DimensionsVisualisation"), EModeCategory.Dimensions).transform;
        l_rVisualisation.parent = l_rBuilding;
        var l_rArrowAnchor = Add<DimensionsVisualisationAnchor>("DimensionsVisualisationAnchor", l_rVisualisation).transform;
        // Each arrow is turned to its axis: width by 90 degrees about y, length not at all, and
        // height by -90 degrees about x.
        Arrow("WidthArrow", EDimensionType.Width, l_rArrowAnchor, Quaternion.Euler(0f, 90f, 0f));
        Arrow("LengthArrow", EDimensionType.Length, l_rArrowAnchor, Quaternion.identity);
        Arrow("HeightArrow", EDimensionType.Height, l_rArrowAnchor, Quaternion.Euler(-90f, 0f, 0f));

        // ShownIn returns the GameObject it was given, so the anchor can be category-bound and its
        // transform taken in one expression.
        var l_rSlopeAnchor = ShownIn(Add<SelectSlopeButtonAnchor>("SelectSlopeButtonAnchor", l_rBuilding).gameObject, EModeCategory.Dimensions).transform;
        var l_oSlopeButton = Add<gkButton>("SelectSlopeButton", l_rSlopeAnchor);
        var l_oSelectSlope = l_oSlopeButton.gameObject.AddComponent<SelectSlopeButton>();
        l_oSelectSlope.buttonRenderer = Quad("SlopeIcon", l_oSlopeButton.transform);
        l_oSelectSlope.slopeTextMesh = Text("SlopeText", l_oSlopeButton.transform, "10%");
        // AdaptScaleForXXXL shares the same view adaptor that AdaptOffsetForXXXL on the dimension
        // tabs receives further down.
        l_oSlopeButton.gameObject.AddComponent<AdaptScaleForXXXL>().viewAdaptator = l_oAdaptView;

        // The screen: background, category tabs and title.
        Transform l_rUI = new GameObject("UI").transform;
        // StartingFadeIn fades this background sprite together with the vertex colour of each tab
        // added in the loop below.
        var l_oBackground = Add<Uni2DSprite>("Background", l_rUI);
        var l_oStartingFadeIn = Add<StartingFadeIn>("StartingFadeIn", l_rUI);
        l_oStartingFadeIn.spritesToFade.Add(l_oBackground);
        Add<StartingTimer>("StartingTimer", l_rUI).startingDuration = 2f;

        var l_oTabs = Add<ProjectCategoryTabs>("ProjectCategoryTabs", l_rUI);
        Quad("CategoryTabsLogo", l_oTabs.transform).gameObject.AddComponent<LogoCategoryTabApparition>();
        // The tab animation model lives under the tabs, with a 0.5 clip, and is handed to the
        // duplicator as its model.
        var l_oTabModel = Add<StartingAnimation>("StartingAnimation", l_oTabs.transform);
        l_oTabModel.gameObject.AddComponent<Animation>().clip = Clip("TabApparition", 0.5f);
        var l_oDuplicator = Add<StartingAnimationDuplicator>("StartingAnimationDuplicator", l_rUI);
        l_oDuplicator.startingAnimationModel = l_oTabModel;
        // The ++ walks every integer from Splash to Structure inclusive, so each enum value in
        // that range gets one tab, named Tab_ followed by the value's name.
        for (var l_eCategory = EModeCategory.Splash; l_eCategory <= EModeCategory.Structure; l_eCategory++)
        {
            var l_oTab = Add<gkButton>("Tab_" + l_eCategory, l_oTabs.transform);
            // Tabs sit one unit apart at height 4, with x equal to -3 plus the category's integer
            // value; a category whose value is 3 sits at x 0.
            l_oTab.transform.localPosition = new Vector3(-3f + (int)l_eCategory, 4f, 0f);
            l_oTab.gameObject.AddComponent<MeshRenderer>();
            var l_oTabColor = l_oTab.gameObject.AddComponent<gkVertexColor>();
            l_oTab.gameObject.AddComponent<gkButtonRenderer_VertexColorComponentIntensity>();
            var l_oTabRenderer = l_oTab.gameObject.AddComponent<LaunchModeCategoryButtonRenderer>();
            var l_oLaunch = l_oTab.gameObject.AddComponent<LaunchModeCategoryButton>();
            l_oLaunch.button = l_oTab;
            l_oLaunch.modeCategory = l_eCategory;
            // The renderer is wired to the launch component on the same GameObject, and the launch
            // component is wired to the tab's gkButton.
            l_oTabRenderer.launchModeCategoryButton = l_oLaunch;
            l_oStartingFadeIn.vertexColorsToFade.Add(l_oTabColor);
            // Each tab also joins the starting fade and the duplicator's list of children.
            l_oDuplicator.childredToBeAnimated.Add(l_oTab.transform);
        }

        var l_oTitle = Add<ModeCategoryTitle>("ModeCategoryTitle", l_rUI);
        l_oTitle.text = Text("ModeCategoryTitleText", l_oTitle.transform, "");
        var l_oFader = Add<ModeCategoryFader>("ModeCategoryFader", l_rUI);
        l_oFader.showByDefault = true;
        l_oFader.modeCategoryRenderers.Add(Quad("TitleBar", l_oFader.transform));
        // The fader shows by default; its single override hides it in Splash.
        l_oFader.showOverrideByCategory = new[] { new ModeCategoryFader.ShowOverrideByCategory { modeCategory = EModeCategory.Splash, show = false } };
        var l_oCategoryRenderer = Add<ModeCategoryRenderer>("ModeCategoryRenderer", l_rUI);
        l_oCategoryRenderer.modeCategoryRenderer = Quad("CategoryBackground", l_oCategoryRenderer.transform);
        // Light grey by default, with a separate (0.2, 0.3, 0.5) material used for Splash only.
        l_oCategoryRenderer.defaultMaterial = new Material { name = "CategoryBackground", color = new Color(0.9f, 0.9f, 0.9f) };
        l_oCategoryRenderer.overrideByModeCategory = new[] { new ModeCategoryRenderer.ModeCategoryRenderOverride {
            modeCategory = EModeCategory.Splash, material = new Material { name = "CategoryBackground_Splash", color = new Color(0.2f, 0.3f, 0.5f) } } };
        var l_oMockUp = Add<ModeCategoryScreenMockUp>("ModeCategoryScreenMockUp", l_rUI);
        // The mock-up's renderer is on the mock-up's own GameObject, and its fade duration is 0.5.
        l_oMockUp.mockUpRenderer = l_oMockUp.gameObject.AddComponent<MeshRenderer>();
        l_oMockUp.fadeDuration = 0.5f;

        // The welcome screen, its language selector and the disclaimer.
        var l_oWelcome = Add<WelcomeScreen>("WelcomeScreen", l_rUI);
        Transform l_rWelcome = l_oWelcome.transform;
        // The welcome screen has four fade lists, for renderers, sprites, text mesh colours and
        // vertex colours, each filled below as its pieces are made.
        l_oWelcome.renderersToFade.Add(Quad("WelcomeBackground", l_rWelcome));
        l_oWelcome.spritesToFade.Add(Add<Uni2DSprite>("WelcomeTitle", l_rWelcome));
        var l_oVersion = Add<VersionNumberTitle>("VersionNumberTitle", l_rWelcome);
        l_oVersion.versionNumberTextMesh = Text("VersionNumber", l_oVersion.transform, "");
        l_oWelcome.textMeshColorsToFade.Add(l_oVersion.versionNumberTextMesh);
        var l_oPriceTag = Add<PriceTag>("PriceTag", l_rWelcome);
        l_oWelcome.renderersToFade.Add(Quad("PriceTagBackground", l_oPriceTag.transform));
        // A plain TextMesh rather than a gkTextMeshColor, and it is not added to any fade list.
        l_oPriceTag.priceTagTextMesh = Add<TextMesh>("PriceTagText", l_oPriceTag.transform);
        l_oPriceTag.defaultPriceTagTextOffset = new Vector3(-0.5f, 0.3f, 0f);
        // hu gets (-0.3, 0.3); every other language uses the default of (-0.5, 0.3).
        l_oPriceTag.huPriceTagTextOffset = new Vector3(-0.3f, 0.3f, 0f);
        var l_oSelector = Add<LanguageSelector>("LanguageSelector", l_rWelcome);
        l_oSelector.flagsPivot = new GameObject("FlagsPivot").transform;
        l_oSelector.flagsPivot.parent = l_oSelector.transform;
        l_oSelector.flagSelectorsPivot = new GameObject("FlagSelectorsPivot").transform;
        l_oSelector.flagSelectorsPivot.parent = l_oSelector.transform;
        // Both pivots are children of the selector. The flag selector pivot sits 0.6 below it, the
        // same as the spacing between flag selectors.
        l_oSelector.flagSelectorsPivot.localPosition = new Vector3(0f, -0.6f, 0f);
        l_oSelector.spaceBetweenFlagSelectors = 0.6f;
        var l_oFlagModel = Add<gkButton>("ClickableFlag", l_oSelector.transform);
        l_oFlagModel.gameObject.AddComponent<MeshRenderer>();
        // One clickable flag, with a MeshRenderer but no material, is given to the selector as its
        // model.
        l_oSelector.clickableFlagModel = l_oFlagModel.gameObject.AddComponent<ClickableFlag>();

        var l_oDisclaimer = Add<DisclaimerScreen>("DisclaimerScreen", l_rUI);
        var l_oDisclaimerBackground = Quad("DisclaimerBackground", l_oDisclaimer.transform).gameObject.AddComponent<gkVertexColor>();
        // The background's vertex colour and the disclaimer text are the two pieces the disclaimer
        // fades.
        l_oDisclaimer.vertexColorsToFade.Add(l_oDisclaimerBackground);
        l_oDisclaimer.textMeshColorsToFade.Add(Text("DisclaimerText", l_oDisclaimer.transform,
            "Prices and drawings are indicative; the final offer follows a site survey."));
        var l_oHide = Button("HideDisclaimerButton", l_oDisclaimer.transform).gameObject.AddComponent<HideDisclaimerButton>();
        // Button makes the gkButton on the same GameObject, so GetComponent finds it. The hide and
        // show buttons both point at the one DisclaimerScreen.
        l_oHide.button = l_oHide.GetComponent<gkButton>();
        l_oHide.disclaimerScreen = l_oDisclaimer;
        var l_oShow = Button("ShowDisclaimerButton", l_rWelcome).gameObject.AddComponent<ShowDisclaimerButton>();
        l_oShow.button = l_oShow.GetComponent<gkButton>();
        l_oShow.disclaimerScreen = l_oDisclaimer;
        // The show button is a child of the welcome screen, not of the disclaimer, and its vertex
        // colour fades with the welcome screen.
        l_oWelcome.vertexColorsToFade.Add(l_oShow.gameObject.AddComponent<gkVertexColor>());
        // Enumerating a Transform yields only its direct children, and only those that already
        // exist, so this must stay after every child is added. That covers WelcomeBackground,
        // WelcomeTitle, VersionNumberTitle, PriceTag, LanguageSelector and ShowDisclaimerButton.
        // Nested objects such as VersionNumber are not listed.
        foreach (Transform l_rChild in l_rWelcome) l_oWelcome.objectsToManage.Add(l_rChild.gameObject);

        // Project and Location screens: their recorded fields and the country list.
        var l_rProject = ShownIn(new GameObject("ProjectPanel"), EModeCategory.Project).transform;
        l_rProject.parent = l_rUI;
        var l_oDescription = Add<TextField>("ProjectDescriptionField", l_rProject);
        var l_oInsulation = Add<CheckBox>("InsulationCheckBox", l_rProject);
        var l_rLocation = ShownIn(new GameObject("LocationPanel"), EModeCategory.Location).transform;
        l_rLocation.parent = l_rUI;
        var l_oCountries = Add<CountryDropdownList>("CountryDropdownList", l_rLocation);
        // The DropdownList sits on the same GameObject as CountryDropdownList.
        l_oCountries.dropdownList = l_oCountries.gameObject.AddComponent<DropdownList>();

        // Dimensions screen.
        var l_oDimensionTabs = Add<DimensionTabs>("DimensionTabs", l_rUI);
        Transform l_rDimensions = l_oDimensionTabs.transform;
        // Uses the same view adaptor as the slope button.
        l_oDimensionTabs.gameObject.AddComponent<AdaptOffsetForXXXL>().viewAdaptator = l_oAdaptView;
        var l_oDeactivateOnBays = Add<DeactivateDimensionCategoryControlsOnBaysMode>("DeactivateDimensionCategoryControlsOnBaysMode", l_rDimensions);

        var l_oHeight = Add<ChangeHeightButtons>("HeightControls", l_rDimensions);
        // out writes each lock renderer straight into ChangeHeightButtons' fields. The slider then
        // receives the same two, so the buttons and the slider share their lock renderers.
        l_oHeight.buttonUp = DimensionButton("HeightButtonUp", l_oHeight.transform, EDimensionType.Height, 1f, out l_oHeight.buttonUp_LockRenderer);
        l_oHeight.buttonDown = DimensionButton("HeightButtonDown", l_oHeight.transform, EDimensionType.Height, -1f, out l_oHeight.buttonDown_LockRenderer);
        var l_oHeightSlider = Slider("HeightSlider", l_rDimensions, EDimensionType.Height, l_oHeight.buttonUp_LockRenderer, l_oHeight.buttonDown_LockRenderer);

        var l_oLength = Add<ChangeLengthButtons>("LengthControls", l_rDimensions);
        l_oLength.increment = 1f;
        // With a null dimension type, DimensionButton adds no IncrementBuildingDimensionButton, so
        // the length buttons carry only the lock renderer. Their step of 1 is set on
        // ChangeLengthButtons instead.
        l_oLength.buttonUp = DimensionButton("LengthButtonUp", l_oLength.transform, null, 0f, out l_oLength.buttonUp_LockRenderer);
        l_oLength.buttonDown = DimensionButton("LengthButtonDown", l_oLength.transform, null, 0f, out l_oLength.buttonDown_LockRenderer);
        var l_oLengthSlider = Slider("LengthSlider", l_rDimensions, EDimensionType.Length, l_oLength.buttonUp_LockRenderer, l_oLength.buttonDown_LockRenderer);

        var l_oWidth = Add<ActivateOnlyWhenDimensionUsingMinMax>("WidthControls", l_rDimensions);
        l_oWidth.dimensionType = EDimensionType.Width;
        l_oWidth.gameObjectToActivate = new GameObject("WidthButtons");
        l_oWidth.gameObjectToActivate.transform.parent = l_oWidth.transform;
        ButtonLockRenderer l_oWidthUpLock, l_oWidthDownLock;
        // The width buttons sit under the WidthButtons child given to
        // ActivateOnlyWhenDimensionUsingMinMax as gameObjectToActivate. Their lock renderers go to
        // locals and then to the slider.
        var l_oWidthUp = DimensionButton("WidthButtonUp", l_oWidth.gameObjectToActivate.transform, EDimensionType.Width, 1f, out l_oWidthUpLock);
        var l_oWidthDown = DimensionButton("WidthButtonDown", l_oWidth.gameObjectToActivate.transform, EDimensionType.Width, -1f, out l_oWidthDownLock);
        var l_oWidthSlider = Slider("WidthSlider", l_rDimensions, EDimensionType.Width, l_oWidthUpLock, l_oWidthDownLock);

        var l_oParapet = Add<ActivateOnlyWhenOptionalParapet>("ParapetButtons", l_rDimensions);
        // One button for on and one for off, each with a ParapetButton holding its value. Both are
        // listed for activation by the parapet component and for deactivation in bays mode.
        foreach (bool l_bParapet in new[] { true, false })
        {
            var l_oParapetButton = Button(l_bParapet ? "ParapetButtonOn" : "ParapetButtonOff", l_oParapet.transform);
            l_oParapetButton.gameObject.AddComponent<ParapetButton>().parapet = l_bParapet;
            l_oParapet.gameObjectsToActivate.Add(l_oParapetButton.gameObject);
            l_oDeactivateOnBays.componentsToDeactivate.Add(l_oParapetButton);
        }
        // The length slider gets its own field. The height and width sliders go into the general
        // list, along with the step buttons and the slope button.
        l_oDeactivateOnBays.lengthSlider = l_oLengthSlider;
        l_oDeactivateOnBays.componentsToDeactivate.AddRange(new MonoBehaviour[] { l_oHeight.buttonUp, l_oHeight.buttonDown,
            l_oLength.buttonUp, l_oLength.buttonDown, l_oWidthUp, l_oWidthDown, l_oSlopeButton, l_oHeightSlider, l_oWidthSlider });

        // Configuration screen: the surface panel opened in surface mode, and its quit button.
        var l_oConfiguration = Add<ConfigurationTabs>("ConfigurationTabs", l_rUI);
        var l_oSurfacePanel = Add<OpenWithAnimationOnSurfaceMode>("SurfacePanel", l_oConfiguration.transform);
        // The opening duration and the clip length are both 0.5.
        l_oSurfacePanel.openingDuration = 0.5f;
        l_oSurfacePanel.gameObject.AddComponent<Animation>().clip = Clip("SurfacePanelOpening", 0.5f);
        Transform l_rSurfacePanel = l_oSurfacePanel.transform;
        var l_oIconsGroup = Add<AccessoryIconsGroup>("AccessoryIconsGroup", l_rSurfacePanel);
        l_oIconsGroup.groupNameTextMesh = Text("AccessoryGroupName", l_oIconsGroup.transform, "");
        var l_oIconModel = Add<AccessoryIcon>("AccessoryIcon", l_oIconsGroup.transform);
        // The icon's scale transform is its image quad, and the icon size is 0.8.
        l_oIconModel.iconScale = Quad("AccessoryIconImage", l_oIconModel.transform).transform;
        l_oIconModel.accessoryNameTextMesh = Text("AccessoryIconName", l_oIconModel.transform, "");
        l_oIconModel.draggableObjectIcon = l_oIconModel.gameObject.AddComponent<DraggableObjectIcon>();
        l_oIconModel.size = 0.8f;
        // This icon is the group's model, and the group is in turn the model for
        // CreateAccessoryIconsGroupsOnSurfaceMode below.
        l_oIconsGroup.accessoryIconModel = l_oIconModel;
        Add<AccessoryPositionAndSize>("AccessoryPositionAndSize", l_rSurfacePanel);
        var l_oAlignement = Add<BayCoordinatesLabelsAlignement>("BayCoordinatesLabelsAlignement", l_rSurfacePanel);
        // Text returns the gkTextMeshColor, so the BayCoordinatesLabel added beside it finds that
        // same component through GetComponent.
        var l_oBayLabel = Text("BayCoordinatesLabel", l_rSurfacePanel, "").gameObject.AddComponent<BayCoordinatesLabel>();
        l_oBayLabel.valueLabelTextMesh = l_oBayLabel.GetComponent<gkTextMeshColor>();
        l_oBayLabel.cameraComponent = l_oCamera;
        var l_oIconsGroups = Add<CreateAccessoryIconsGroupsOnSurfaceMode>("AccessoryIconsGroups", l_rSurfacePanel);
        l_oIconsGroups.accessoryIconsGroupModel = l_oIconsGroup;
        // The same array serves two groups, but Group copies it into a new list for each
        // accessory, so no two definitions share a list.
        var l_eWalls = new[] { ESurfaceType.EndWall, ESurfaceType.SideWall };
        // Doors and windows may go on end walls and side walls; the skylight may go on the roof
        // only.
        l_oIconsGroups.accessoryGroups.AddRange(new[] {
            Group("Doors", l_eWalls, "SingleDoor", "DoubleDoor", "SectionalDoor"),
            Group("Windows", l_eWalls, "Window", "WindowRow", "Louvre"),
            Group("Skylight", new[] { ESurfaceType.Roof }, "Skylight") });
        var l_oBayLabels = Add<CreateBayCoordinatesLabelsOnSurfaceMode>("BayCoordinatesLabels", l_rSurfacePanel);
        // The creator gets both the label model and the alignment component.
        l_oBayLabels.bayCoordinatesLabelModel = l_oBayLabel;
        l_oBayLabels.bayCoordinatesLabelsAlignement = l_oAlignement;
        var l_oQuit = Add<ButtonQuitSurfaceEdition>("ButtonQuitSurfaceEdition", l_oConfiguration.transform);
        // The quit button is a child of ButtonQuitSurfaceEdition, which holds it by reference.
        l_oQuit.button = Button("QuitSurfaceEditionButton", l_oQuit.transform);

        // Storage.
        var l_oStorage = Add<ProjectStorage>("ProjectStorage", null);
        Transform l_rStorage = l_oStorage.transform;
        var l_oStoreShape = Add<Storage_BuildingShapeAndDimensions>("Storage_BuildingShapeAndDimensions", l_rStorage);
        // Storage handlers that need scene objects get them directly: the slope button and the
        // length slider here, then the surface colours, category tabs, country list and the two
        // recorded fields.
        l_oStoreShape.selectSlopeButton = l_oSelectSlope;
        l_oStoreShape.lengthSlider = l_oLengthSlider;
        var l_oStoreColors = Add<Storage_BuildingSurfaceColors>("Storage_BuildingSurfaceColors", l_rStorage);
        l_oStoreColors.buildingSurfaceColors = l_oSurfaceColors;
        var l_oStoreCompletion = Add<Storage_ModeCategoryCompletion>("Storage_ModeCategoryCompletion", l_rStorage);
        l_oStoreCompletion.projectCategoryTabs = l_oTabs;
        var l_oStoreCountry = Add<Storage_BuildingLocationCountryCode>("Storage_BuildingLocationCountryCode", l_rStorage);
        l_oStoreCountry.countryDropdownList = l_oCountries;
        var l_oStoreFields = Add<Storage_Fields>("Storage_Fields", l_rStorage);
        // Each reference pairs one fieldID with one control: ProjectDescription with the text
        // field and Insulation with the check box.
        l_oStoreFields.fields.Add(new RecordableField_Reference { fieldID = "ProjectDescription", textField = l_oDescription });
        l_oStoreFields.fields.Add(new RecordableField_Reference { fieldID = "Insulation", checkBox = l_oInsulation });
        // Loading applies the size category before the dimensions it allows.
        l_oStorage.storageHandlers.AddRange(new StorageHandler[] {
            Add<Storage_Version>("Storage_Version", l_rStorage),
            Add<Storage_ProjectPlatform>("Storage_ProjectPlatform", l_rStorage),
            Add<Storage_ProjectDateTime>("Storage_ProjectDateTime", l_rStorage),
            Add<Storage_ProjectInfos>("Storage_ProjectInfos", l_rStorage),
            Add<Storage_SizeCategory>("Storage_SizeCategory", l_rStorage),
            l_oStoreShape, l_oStoreColors, l_oStoreCompletion, l_oStoreCountry, l_oStoreFields,
            Add<Storage_Accessories>("Storage_Accessories", l_rStorage) });
    }
    #endregion

    #region Building blocks
    /// <summary>A new GameObject named a_oName under a_rParent, holding a new T.</summary>
    static T Add<T>(string a_oName, Transform a_rParent) where T : Component
    {
        // With a null parent, the GameObject stays at the root.
        var l_oGameObject = new GameObject(a_oName);
        l_oGameObject.transform.parent = a_rParent;
        return l_oGameObject.AddComponent<T>();
    }

    static AnimationClip Clip(string a_oName, float a_fLength)
    {
        // The clip holds only a name and a length, with no curves.
        return new AnimationClip { name = a_oName, length = a_fLength };
    }

    static Renderer Quad(string a_oName, Transform a_rParent)
    {
        // Only a MeshRenderer, with no mesh and no material, so show reports it at alpha 1 until a
        // material is set.
        return Add<MeshRenderer>(a_oName, a_rParent);
    }

    static gkTextMeshColor Text(string a_oName, Transform a_rParent, string a_oText)
    {
        // Every text gets characterSize 0.1. The gkTextMeshColor is returned, and its TextMesh can
        // be reached with GetComponent.
        var l_oTextMesh = Add<TextMesh>(a_oName, a_rParent);
        l_oTextMesh.text = a_oText;
        l_oTextMesh.characterSize = 0.1f;
        return l_oTextMesh.gameObject.AddComponent<gkTextMeshColor>();
    }

    static gkButton Button(string a_oName, Transform a_rParent)
    {
        var l_oButton = Add<gkButton>(a_oName, a_rParent);
        // Each button also gets a bare MeshRenderer, so show lists it as a renderer as well.
        l_oButton.gameObject.AddComponent<MeshRenderer>();
        return l_oButton;
    }

    /// <summary>A button whose colour turns to the lock colour at the dimension's limit; with a
    /// dimension type, it also steps that dimension when the category gives it a range.</summary>
    static gkButton DimensionButton(string a_oName, Transform a_rParent, EDimensionType? a_eIncremented, float a_fIncrement, out ButtonLockRenderer a_rLockRenderer)
    {
        var l_oButton = Button(a_oName, a_rParent);
        var l_oButtonRenderer = l_oButton.gameObject.AddComponent<gkButtonRenderer_VertexColor>();
        // The vertex-colour renderer and its gkVertexColor live on the button's own GameObject,
        // and the lock renderer is given that renderer.
        l_oButtonRenderer.buttonVertexColor = l_oButton.gameObject.AddComponent<gkVertexColor>();
        a_rLockRenderer = l_oButton.gameObject.AddComponent<ButtonLockRenderer>();
        a_rLockRenderer.buttonRenderer_VertexColor = l_oButtonRenderer;
        // Half grey at half alpha.
        a_rLockRenderer.lockColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        // The pattern matches only when the nullable has a value, so a null type adds no increment
        // component.
        if (a_eIncremented is EDimensionType l_eDimension)
        {
            var l_oIncrement = l_oButton.gameObject.AddComponent<IncrementBuildingDimensionButton>();
            l_oIncrement.dimensionType = l_eDimension;
            l_oIncrement.increment = a_fIncrement;
        }
        return l_oButton;
    }

    static BuildingDimensionSlider Slider(string a_oName, Transform a_rParent, EDimensionType a_eDimension, ButtonLockRenderer a_rUpLock, ButtonLockRenderer a_rDownLock)
    {
        var l_oSlider = Add<BuildingDimensionSlider>(a_oName, a_rParent);
        l_oSlider.dimensionType = a_eDimension;
        // global:: is needed because inside Scenes the name Slider means this method;
        // global::Slider is the component type.
        l_oSlider.slider = Add<global::Slider>(a_oName + "Bar", l_oSlider.transform);
        l_oSlider.buttonUp_LockRenderer = a_rUpLock;
        l_oSlider.buttonDown_LockRenderer = a_rDownLock;
        return l_oSlider;
    }

    static void Arrow(string a_oName, EDimensionType a_eDimension, Transform a_rParent, Quaternion a_oRotation)
    {
        var l_oArrow = Add<DimensionVisualisationMesh>(a_oName, a_rParent);
        Transform l_rArrow = l_oArrow.transform;
        l_rArrow.localRotation = a_oRotation;
        // The heads, body, value text and begin corner are all children of the arrow, and the
        // arrow's own transform serves as both localTransform and scaleTransform.
        l_oArrow.arrowHeadStart = Quad(a_oName + "HeadStart", l_rArrow).transform;
        l_oArrow.arrowHeadEnd = Quad(a_oName + "HeadEnd", l_rArrow).transform;
        l_oArrow.arrowBody = Quad(a_oName + "Body", l_rArrow).transform;
        l_oArrow.beginCorner = new GameObject(a_oName + "BeginCorner").transform;
        l_oArrow.beginCorner.parent = l_rArrow;
        l_oArrow.valueText = Text(a_oName + "Value", l_rArrow, "");
        l_oArrow.valueLabel = l_oArrow.valueText.transform;
        l_oArrow.localTransform = l_rArrow;
        l_oArrow.scaleTransform = l_rArrow;
        l_oArrow.parameters.dimensionType = a_eDimension;
        // Body thickness 0.1, head thickness 0.4, border offset 1 and label offset 0.5 are the
        // same for all three arrows; only the dimension type differs.
        l_oArrow.parameters.arrowBodyThickness = 0.1f;
        l_oArrow.parameters.arrowHeadThickness = 0.4f;
        l_oArrow.parameters.arrowOffsetFromBorder = 1f;
        l_oArrow.parameters.valueLabelOffset = 0.5f;
    }

    /// <summary>An accessory group whose accessories may be placed on those surface types.</summary>
    static AccessoryGroup Group(string a_oName, ESurfaceType[] a_eSurfaceTypes, params string[] a_oAccessoryNames)
    {
        var l_oGroup = new AccessoryGroup { groupName = a_oName };
        // Each name in the params list becomes one definition that shares the group's surface
        // types.
        foreach (string l_oAccessoryName in a_oAccessoryNames)
            l_oGroup.accessoriesDefinitions.Add(new AccessoryDefinition { accessoryName = l_oAccessoryName, surfaceTypes = new List<ESurfaceType>(a_eSurfaceTypes) });
        return l_oGroup;
    }

    /// <summary>Adds a ModeCategoryActivator that shows the GameObject only in that category.</summary>
    static GameObject ShownIn(GameObject a_rGameObject, EModeCategory a_eCategory)
    {
        var l_oActivator = a_rGameObject.AddComponent<ModeCategoryActivator>();
        // The default is inactive and the one override sets active to true, so every category
        // other than the given one falls back to inactive. The same GameObject is returned so the
        // call can sit inside a larger expression.
        l_oActivator.defaultOverride.active = false;
        l_oActivator.overrideByCategory = new[] { new ModeCategoryActivator.OverrideByCategory {
            modeCategory = a_eCategory, activationOverride = new ModeCategoryActivator.Override { active = true } } };
        return a_rGameObject;
    }
    #endregion
}
