using UnityEngine;

/// <summary>
/// Scene singleton serving the shipped project templates, Resources/Templates/&lt;name&gt;.xml.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Storage/TemplateFilesManager")]
public class TemplateFilesManager : MonoBehaviour
{
    private static TemplateFilesManager ms_oInstance;

    #region Singleton access
    public static TemplateFilesManager Instance { get { return ms_oInstance; } }
    #endregion

    /// <summary>
    /// The project text of the template; an unknown name throws.
    /// </summary>
    public string GetTemplateFile(string a_oTemplateName)
    {
        return (Resources.Load("Templates/" + a_oTemplateName) as TextAsset).text;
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
        }
    }
    #endregion
}
