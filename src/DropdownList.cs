using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A drop-down list of item names with at most one selected item.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/UI/DropdownList")]
public class DropdownList : MonoBehaviour
{
    #region Serializable fields
    public List<string> itemNames = new List<string>();
    #endregion

    #region Public methods
    /// <summary>
    /// Empty when nothing is selected. Setting a name that is not in the list clears the selection.
    /// </summary>
    public string SelectedItemName
    {
        get { return m_oSelectedItemName; }
        set { m_oSelectedItemName = itemNames.Contains(value) ? value : string.Empty; }
    }
    #endregion

    #region Private variables
    string m_oSelectedItemName = string.Empty;
    #endregion
}
