using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene singleton holding the supported languages and the selected one. The first supported
/// language is selected at start.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/StartingMode/Language")]
public class Language : MonoBehaviour
{
    public static Action onLanguageChange;
    public List<LanguageDefinition> supportedLanguages = new List<LanguageDefinition>();

    private static Language ms_oInstance;
    private string m_oSelectedLanguageCode;

    #region Singleton access
    public static Language Instance { get { return ms_oInstance; } }
    #endregion

    /// <summary>
    /// Setting it tells every listener, even when the code does not change.
    /// </summary>
    public string SelectedLanguageCode
    {
        get { return m_oSelectedLanguageCode; }
        set
        {
            m_oSelectedLanguageCode = value;

            if (onLanguageChange != null)
                onLanguageChange();
        }
    }

    #region MonoBehaviour interface
    private void Awake()
    {
        if (ms_oInstance == null)
        {
            ms_oInstance = this;
        }
        else
        {
            Debug.LogWarning("A singleton can only be instantiated once!");
            Destroy(gameObject);
            return;
        }

        m_oSelectedLanguageCode = supportedLanguages[0].languageCode;
    }
    #endregion
}
