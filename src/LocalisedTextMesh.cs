using UnityEngine;

/// <summary>
/// Keeps the localised text of a key on its object's text mesh, through the object's
/// gkTextMeshColor when it has one, and sets it again on each language change. When asked to fit,
/// the text is scaled down from its starting scale until it is no longer than maxTextLength.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/UI/LocalisedTextMesh")]
public class LocalisedTextMesh : MonoBehaviour
{
    private string  m_oKey;
    private bool    m_bFitToMaxTextLength;
    private float   m_fMaxTextLength;
    private bool    m_bKeepTextRatio;
    private Vector3 m_f3StartScale;

    /// <summary>
    /// With a_bKeepTextRatio the height shrinks with the length; otherwise only the length does.
    /// </summary>
    public static void Add(GameObject a_rGameObject, string a_oKey, bool a_bFitToMaxTextLength, float a_fMaxTextLength, bool a_bKeepTextRatio)
    {
        LocalisedTextMesh l_oLocalisedTextMesh = a_rGameObject.AddComponent<LocalisedTextMesh>();
        l_oLocalisedTextMesh.m_oKey                = a_oKey;
        l_oLocalisedTextMesh.m_bFitToMaxTextLength = a_bFitToMaxTextLength;
        l_oLocalisedTextMesh.m_fMaxTextLength      = a_fMaxTextLength;
        l_oLocalisedTextMesh.m_bKeepTextRatio      = a_bKeepTextRatio;
        l_oLocalisedTextMesh.m_f3StartScale        = a_rGameObject.transform.localScale;
        l_oLocalisedTextMesh.UpdateText();
    }

    #region MonoBehaviour interface
    private void Awake()
    {
        Language.onLanguageChange += UpdateText;
    }

    private void OnDestroy()
    {
        Language.onLanguageChange -= UpdateText;
    }
    #endregion

    private void UpdateText()
    {
        string l_oText = Localisation.GetString(m_oKey);
        TextMesh l_rTextMesh = GetComponent<TextMesh>();
        gkTextMeshColor l_rTextMeshColor = GetComponent<gkTextMeshColor>();
        if (l_rTextMeshColor != null)
            l_rTextMeshColor.SetText(l_oText);
        else
            l_rTextMesh.text = l_oText;

        // The length is measured at the starting scale, so a shorter text grows back.
        transform.localScale = m_f3StartScale;
        if (m_bFitToMaxTextLength)
        {
            float l_fTextLength = gkTextMeshSize.GetTextMeshSize(l_rTextMesh).x;
            if (l_fTextLength > m_fMaxTextLength)
            {
                float l_fRatio = m_fMaxTextLength / l_fTextLength;
                transform.localScale = new Vector3(m_f3StartScale.x * l_fRatio, m_bKeepTextRatio ? m_f3StartScale.y * l_fRatio : m_f3StartScale.y, m_f3StartScale.z);
            }
        }
    }
}
