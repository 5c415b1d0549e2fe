/// <summary>
/// Holds the country code that Storage_BuildingLocationCountryCode writes before save; its handler
/// does nothing with it on load.
/// </summary>
public class ProjectData_BuildingLocationCountryCode {
    public string countryCode;
}
