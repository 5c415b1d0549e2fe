/*
 * Saves the surface color value indices and restores them after load, initializing
 * BuildingSurfaceColors before the indices are assigned.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/Storage_BuildingShapeAndDimensions")]
public class Storage_BuildingSurfaceColors : StorageHandlerGeneric<ProjectData_BuildingSurfaceColors> {
    public BuildingSurfaceColors buildingSurfaceColors;

    protected override void BeforeSave(ProjectData_BuildingSurfaceColors a_rProjectData) {
        a_rProjectData.colorValueIndices = buildingSurfaceColors.ColorValueIndices;
    }

    protected override void AfterLoad(ProjectData_BuildingSurfaceColors a_rProjectData) {
        // Initialization comes first so the indices are applied to an initialized component.
        buildingSurfaceColors.DoInitialize();
        buildingSurfaceColors.ColorValueIndices = a_rProjectData.colorValueIndices;
    }
}
