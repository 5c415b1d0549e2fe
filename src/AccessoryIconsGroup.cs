/*
 * Builds a row of AccessoryIcon copies for one accessory group and shows the group's localised
 * title. Only accessories that can be used on the surface ModeManager is currently editing get an
 * icon. Awake hides the template icon. Initialize then clones it once per accepted accessory, lays
 * the clones left to right and adds up the row width in GroupSize. Clear destroys the clones and
 * empties the list, after which IsEmpty is true.
 */
using System.Collections.Generic ;
using UnityEngine;


[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/SurfaceInspector/Construct/AccessoryIcon")]
public class AccessoryIconsGroup : MonoBehaviour
{
    // ------------------------------
    public gkTextMeshColor groupNameTextMesh ;
    /// <summary>
    /// Template that CreateIcon clones; it stays in the hierarchy but is inactive after Awake.
    /// </summary>
    public AccessoryIcon accessoryIconModel ;
    public float spaceBetweenIcons = 0.02f ;
    private AccessoryGroup m_rAccessoryGroup ;
    /// <summary>
    /// Clones owned by this group; Clear destroys their game objects.
    /// </summary>
    List<AccessoryIcon> m_oAccessoryIcons = new List<AccessoryIcon>() ;
    /// <summary>
    /// Row width: the sum of the icon sizes plus one gap between each pair of neighbouring icons,
    /// with no gap after the last.
    /// </summary>
    private float m_fGroupSize ;
    // ------------------------------
    public float GroupSize {get{return m_fGroupSize;}}
    /// <summary>
    /// True when no accessory passed the surface filter, or after Clear.
    /// </summary>
    public bool IsEmpty {get{ return m_oAccessoryIcons.Count <= 0 ;}}
    // ------------------------------
    public void Initialize(AccessoryGroup a_rAccessoryGroup)
    {
        m_rAccessoryGroup = a_rAccessoryGroup ;  
        
        CreateIcons() ;
        UpdateGroupNameTextMesh() ;
    }    
    public void Clear()
    {
        // Destroy the icons
        foreach (AccessoryIcon l_oAccessoryIcon in m_oAccessoryIcons)
        {
            Destroy(l_oAccessoryIcon.gameObject) ;
        }
        
        // Clear array
        m_oAccessoryIcons.Clear() ;
    } 
    // ------------------------------
    private void Awake()
    {
        // Hides the template so only its clones are seen; each clone copies this inactive state
        // and is switched on in CreateIcon.
        accessoryIconModel.gameObject.SetActive(false) ;
    }

    // ---------------------------------
    
    private void UpdateGroupNameTextMesh()
    {
        if (groupNameTextMesh != null)
        {            
            groupNameTextMesh.SetText(Localisation.GetString("AccessoryGroup_" + m_rAccessoryGroup.groupName)) ;;
        }
    }
    
    private void CreateIcons()
    {        
        // Icons start at the group's local origin and advance along local x.
        Vector3 l_oPosition = new Vector3(0.0f,0.0f,0.0f) ;

        int l_iIndex = 0 ;
        // A rejected accessory consumes no position and no index, so the accepted icons stay
        // packed together without holes.
        foreach(AccessoryDefinition l_rAccessoryDefinition in m_rAccessoryGroup.accessoriesDefinitions)
        {
            // Accept only the accessories that are accepted in the current surface
            if (l_rAccessoryDefinition.CanBeUsed(ModeManager.Instance.EditedSurface))
            {            
                AccessoryIcon l_oIcon = CreateIcon() ;                 
                l_oIcon.Initialize(l_rAccessoryDefinition) ;
            
                // Set position
                l_oIcon.transform.localPosition = l_oPosition ;
                // The next icon starts after this one's size plus the gap: with sizes of 1.0 and a
                // gap of 0.02, icons sit at x = 0, 1.02 and 2.04.
                l_oPosition.x += l_oIcon.size + spaceBetweenIcons ;

                // Size
                m_fGroupSize += l_oIcon.size ;
                // The gap is added only from the second icon on, so three icons of size 1.0 with a
                // gap of 0.02 give a GroupSize of 3.04.
                if (l_iIndex > 0)                                
                    m_fGroupSize += spaceBetweenIcons ;

                l_iIndex ++ ;
            }
        }
    }     
    private AccessoryIcon CreateIcon()
    {
        AccessoryIcon l_oIconInstance = Instantiate(accessoryIconModel) as AccessoryIcon ;
        
        var l_oTransform = l_oIconInstance.transform;
        // Parents the clone to the group and resets its local transform, so it lands at the origin
        // whatever the template's placement was.
        l_oTransform.parent = transform;
        l_oTransform.localPosition = new Vector3(0.0f,0.0f,0.0f);
        l_oTransform.localRotation = Quaternion.identity;
        l_oTransform.localScale = Vector3.one;
        
        m_oAccessoryIcons.Add(l_oIconInstance) ;
        
        // Required because the clone inherits the template's inactive state.
        l_oIconInstance.gameObject.SetActive(true);
        
        return l_oIconInstance ;
    } 
}
