/*
 * Shows this object only while an accessory is selected. Its active state is set from the
 * selection manager when it wakes, then kept in step through the onSelect event. The subscription
 * runs from Awake to OnDestroy, not OnEnable to OnDisable, so the handler still receives events
 * while the object is hidden, and that is what lets it reappear.
 */
using UnityEngine ;


/// <summary>
/// AccessoryPositionAndSize
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/SurfaceInspector/AccessoryPositionAndSize/AccessoryPositionAndSize")]
public class AccessoryPositionAndSize : MonoBehaviour
{
    private void Awake()
    {
        // Start displayed or not
        OnAccessorySelect(AccessorySelectionManager.Instance.IsThereAnAccessorySelected) ;        
        // Register
        AccessorySelectionManager.Instance.accessorySelection.onSelect += OnAccessorySelect ;
    }

    private void OnDestroy()
    {
        // Deregister
        AccessorySelectionManager.Instance.accessorySelection.onSelect -= OnAccessorySelect ;
    }

    private void OnAccessorySelect(bool a_bSelect)
    {
        Active(a_bSelect) ;
    }

    private void Active(bool a_bActive)
    {
        gameObject.SetActive(a_bActive) ;        
    }
}
