/*
 * Up and down buttons that step the building's Length by increment, clamp it to the selected size
 * category's lengthMin and lengthMax, and set a button's lock color once the length reaches that
 * button's end. The lock colors are updated only on a click here, not on category changes.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/ChangeLengthButtons")]
public class ChangeLengthButtons : MonoBehaviour
{
    public gkButton buttonUp, buttonDown;
    public ButtonLockRenderer buttonUp_LockRenderer, buttonDown_LockRenderer;
    public float increment = 0.01f;


    //=========================================================================================
    void Awake()
    {
        buttonUp.onClick += OnUp;
        buttonDown.onClick += OnDown;
    }

    //=========================================================================================
    void OnDestroy()
    {
        buttonUp.onClick -= OnUp;
        buttonDown.onClick -= OnDown;
    }
    //=========================================================================================
    void OnUp()
    {
        IncrementLength(true);
    }

    //=========================================================================================
    void OnDown()
    {
        IncrementLength(false);
    }

    private void IncrementLength(bool a_bUp)
    {
        BuildingShapeAndDimensions lBuildingShapeAndDimensions = BuildingShapeAndDimensions.Instance;
        SizeCategoryParameters lSizeCategory = SizeCategory.Instance.SelectedSizeCategoryParameters;

        // Reads lengthMin and lengthMax directly and does not check whether the category uses a
        // range for length.
        float lMin = lSizeCategory.lengthMin;
        float lMax = lSizeCategory.lengthMax;

        float lLength = lBuildingShapeAndDimensions.Length;
        if (a_bUp)
            lLength += increment;
        else
            lLength -= increment;

        // Clamps after stepping. With min 10, max 20 and increment 0.01, a length of 19.995 goes
        // up to 20.005 and is clamped to 20, which then locks the up button.
        lLength = Mathf.Clamp(lLength, lMin, lMax);
        lBuildingShapeAndDimensions.Length = lLength;

        if (lLength >= lMax)
            buttonUp_LockRenderer.LockColor(true);
        else
            buttonUp_LockRenderer.LockColor(false);

        if (lLength <= lMin)
            buttonDown_LockRenderer.LockColor(true);
        else
            buttonDown_LockRenderer.LockColor(false);

    }
}
