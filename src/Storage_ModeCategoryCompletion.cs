/*
 * Saves and restores the project tabs' last unlocked mode category, clamping it in both
 * directions.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/Storage_BuildingShapeAndDimensions")]
public class Storage_ModeCategoryCompletion : StorageHandlerGeneric<ProjectData_ModeCategoryCompletion> {
    public ProjectCategoryTabs projectCategoryTabs;

    protected override void BeforeSave(ProjectData_ModeCategoryCompletion a_rProjectData) {
        a_rProjectData.lastUnlockedModeCategory = ClampLastUnlockedModeCategory(projectCategoryTabs.LastUnlockedModeCategory);
    }

    protected override void AfterLoad(ProjectData_ModeCategoryCompletion a_rProjectData) {
        projectCategoryTabs.LastUnlockedModeCategory = ClampLastUnlockedModeCategory(a_rProjectData.lastUnlockedModeCategory);
    }

    /// <summary>
    /// Clamps through int to the range from Location to Structure, so an out-of-range value read
    /// from a file is pulled to the nearest end; for example, a value below Location becomes
    /// Location.
    /// </summary>
    private EModeCategory ClampLastUnlockedModeCategory(EModeCategory a_eModeCategory) {
        return (EModeCategory)Mathf.Clamp((int)a_eModeCategory, (int)EModeCategory.Location, (int)EModeCategory.Structure);
    }
}
