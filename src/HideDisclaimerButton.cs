/*
 * Button that fades the disclaimer screen out when clicked; its click handler is added in Awake
 * and removed in OnDestroy.
 */
using UnityEngine ;

[AddComponentMenu("PrivozaSmallBuildings/Modes/StartingMode/HideDisclaimerButton")]
public class HideDisclaimerButton : MonoBehaviour
{
    //--- Public -----------------------------------------------------
    public DisclaimerScreen disclaimerScreen ;
    public gkButton button ;
    //--- Private -----------------------------------------------------
    void Awake()
    {
        button.onClick += OnClick ;
    }
    void OnDestroy()
    {
        button.onClick -= OnClick ;
    }
    private void OnClick()
    {
        disclaimerScreen.Hide() ;
    }
}
