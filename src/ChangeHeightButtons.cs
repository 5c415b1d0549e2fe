using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/DiscreteDimensionButton")]
public class ChangeHeightButtons : MonoBehaviour
{
    public int beginHeightIndex = 2;   // index of the default height
    public gkButton buttonUp, buttonDown;
    public ButtonLockRenderer buttonUp_LockRenderer, buttonDown_LockRenderer;

    private int m_iCurrentHeightIndex;


    //=========================================================================================
    void Awake()
    {
        buttonUp.onClick += OnUp;
        buttonDown.onClick += OnDown;
        SizeCategory.Instance.onSizeCategorySelection += OnSizeCategorieSelection;

        // The index is not checked here; UpdateHeight clamps it to the heights list when it is
        // used.
        m_iCurrentHeightIndex = beginHeightIndex;
    }


    //=========================================================================================
    void OnDestroy()
    {
        buttonUp.onClick -= OnUp;
        buttonDown.onClick -= OnDown;
        SizeCategory.Instance.onSizeCategorySelection -= OnSizeCategorieSelection;
    }

    //=========================================================================================
    void OnUp()
    {
        if (!ButtonsNeeded())
            return;

        SelectNextHeight(true);
    }

    //=========================================================================================
    void OnDown()
    {
        if (!ButtonsNeeded())
            return;

        SelectNextHeight(false);
    }

    //=========================================================================================
    void OnSizeCategorieSelection()
    {
        // Categories with ranged height are handled by the slider, so the buttons neither apply
        // nor relock anything.
        if (!ButtonsNeeded())            
            return;

        UpdateHeight();
    }

    /// <summary>
    /// Sélectionne le prochain height pour la SizeCategory courante, puis met à jour le modèle par rapport à ce height
    /// </summary>
    private void SelectNextHeight(bool a_bUp)
    {
        if (a_bUp)
            m_iCurrentHeightIndex++;
        else
            m_iCurrentHeightIndex--;

        UpdateHeight();
    }

    /// <summary>
    /// Met à jour le height du modèle par rapport à la SizeCategory courante, et l'index du height courant
    /// </summary>
    void UpdateHeight()
    {
        List<int> heights = SizeCategory.Instance.SelectedSizeCategoryParameters.heights;

        int heightsCount = heights.Count;
        // An empty height list leaves the height and the lock colours unchanged.
        if (heightsCount <= 0)
            return;

        // Example: with 3 heights and index 5, the index becomes 2 and the last height is used.
        m_iCurrentHeightIndex = Mathf.Clamp(m_iCurrentHeightIndex, 0, heightsCount - 1);
        float height = heights[m_iCurrentHeightIndex];
        BuildingShapeAndDimensions.Instance.Height = height;

        // Lock colours are refreshed each time, so they always follow the current category's list.
        if (m_iCurrentHeightIndex >= heightsCount - 1)
            buttonUp_LockRenderer.LockColor(true);
        else
            buttonUp_LockRenderer.LockColor(false);

        if(m_iCurrentHeightIndex <= 0)
            buttonDown_LockRenderer.LockColor(true);
        else
            buttonDown_LockRenderer.LockColor(false);
    }

    /// <summary>
    /// Indique si les buttons ont une utilité dans la configuration actuelle
    /// </summary>
    bool ButtonsNeeded()
    {
        SizeCategoryParameters lSizeCategory = SizeCategory.Instance.SelectedSizeCategoryParameters;
        // Buttons are used only when height is chosen from the discrete list, not a min/max range.
        return !lSizeCategory.IsDimensionUsingMinMax(EDimensionType.Height);
    }
}
