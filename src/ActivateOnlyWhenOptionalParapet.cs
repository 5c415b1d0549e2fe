/*
 * Shows or hides every object in gameObjectsToActivate according to whether the selected size
 * category's parapet type is OptionalParapet. It subscribes to the size category selection event
 * in Start, unsubscribes in OnDestroy, and re-evaluates on each selection.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/ActivateOnlyWhenOptionalParapet")]
public class ActivateOnlyWhenOptionalParapet : MonoBehaviour
{
    public List<GameObject> gameObjectsToActivate;

    //=========================================================================================
    void Start()
    {
        SizeCategory.Instance.onSizeCategorySelection += OnSizeCategorySelection;
        // Applies the current category once here, because a selection made before Start raised no
        // event for this component.
        OnSizeCategorySelection();
    }

    //=========================================================================================
    void OnDestroy()
    {
        SizeCategory.Instance.onSizeCategorySelection -= OnSizeCategorySelection;
    }

    //=========================================================================================
    void OnSizeCategorySelection()
    {
        // Any other parapet type, such as WithParapet or WithoutParapet, hides the objects.
        Activate(SizeCategory.Instance.SelectedSizeCategoryParameters.parapetType == EParapetType.OptionalParapet);
    }

    //=========================================================================================
    void Activate(bool activate)
    {
        foreach (GameObject gm in gameObjectsToActivate)
        {
            gm.SetActive(activate);
        }
    }
}
