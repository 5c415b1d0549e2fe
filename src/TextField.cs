using UnityEngine;

/// <summary>
/// A text input field holding the text typed into it.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/UI/TextField")]
public class TextField : MonoBehaviour
{
    #region Serializable fields
    [SerializeField]
    string m_oText = string.Empty;
    #endregion

    #region Public methods
    public string Text
    {
        get { return m_oText; }
        set { m_oText = value; }
    }
    #endregion
}
