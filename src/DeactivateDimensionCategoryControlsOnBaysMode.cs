/*
 * While bays mode runs, disables each listed component and locks the length slider's writes to the
 * model. When bays mode ends, it re-enables them and unlocks the slider. It reacts to
 * ModeManager's static bays mode begin and end events.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("PrivozaSmallBuildings/Modes/BaysMode/DeactivateDimensionCategoryControlsOnBaysMode")]
public class DeactivateDimensionCategoryControlsOnBaysMode : MonoBehaviour
{
    public List<MonoBehaviour> componentsToDeactivate;
    public BuildingDimensionSlider lengthSlider;

    //=========================================================================================
    void Awake()
    {
        ModeManager.onBaysModeBegin += OnBayModeBegin;
        ModeManager.onBaysModeEnd += OnBayModeEnd;
    }

    //=========================================================================================
    void OnDestroy()
    {
        ModeManager.onBaysModeBegin -= OnBayModeBegin;
        ModeManager.onBaysModeEnd -= OnBayModeEnd;
    }

    //=========================================================================================
    private void OnBayModeBegin()
    {
        Activate(false);
    }

    //=========================================================================================
    private void OnBayModeEnd()
    {
        Activate(true);
    }

    //=========================================================================================
    private void Activate(bool a_bActive)
    {
        // The slider is locked rather than disabled: BuildingDimensionSlider keeps updating its
        // display but stops changing the length.
        lengthSlider.LockLengthModification = !a_bActive;

        foreach (MonoBehaviour lComp in componentsToDeactivate)
        {
            // Null entries in the list are skipped.
            if (lComp != null)
            {
                lComp.enabled = a_bActive;
            }                
        }
    }
}
