/*
 * Saves the selected size category and, on load, selects it again through
 * SizeCategory.SelectSizeCategory.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/Storage_BuildingShapeAndDimensions")]
public class Storage_SizeCategory : StorageHandlerGeneric<ProjectData_SizeCategory> {
    protected override void BeforeSave(ProjectData_SizeCategory a_rProjectData) {
        a_rProjectData.sizeCategory = SizeCategory.Instance.SelectedSizeCategory;
    }

    protected override void AfterLoad(ProjectData_SizeCategory a_rProjectData) {
        SizeCategory.Instance.SelectSizeCategory(a_rProjectData.sizeCategory);
    }
}
