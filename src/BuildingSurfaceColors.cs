/*
 * Singleton that supplies the color choices for building surfaces, taking its list from
 * Parameters_BuildingSurfaces whatever the filter flag. The first instance to wake becomes
 * Instance. Later ones log a warning and destroy their whole GameObject. Initialization goes
 * through the base Initialize with fixed flags.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/Surface/BuildingSurfaceColor")]
public class BuildingSurfaceColors : SelectableColors
{
    #region Singleton
    static BuildingSurfaceColors ms_oInstance;
    public static BuildingSurfaceColors Instance { get { return ms_oInstance; } }
    #endregion

    #region SelectableColors
    public override List<ColorsParameters> GetColorParametersList(bool a_bFiltered)
    {
        // a_bFiltered is ignored, so filtered and unfiltered requests return the same list.
        return Parameters_BuildingSurfaces.Instance.GetColorParametersList();
    }

    // The slots are set up from the loaded parameters when the scene starts; a project load sets
    // them again.
    protected override void OnInitializeAccessoryComponent()
    {
        DoInitialize();
    }
    #endregion

    #region API
    public void DoInitialize()
    {
        Initialize(true, false);
    }
    #endregion

    #region Mono Behaviour
    void Awake()
    {
        //Singleton mecanism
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
    }
    #endregion
}
