using UnityEngine;

/// <summary>
/// A flag of the language selector, with a gkButton and the Renderer showing the flag on the same
/// object. The selected flag follows the selected language and toggles the list; a flag selector
/// chooses its language and closes the list.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/StartingMode/ClickableFlag")]
public class ClickableFlag : MonoBehaviour
{
    private EClickableFlagType m_eClickableFlagType;
    private LanguageSelector   m_rLanguageSelector;
    private string             m_oLanguageCode;

    public void Initialize(EClickableFlagType a_eClickableFlagType, LanguageSelector a_rLanguageSelector)
    {
        m_eClickableFlagType = a_eClickableFlagType;
        m_rLanguageSelector  = a_rLanguageSelector;

        // Registered here, not in Awake, so the model that is cloned never listens.
        GetComponent<gkButton>().onClick += OnClick;

        if (m_eClickableFlagType == EClickableFlagType.SelectedFlag)
        {
            Language.onLanguageChange += OnLanguageChange;
            OnLanguageChange();
        }
    }

    /// <summary>
    /// Shows the flag art Resources/Flag_&lt;code&gt;.
    /// </summary>
    public void SetFlag(string a_oLanguageCode)
    {
        m_oLanguageCode = a_oLanguageCode;
        // Named after its role and language, e.g. FlagSelector_hu, so each clone can be told apart.
        name = m_eClickableFlagType + "_" + a_oLanguageCode;
        GetComponent<Renderer>().material.mainTexture = Resources.Load("Flag_" + a_oLanguageCode) as Texture2D;
    }

    #region MonoBehaviour interface
    private void OnDestroy()
    {
        Language.onLanguageChange -= OnLanguageChange;
    }
    #endregion

    private void OnLanguageChange()
    {
        SetFlag(Language.Instance.SelectedLanguageCode);
    }

    private void OnClick()
    {
        if (m_eClickableFlagType == EClickableFlagType.SelectedFlag)
        {
            m_rLanguageSelector.ToggleFlagList();
        }
        else
        {
            Language.Instance.SelectedLanguageCode = m_oLanguageCode;
            m_rLanguageSelector.CloseFlagList();
        }
    }
}
