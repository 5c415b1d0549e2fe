/*
 * Records a code for the dropdown's selected country name at save time; loading leaves the
 * dropdown unchanged.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/Storage_BuildingLocationCountryCode")]
public class Storage_BuildingLocationCountryCode : StorageHandlerGeneric<ProjectData_BuildingLocationCountryCode> {
    public CountryDropdownList countryDropdownList;

    protected override void BeforeSave(ProjectData_BuildingLocationCountryCode a_rProjectData) {
        // Parameters_Countries converts the displayed country name into the stored code.
        a_rProjectData.countryCode = Parameters_Countries.Instance.GetCountryIsoCode2(countryDropdownList.dropdownList.SelectedItemName);
    }

    protected override void AfterLoad(ProjectData_BuildingLocationCountryCode a_rProjectData) { }
}
