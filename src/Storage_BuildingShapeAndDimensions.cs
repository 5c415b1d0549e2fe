/*
 * Saves the building's shape and dimension parameters along with the slope index. On load, it
 * applies them back and tells the length slider about the change.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/Storage_BuildingShapeAndDimensions")]
public class Storage_BuildingShapeAndDimensions : StorageHandlerGeneric<ProjectData_BuildingShapeAndDimensions> {
    public SelectSlopeButton selectSlopeButton;
    public BuildingDimensionSlider lengthSlider;

    protected override void BeforeSave(ProjectData_BuildingShapeAndDimensions a_rProjectData) {
        BuildingShapeAndDimensions.Instance.shapeAndDimensions.CopyTo(a_rProjectData.shapeAndDimensions);
        a_rProjectData.slopeIndex = selectSlopeButton.SlopeIndex;
    }

    protected override void AfterLoad(ProjectData_BuildingShapeAndDimensions a_rProjectData) {
        BuildingShapeAndDimensions.Instance.SetShapeAndDimensions(a_rProjectData.shapeAndDimensions);
        selectSlopeButton.SlopeIndex = a_rProjectData.slopeIndex;
        // Called last, once shape, dimensions and slope have been restored.
        lengthSlider.NotifyExternalLengthChange();
    }
}
