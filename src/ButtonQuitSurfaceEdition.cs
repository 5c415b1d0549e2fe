/*
 * Quit button that is visible only during surface mode. It starts hidden, the ModeManager
 * surface-mode begin and end events show and hide it, and a click asks ModeManager to leave
 * surface edition. The static event subscriptions are removed in OnDestroy so that a destroyed
 * component is no longer called back.
 */
using UnityEngine ;

[AddComponentMenu("PrivozaSmallBuildings/OrbitalMode/ButtonQuitSurfaceEdition")]
public class ButtonQuitSurfaceEdition : MonoBehaviour
{    
    public gkButton button ;

    void Awake()
    {
        button.onClick += OnClick ;

        ModeManager.onSurfaceModeBegin += OnSurfaceModeBegin ;
        ModeManager.onSurfaceModeEnd += OnSurfaceModeEnd ;

        // Hidden until the first surface-mode begin event.
        HideButton();
    }
    void OnDestroy()
    {
        button.onClick -= OnClick ;

        ModeManager.onSurfaceModeBegin -= OnSurfaceModeBegin ;
        ModeManager.onSurfaceModeEnd -= OnSurfaceModeEnd ;
    }

    private void OnClick()
    {
        ModeManager.Instance.QuitSurfaceEdition();
    }

    private void OnSurfaceModeBegin()
    {
        ShowButton() ;
    }
    private void OnSurfaceModeEnd()
    {
        HideButton() ;
    }


    private void ShowButton()
    {
        button.gameObject.SetActive(true);
    }
    private void HideButton()
    {
        button.gameObject.SetActive(false);
    }
}
