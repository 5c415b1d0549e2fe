using UnityEngine ;

[AddComponentMenu("PrivozaSmallBuildings/Modes/StartingMode/ShowDisclaimerButton")]
public class ShowDisclaimerButton : MonoBehaviour
{
    //--- Public -----------------------------------------------------
    public DisclaimerScreen disclaimerScreen ;
    public gkButton button ;
    //--- Private -----------------------------------------------------
    void Awake()
    {
        // This button only shows the disclaimer; hiding it is done by HideDisclaimerButton.
        button.onClick += OnClick ;
    }
    void OnDestroy()
    {
        // The handler is removed here so a destroyed component is never called by the button.
        button.onClick -= OnClick ;
    }
    private void OnClick()
    {
        disclaimerScreen.Show() ;
    }
}
