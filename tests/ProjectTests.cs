/*
 * Exercises project persistence end to end. A scene built by World.Configurator is filled through
 * its widgets and singletons, saved through ProjectStorage, reloaded into a fresh scene and
 * compared value by value, then renamed, exported to a temporary file, imported and deleted. The
 * other tests work on ProjectFileSystem directly over PlayerPrefs, check name generation against a
 * fixed list, load hand-written partial XML and confirm that unknown names throw. Most tests call
 * World.Configurator first. Several compare against the "Workshop" template, whose length of 15 is
 * the baseline.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Projects saved, listed, loaded, renamed, imported and deleted through ProjectStorage.</summary>
public class ProjectTests
{
    /// <summary>
    /// A property rather than a field, so each use looks the object up again through World.Get,
    /// including after World.Configurator has rebuilt the scene.
    /// </summary>
    static ProjectStorage Storage { get { return World.Get<ProjectStorage>(); } }
    static BuildingShapeAndDimensions Shape { get { return BuildingShapeAndDimensions.Instance; } }

    /// <summary>
    /// Casts the named handler's serialisable data with as, which yields null when the data is of
    /// another type. A wrong T therefore shows up as a NullReferenceException when the caller reads
    /// a field, not as a cast error.
    /// </summary>
    static T Data<T>(string a_oHandler) where T : class
    {
        return World.Get<StorageHandler>(a_oHandler).GetSerializableData() as T;
    }

    [Fact]
    public void AProjectStartedFromTheTemplateIsSavedListedAndComesBackInAFreshScene()
    {
        World.Configurator(EModeCategory.Location);
        // The true argument loads a template rather than a saved project; the unknown-template
        // case below throws with it. The asserts that follow pin the template's name and length as
        // the starting point.
        Storage.LoadProject("Workshop", true);
        Assert.Equal("Workshop", ProjectInfos.Instance.ProjectName);
        Assert.Equal(15f, Shape.Length);

        // The generated name must be absent from the saved names, as the next line checks, so
        // leftovers from earlier runs cannot clash with it.
        string l_oName = ProjectStorage.GenerateValidProjectName("Proj Hay Barn");
        Assert.DoesNotContain(l_oName, ProjectStorage.GetAllProjectNames());
        ProjectInfos.Instance.ProjectName = l_oName;
        // Every value set from here to the accessory has a matching assert after the reload, so a
        // setting that is not saved or not restored fails there.
        World.Get<DropdownList>("CountryDropdownList").SelectedItemName = "Austria";
        World.Get<TextField>("ProjectDescriptionField").Text = "Hay store";
        World.Get<CheckBox>("InsulationCheckBox").Check = true;
        World.Get<ModeManager>().LaunchModeCategory(EModeCategory.Dimensions);
        SizeCategory.Instance.SelectSizeCategory(ESizeCategory.M);
        World.Click("LengthButtonUp");
        World.Click("LengthButtonUp");
        World.Click("SelectSlopeButton");
        BuildingSurfaceColors.Instance.ColorValueIndices = new List<int> { 1, 2, 3 };
        World.Get<ModeManager>().LaunchModeCategory(EModeCategory.Configuration);
        // The door is added at local (2, 1) on the front wall and comes back after loading as an
        // AccessorySave with x 2 and y 1 on ESurface.Front.
        Accessory l_rDoor = new GameObject("ProjDoor").AddComponent<Accessory>();
        l_rDoor.accessoryName = "Door";
        l_rDoor.transform.localPosition = new Vector3(2f, 1f, 0f);
        BuildingSurfaces.Instance.GetSurface(ESurface.Front).Accessories.AddAccessory(l_rDoor);
        // The dimensions are captured after all the edits, so the reload check does not depend on
        // the step of the length buttons. Only the width of 12 for size category M is pinned.
        float l_fWidth = Shape.Width, l_fLength = Shape.Length, l_fHeight = Shape.Height, l_fSlope = Shape.RoofSlope;
        Assert.Equal(12f, l_fWidth);

        string l_oFile = ProjectFileSystem.GenerateUniqueFileName();
        // Taken before SaveProject, so the stored timestamp checked after the reload must fall
        // between two seconds before this moment and the time of that check.
        DateTime l_oSaveTime = DateTime.Now;
        Storage.SaveProject(l_oFile);
        Assert.Contains(l_oName, ProjectStorage.GetAllProjectNames());
        // Once the project is saved, its own name counts as taken, so asking for a valid name must
        // return a different one.
        Assert.NotEqual(l_oName, ProjectStorage.GenerateValidProjectName(l_oName));

        // A bare reset, so every value asserted after the next load can only have come from the
        // saved file.
        World.Configurator();
        Storage.LoadProject(l_oFile);
        Assert.Equal(l_oName, ProjectInfos.Instance.ProjectName);
        Assert.Equal(ESizeCategory.M, SizeCategory.Instance.SelectedSizeCategory);
        Assert.Equal(new[] { l_fWidth, l_fLength, l_fHeight, l_fSlope }, new[] { Shape.Width, Shape.Length, Shape.Height, Shape.RoofSlope });
        Assert.Equal(1, World.Get<SelectSlopeButton>("SelectSlopeButton").SlopeIndex);
        Assert.Equal(new List<int> { 1, 2, 3 }, BuildingSurfaceColors.Instance.ColorValueIndices);
        // The reached category unlocks tabs up to Configuration: its tab is enabled, Structure's
        // is not, and the earlier SubSurface tab still switches the mode.
        Assert.Equal(EModeCategory.Configuration, World.Get<ProjectCategoryTabs>().LastUnlockedModeCategory);
        Assert.True(World.Get<gkButton>("Tab_Configuration").enabled);
        Assert.False(World.Get<gkButton>("Tab_Structure").enabled);
        World.Click("Tab_SubSurface");
        Assert.Equal(EModeCategory.SubSurface, World.Get<ModeManager>().ModeCategory);
        Assert.Equal("Hay store", World.Get<TextField>("ProjectDescriptionField").Text);
        Assert.True(World.Get<CheckBox>("InsulationCheckBox").Check);
        AccessorySave l_oDoor = Assert.Single(AccessoryLayer.Instance.AccessorySaves);
        Assert.Equal(("Door", ESurface.Front, 2f, 1f), (l_oDoor.accessoryName, l_oDoor.surface, l_oDoor.x, l_oDoor.y));
        // Version, platform and save time are not set by the test; the save fills their storage
        // handlers on its own.
        Assert.Equal(Parameters_VersionInfos.Instance.VersionNumber, Data<ProjectData_Version>("Storage_Version").versionNumber);
        Assert.Equal(Application.platform.ToString(), Data<ProjectData_ProjectPlatform>("Storage_ProjectPlatform").platform);
        Assert.InRange(DateTime.Parse(Data<ProjectData_ProjectDateTime>("Storage_ProjectDateTime").dateTime), l_oSaveTime.AddSeconds(-2), DateTime.Now);

        string l_oRenamed = ProjectFileSystem.GenerateUniqueFileName();
        // Renaming moves the entry in the index: the old path disappears, and the project name
        // read from the new path is unchanged.
        ProjectFileSystem.RenameProjectFile(l_oFile, l_oRenamed);
        Assert.DoesNotContain(l_oFile, ProjectFileSystem.GetAllProjectFilePaths());
        Assert.Equal(l_oName, ProjectStorage.GetProjectName(l_oRenamed));

        string l_oExport = Path.Combine(Path.GetTempPath(), "proj-" + Guid.NewGuid() + ".xml");
        File.WriteAllText(l_oExport, ProjectFileSystem.Read(l_oRenamed, false));
        // The export is a plain file holding the stored text. Import copies it into storage under
        // a path of its own, so the temporary file can be deleted before loading.
        string l_oImported = ProjectFileSystem.Import(l_oExport);
        File.Delete(l_oExport);
        Assert.Contains(l_oImported, ProjectFileSystem.GetAllProjectFilePaths());
        World.Configurator();
        Storage.LoadProject(l_oImported);
        Assert.Equal((l_oName, l_fLength), (ProjectInfos.Instance.ProjectName, Shape.Length));

        // Both copies carry the same project name, so the name leaves the list only once both are
        // deleted.
        Storage.DeleteProject(l_oRenamed);
        Storage.DeleteProject(l_oImported);
        Assert.DoesNotContain(l_oName, ProjectStorage.GetAllProjectNames());
        // The country chosen in the Location screen is saved as its ISO code.
        Assert.Equal("AT", Data<ProjectData_BuildingLocationCountryCode>("Storage_BuildingLocationCountryCode").countryCode);
    }

    [Fact]
    public void AClashingNameGetsOneMoreThanTheHighestIndexOfItsBase()
    {
        // Name matching ignores case and a trailing number; "Houseboat 40" has a different base
        // and never counts.
        List<string> l_oNames = new List<string> { "House", "house 12", "House 3", "Houseboat 40", "Barn", "Route 66", "Project 1" };
        // "House 3" clashes, so the base "House" gets one more than its highest index across
        // "House", "house 12" and "House 3": 12 + 1 gives 13.
        Assert.Equal("House 13", ProjectFileSystem.GenerateValidName("House 3", l_oNames));
        // The input's own casing is kept for the base, and the index still comes from the
        // lower-case "house 12".
        Assert.Equal("HOUSE 13", ProjectFileSystem.GenerateValidName("HOUSE", l_oNames));
        // Trailing spaces are trimmed before matching. "Barn" is taken with no index, which counts
        // as 0, so the result is "Barn 1".
        Assert.Equal("Barn 1", ProjectFileSystem.GenerateValidName("Barn  ", l_oNames));
        Assert.Equal("Route 67", ProjectFileSystem.GenerateValidName("Route 66", l_oNames));
        // A name that is free after trimming comes back trimmed and without an index.
        Assert.Equal("Shed", ProjectFileSystem.GenerateValidName("Shed ", l_oNames));
        // "House 4" is itself unused, so it is kept even though its base has higher indices.
        Assert.Equal("House 4", ProjectFileSystem.GenerateValidName("House 4", l_oNames));
        // A blank name falls back to the base "Project", which clashes with "Project 1" and
        // becomes "Project 2".
        Assert.Equal("Project 2", ProjectFileSystem.GenerateValidName("  ", l_oNames));
    }

    [Fact]
    public void TheIndexListsEachProjectOnceAndFollowsWritesDeletesAndRenames()
    {
        World.Configurator();
        // The index lives in PlayerPrefs under "ProjectFilePaths". It is emptied here so that only
        // this test's files are listed, and the finally block restores it whatever happens.
        string l_oIndex = PlayerPrefs.GetString("ProjectFilePaths");
        PlayerPrefs.SetString("ProjectFilePaths", string.Empty);
        try
        {
            // Non-ASCII letters, quotes, a newline and 5000 extra characters check that the stored
            // text comes back exactly as written.
            string l_oText = "<x>Épület – 12 m² \"hall\"\n" + new string('a', 5000) + "</x>";
            ProjectFileSystem.Write("Proj A", "first");
            // Writing the same path twice keeps one index entry, and the second text replaces the
            // first.
            ProjectFileSystem.Write("Proj A", l_oText);
            ProjectFileSystem.Write("Proj B", "b");
            Assert.Equal(new[] { "Proj A", "Proj B" }, ProjectFileSystem.GetAllProjectFilePaths());
            Assert.Equal(l_oText, ProjectFileSystem.Read("Proj A", false));

            // Destroying a path that was never written changes nothing and does not throw.
            ProjectFileSystem.DestroyProjectFile("Proj Z");
            // Paths are also PlayerPrefs keys. Renaming swaps the index entry and removes the old
            // key, and the text moves over unchanged.
            ProjectFileSystem.RenameProjectFile("Proj A", "Proj C");
            Assert.Equal(new[] { "Proj B", "Proj C" }, ProjectFileSystem.GetAllProjectFilePaths());
            Assert.Equal(l_oText, ProjectFileSystem.Read("Proj C", false));
            Assert.False(PlayerPrefs.HasKey("Proj A"));
            // Renaming a file onto its own name must not lose its text.
            ProjectFileSystem.RenameProjectFile("Proj C", "Proj C");
            Assert.Equal(l_oText, ProjectFileSystem.Read("Proj C", false));

            ProjectFileSystem.DestroyProjectFile("Proj B");
            ProjectFileSystem.DestroyProjectFile("Proj C");
            Assert.False(PlayerPrefs.HasKey("Proj C"));
            Assert.Empty(ProjectFileSystem.GetAllProjectFilePaths());
            // With the index empty, no project names are listed either.
            Assert.Empty(ProjectStorage.GetAllProjectNames());
        }
        finally
        {
            PlayerPrefs.SetString("ProjectFilePaths", l_oIndex);
        }
    }

    [Fact]
    public void AFieldMissingFromTheSaveOrOfAnotherKindFallsBackToItsDefault()
    {
        World.Configurator();
        TextField l_rText = World.Get<TextField>("ProjectDescriptionField");
        CheckBox l_rCheck = World.Get<CheckBox>("InsulationCheckBox");
        DropdownList l_rDropdown = new GameObject("ProjDropdown").AddComponent<DropdownList>();
        l_rDropdown.itemNames.AddRange(new[] { "Red", "Blue" });
        // The scene's recordable fields, plus a dropdown under "Colour" and an entry with no
        // widget at all.
        List<RecordableField_Reference> l_oFields = new List<RecordableField_Reference>(World.Get<Storage_Fields>().fields) {
            new RecordableField_Reference { fieldID = "Colour", dropDownList = l_rDropdown },
            new RecordableField_Reference { fieldID = "NoWidget" } };

        ProjectData_Fields l_oData = new ProjectData_Fields();
        l_rDropdown.SelectedItemName = "Blue";
        l_oData.SaveFrom(l_oFields);
        // Saving writes one description per field that has a widget, in list order. "NoWidget" is
        // skipped, and the scene's fields turn out to be ProjectDescription and Insulation.
        Assert.Equal(new[] { "ProjectDescription", "Insulation", "Colour" }, l_oData.fields.ConvertAll(f => f.fieldID));
        l_rDropdown.SelectedItemName = "Red";
        l_rCheck.Check = true;
        // Removing index 1 drops the Insulation entry. On load the dropdown goes back to its saved
        // "Blue", while the checkbox, with nothing saved, is reset to unchecked instead of keeping
        // its current true.
        l_oData.fields.RemoveAt(1);
        l_oData.LoadTo(l_oFields);
        Assert.Equal("Blue", l_rDropdown.SelectedItemName);
        Assert.False(l_rCheck.Check);

        l_rText.Text = "Hay store";
        // A checkbox description under the text field's ID, a colour absent from the dropdown's
        // items, and an ID no field has.
        l_oData.fields = new List<RecordableField_Description> {
            new RecordableCheckBox_Description { fieldID = "ProjectDescription", check = true },
            new RecordableDropDownList_Description { fieldID = "Colour", selectedItemName = "Green" },
            new RecordableTextField_Description { fieldID = "Gone", text = "x" } };
        l_oData.LoadTo(l_oFields);
        // A description of the wrong kind resets the text field to empty, the unknown colour
        // leaves the dropdown with no selection, and "Gone" is ignored.
        Assert.Equal(string.Empty, l_rText.Text);
        Assert.Equal(string.Empty, l_rDropdown.SelectedItemName);
    }

    [Fact]
    public void AnOlderPartialProjectLoadsWhatItHoldsAndClampsTheReachedCategory()
    {
        World.Configurator();
        string l_oFile = ProjectFileSystem.GenerateUniqueFileName();
        // The returned string is the saved text. A fresh scene records Location as its last
        // unlocked category.
        string l_oSaved = Storage.SaveProject(l_oFile, "", true);
        Assert.Contains("<lastUnlockedModeCategory>Location</lastUnlockedModeCategory>", l_oSaved);
        // Loading the template sets a length of 15. The partial file below holds no dimensions, so
        // that length must survive its load.
        Storage.LoadProject("Workshop", true);

        // Only version, project name and a completion of Splash are present; every other section
        // is absent.
        ProjectFileSystem.Write(l_oFile, "<ArrayOfAnyType xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
            + "<anyType xsi:type=\"ProjectData_Version\"><versionNumber>0.1</versionNumber></anyType>"
            + "<anyType xsi:type=\"ProjectData_ProjectInfos\"><projectName>Proj Old</projectName></anyType>"
            + "<anyType xsi:type=\"ProjectData_ModeCategoryCompletion\"><lastUnlockedModeCategory>Splash</lastUnlockedModeCategory></anyType>"
            + "</ArrayOfAnyType>");
        Storage.LoadProject(l_oFile);
        Assert.Equal("Proj Old", ProjectInfos.Instance.ProjectName);
        Assert.Equal("0.1", Data<ProjectData_Version>("Storage_Version").versionNumber);
        // Splash lies before Location, and the reached category is raised to Location on load.
        Assert.Equal(EModeCategory.Location, World.Get<ProjectCategoryTabs>().LastUnlockedModeCategory);
        Assert.Equal(15f, Shape.Length);
        Storage.DeleteProject(l_oFile);
    }

    [Fact]
    public void AnUnknownProjectOrTemplateFailsToLoadAndChangesNothing()
    {
        World.Configurator();
        Storage.LoadProject("Workshop", true);
        string[] l_oPaths = ProjectFileSystem.GetAllProjectFilePaths();

        // A missing saved project and a missing template both throw.
        Assert.ThrowsAny<Exception>(() => Storage.LoadProject("Proj never saved"));
        Assert.ThrowsAny<Exception>(() => Storage.LoadProject("Proj no template", true));
        // Deleting a project that does not exist does not throw.
        Storage.DeleteProject("Proj never saved");
        // The failed loads leave the loaded template and the file index exactly as they were.
        Assert.Equal(("Workshop", 15f), (ProjectInfos.Instance.ProjectName, Shape.Length));
        Assert.Equal(l_oPaths, ProjectFileSystem.GetAllProjectFilePaths());
    }
}
