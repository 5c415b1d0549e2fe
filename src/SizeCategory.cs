using System;
using UnityEngine;

/// <summary>
/// Scene singleton holding the selected size category. It starts on the serialized category, so
/// its parameters can be read from the first frame.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/SizeCategory/SizeCategory")]
public class SizeCategory : MonoBehaviour
{
    public Action onSizeCategorySelection;
    public ESizeCategory startingSizeCategory = ESizeCategory.S;

    private static SizeCategory ms_oInstance;
    private ESizeCategory m_eSelectedSizeCategory;

    #region Singleton access
    public static SizeCategory Instance { get { return ms_oInstance; } }
    #endregion

    public ESizeCategory SelectedSizeCategory { get { return m_eSelectedSizeCategory; } }

    /// <summary>
    /// Null when the category is missing from the loaded parameters.
    /// </summary>
    public SizeCategoryParameters SelectedSizeCategoryParameters
    {
        get
        {
            SizeCategoryParameters l_rSizeCategoryParameters;
            Parameters_SizeCategories.Instance.TryGetSizeCategoryParameters(m_eSelectedSizeCategory, out l_rSizeCategoryParameters);
            return l_rSizeCategoryParameters;
        }
    }

    /// <summary>
    /// Listeners are told even when the category does not change.
    /// </summary>
    public void SelectSizeCategory(ESizeCategory a_eSizeCategory)
    {
        m_eSelectedSizeCategory = a_eSizeCategory;

        if (onSizeCategorySelection != null)
            onSizeCategorySelection();
    }

    #region MonoBehaviour interface
    private void Awake()
    {
        if (ms_oInstance == null)
        {
            ms_oInstance = this;
        }
        else
        {
            Debug.LogWarning("A singleton can only be instantiated once!");
            Destroy(gameObject);
            return;
        }

        m_eSelectedSizeCategory = startingSizeCategory;
    }
    #endregion
}
