/*
 * Shows one accessory as a draggable icon with a localised name. Initialize passes the definition
 * to the drag component and registers the name text mesh under a localisation key. Update rescales
 * the icon every frame, and because of ExecuteInEditMode it also does so in the editor, so a
 * change to size shows at once. The name can only appear after Initialize has set the definition.
 */
using UnityEngine ;


[ExecuteInEditMode]
[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/SurfaceInspector/Construct/AccessoryIcon")]
public class AccessoryIcon : MonoBehaviour
{
    //-------------------------------------------
    public Transform iconScale ;
    public gkTextMeshColor accessoryNameTextMesh ;
    public DraggableObjectIcon draggableObjectIcon ;
    public float size = 1.0f ;
    public float maxTextLength = 1.0f ;
    public bool keepTextRatio = true ;

    private AccessoryDefinition m_rAccessoryDefinition ;   
    //-------------------------------------------
    public static string GetLocalisedAccessoryName(string a_rAccessoryNameID)
    {   
        return Localisation.GetString(GetLocalisedAccessoryNameID(a_rAccessoryNameID)) ;
    }
    /// <summary>
    /// Builds the localisation key by prefixing the name, so "Door" becomes "AccessoryGroup_Door";
    /// group titles in AccessoryIconsGroup use the same prefix.
    /// </summary>
    public static string GetLocalisedAccessoryNameID(string a_rAccessoryNameID)
    {        
        return "AccessoryGroup_" + a_rAccessoryNameID ;
    }
    //-------------------------------------------
    public void Initialize(AccessoryDefinition a_rAccessoryDefinition)
    {        
        m_rAccessoryDefinition = a_rAccessoryDefinition ;
        draggableObjectIcon.accessoryDefinition = a_rAccessoryDefinition ;          

        // Name 
        SetIconNameTextMesh() ;        
    }
    private void Update()
    {
        UpdateSize() ;        
    }

    private void UpdateSize()
    {
        // An icon without a scale transform is simply never resized.
        if (iconScale != null)
            iconScale.localScale = Vector3.one * size ;
    }

    private void SetIconNameTextMesh()
    {
        // If either the text mesh or the definition is missing, nothing happens, so calling this
        // before Initialize has no effect.
        if (accessoryNameTextMesh != null && 
            m_rAccessoryDefinition != null)
            LocalisedTextMesh.Add(accessoryNameTextMesh.gameObject, GetLocalisedAccessoryNameID(m_rAccessoryDefinition.AccessoryName), true, maxTextLength, keepTextRatio)  ;
    }
}
