using UnityEngine;

/// <summary>
/// Lists the countries of Parameters_Countries in its drop-down list.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/UI/CountryDropdownList")]
public class CountryDropdownList : MonoBehaviour
{
    #region Serializable fields
    public DropdownList dropdownList;
    #endregion

    #region Private methods
    void Start()
    {
        dropdownList.itemNames.Clear();
        dropdownList.itemNames.AddRange(Parameters_Countries.Instance.CountryNames);
    }
    #endregion
}
