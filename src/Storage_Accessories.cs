/*
 * Copies AccessoryLayer's accessory saves into the project data before save, and assigns the
 * loaded list back after load.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/Storage_BuildingShapeAndDimensions")]
public class Storage_Accessories : StorageHandlerGeneric<ProjectData_Accessories> {
    protected override void BeforeSave(ProjectData_Accessories a_rProjectData) {
        // Clearing first keeps entries from an earlier save out of the list.
        a_rProjectData.accessories.Clear();
        a_rProjectData.accessories.AddRange(AccessoryLayer.Instance.AccessorySaves);
    }

    protected override void AfterLoad(ProjectData_Accessories a_rProjectData) {
        AccessoryLayer.Instance.AccessorySaves = a_rProjectData.accessories;
    }
}
