/*
 * Removes every accessory from the building surfaces whenever the mode manager launches a category
 * that comes before Configuration. Launching Configuration itself or any later category keeps the
 * accessories.
 */
using UnityEngine ;


/// <summary>
/// RemoveAccessoriesWhenModeCategoryDownFromConfiguration
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/RemoveAllAccessoriesWhenCategoryDownFromConfiguration")]
public class RemoveAllAccessoriesWhenCategoryDownFromConfiguration : MonoBehaviour
{
    public BuildingSurfaces buildingSurfaces ;
    
    void Awake()
    {
        ModeManager.onLaunchModeCategory += OnLaunchModeCategory ;
    }

    private void OnDestroy()
    {
        ModeManager.onLaunchModeCategory -= OnLaunchModeCategory ;    
    }

    private void OnLaunchModeCategory(EModeCategory a_eCategory, EModeCategory a_ePreviousCategory)
    {
        // Compares the enum by its underlying order, so reordering EModeCategory changes which
        // categories clear the accessories.
        if (a_eCategory < EModeCategory.Configuration)
        {            
            buildingSurfaces.RemoveAllAccessories() ;            
        }
    }
}
