/*
 * Shows the localised version label followed by the version number. The text is set in Awake and
 * refreshed on every language change so the label follows the selected language.
 */
using UnityEngine ;


/// <summary>
/// Version number title
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Modes/StartingMode/VersionNumberTitle")]
public class VersionNumberTitle : MonoBehaviour
{
    public gkTextMeshColor versionNumberTextMesh ;

    private void Awake()
    {
        Language.onLanguageChange += OnLanguageChange ;

        UpdateVersionNumber() ;
    }

    private void OnDestroy()
    {
        Language.onLanguageChange -= OnLanguageChange ;
    }

    // -----------------------

    private void OnLanguageChange()
    {
        UpdateVersionNumber() ;        
    }

    private void UpdateVersionNumber()
    {
        versionNumberTextMesh.SetText(Localisation.GetString("Splash_VersionNumber") + " " + Parameters_VersionInfos.Instance.VersionNumber) ;
    }
}
