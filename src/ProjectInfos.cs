/*
 * Keeps one scene-wide ProjectInfos, reached through Instance, whose ProjectName starts empty and
 * is freely read and set.
 */
using UnityEngine;

/// <summary>
/// Scene singleton holding the display name of the current project.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Storage/ProjectInfos")]
public class ProjectInfos : MonoBehaviour
{
    private static ProjectInfos ms_oInstance;
    /// <summary>
    /// Starts empty, not null, so reading the name before any project is set gives an empty string.
    /// </summary>
    private string m_oProjectName = string.Empty;

    #region Singleton access
    public static ProjectInfos Instance { get { return ms_oInstance; } }
    #endregion

    public string ProjectName
    {
        get { return m_oProjectName; }
        set { m_oProjectName = value; }
    }

    #region MonoBehaviour interface
    private void Awake()
    {
        // The first instance to wake becomes Instance; any later one destroys its own game object
        // and leaves Instance unchanged.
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
