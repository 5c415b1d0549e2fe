using System.Collections.Generic ;
using UnityEngine ;


/// <summary>
/// When surface mode begins, shows one icons group per accessory group in the surface panel, each
/// cloned from the model and laid out after the previous one; empty groups are not shown.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/SurfaceInspector/Construct/CreateAccessoryIconsGroupsOnSurfaceMode")]
public class CreateAccessoryIconsGroupsOnSurfaceMode : MonoBehaviour
{
    public AccessoryIconsGroup accessoryIconsGroupModel ;
    public List<AccessoryGroup> accessoryGroups = new List<AccessoryGroup>() ;
    public float spaceBetweenGroups = 0.2f ;
    List<AccessoryIconsGroup> m_oAccessoryIconsGroups = new List<AccessoryIconsGroup>() ;

    void Awake()
    {
        ModeManager.onSurfaceModeBegin += OnSurfaceModeBegin ;
        ModeManager.onSurfaceModeEnd += OnSurfaceModeEnd ;

        // The model never shows as a group of its own.
        accessoryIconsGroupModel.gameObject.SetActive(false) ;
    }

    private void OnDestroy()
    {
        ModeManager.onSurfaceModeBegin -= OnSurfaceModeBegin ;
        ModeManager.onSurfaceModeEnd -= OnSurfaceModeEnd ;
    }

    private void OnSurfaceModeBegin()
    {
        Transform l_rModelTransform = accessoryIconsGroupModel.transform ;
        float l_fOffset = 0.0f ;
        foreach (AccessoryGroup l_rAccessoryGroup in accessoryGroups)
        {
            AccessoryIconsGroup l_oGroup = Instantiate(accessoryIconsGroupModel) as AccessoryIconsGroup ;
            l_oGroup.transform.parent = l_rModelTransform.parent ;
            l_oGroup.transform.localPosition = l_rModelTransform.localPosition + Vector3.right * l_fOffset ;
            l_oGroup.gameObject.SetActive(true) ;
            l_oGroup.Initialize(l_rAccessoryGroup) ;

            if (l_oGroup.IsEmpty)
            {
                Destroy(l_oGroup.gameObject) ;
            }
            else
            {
                m_oAccessoryIconsGroups.Add(l_oGroup) ;
                l_fOffset += l_oGroup.GroupSize + spaceBetweenGroups ;
            }
        }
    }

    private void OnSurfaceModeEnd()
    {
        foreach (AccessoryIconsGroup l_oGroup in m_oAccessoryIconsGroups)
        {
            l_oGroup.Clear() ;
            Destroy(l_oGroup.gameObject) ;
        }
        m_oAccessoryIconsGroups.Clear() ;
    }
}
