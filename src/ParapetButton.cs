/*
 * Clicking the gkButton on this GameObject sets the building's Parapet to this component's parapet
 * value.
 */
using UnityEngine;

public class ParapetButton : MonoBehaviour
{
    public bool parapet;

    private gkButton button;

    void Start()
    {
        button = GetComponent<gkButton>();
        button.onClick += OnClick;
    }

    void OnDestroy()
    {
        if (button != null)
        {
            button.onClick -= OnClick;
        }
    }

    void OnClick()
    {
        BuildingShapeAndDimensions.Instance.Parapet = parapet;
    }
}
