/*
 * Builds the language picker from a ClickableFlag template. One flag for the current language is
 * placed under flagsPivot, and a vertical list of selector flags, one per supported language, is
 * placed under flagSelectorsPivot. The list starts hidden, and ToggleFlagList and CloseFlagList
 * show or hide it. Each flag receives this selector through Initialize. The template is destroyed
 * once building is done, so no flags can be created afterwards.
 */
using UnityEngine ;


/// <summary>
/// The component that handles the language list and its display
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/StartingMode/LanguageSelector")]
public class LanguageSelector : MonoBehaviour
{
    //-----------------------------------------------------------------
    public ClickableFlag clickableFlagModel ;
    public Transform flagsPivot ;
    public Transform flagSelectorsPivot ;
    public float spaceBetweenFlagSelectors = 1.0f ;
    //-----------------------------------------------------------------
    public void ToggleFlagList()
    {
        // Flips the pivot's own active flag, which activeSelf reports regardless of the parents'
        // state.
        flagSelectorsPivot.gameObject.SetActive(!flagSelectorsPivot.gameObject.activeSelf) ;
    }
    public void CloseFlagList()
    {
        flagSelectorsPivot.gameObject.SetActive(false) ;
    }
    
    
    //-----------------------------------------------------------------
    void Awake()
    {
        // The list is hidden before the selectors are created, so the new flags start out of sight
        // with it.
        flagSelectorsPivot.gameObject.SetActive(false) ;

        Initialize() ;
    }
    
    private void Initialize()
    {
        // The current language
        CreateSelectedFlag() ;

        int l_iIndex = 0 ;
        
        // The languages
        foreach (var l_rLanguageDefinition in Language.Instance.supportedLanguages)
        {            
            // The running index only sets each flag's vertical slot.
            CreateFlagSelector(l_iIndex, l_rLanguageDefinition) ;

            l_iIndex ++ ;            
        } 

        // The model is not needed anymore
        Object.Destroy(clickableFlagModel.gameObject) ;   
    }
    
    private ClickableFlag CreateSelectedFlag()
    {
        var l_oClickableFlag = CreateClickableFlag(flagsPivot) ;        
        l_oClickableFlag.Initialize(EClickableFlagType.SelectedFlag,this) ;
        return l_oClickableFlag ;
    }
    
    private ClickableFlag CreateFlagSelector(int a_iIndex,LanguageDefinition a_rLanguageDefinition)
    {
        var l_oClickableFlag = CreateClickableFlag(flagSelectorsPivot) ;        
        // Added after CreateClickableFlag has reset the position to zero, this stacks the flags
        // downward: index 2 with a spacing of 1.0 sits at y = -2 below the pivot.
        l_oClickableFlag.transform.localPosition += Vector3.down * a_iIndex * spaceBetweenFlagSelectors ;
        l_oClickableFlag.Initialize(EClickableFlagType.FlagSelector,this) ;
        l_oClickableFlag.SetFlag(a_rLanguageDefinition.languageCode) ;
        return l_oClickableFlag ;        
    }
    
    private ClickableFlag CreateClickableFlag(Transform a_rPivot)
    {
        var l_oClickableFlag = Object.Instantiate(clickableFlagModel) as ClickableFlag ;
        
        // Parents the copy and resets its local transform, so it sits exactly on the pivot
        // wherever the template was.
        l_oClickableFlag.transform.parent        = a_rPivot;
        l_oClickableFlag.transform.localPosition = Vector3.zero ;  
        l_oClickableFlag.transform.localRotation = Quaternion.identity ; 
        l_oClickableFlag.transform.localScale    = Vector3.one ;
        
        return l_oClickableFlag ;
    }   
}
