using System.Xml;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Holds every size category read from XML and a lookup by category.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/SizeCategory/SizeCategory")]
[ExecuteInEditMode()]
public class Parameters_SizeCategories : XmlParametersContainer
{
    private static Parameters_SizeCategories    ms_oInstance;
    
    public List<SizeCategoryParameters> sizeCategories = new List<SizeCategoryParameters>();

    /// <summary>
    /// Rebuilt from sizeCategories; edit the list, not this dictionary, or changes are lost on the
    /// next fill.
    /// </summary>
    public Dictionary<ESizeCategory, SizeCategoryParameters> m_oSizeCategoriesParameters = new Dictionary<ESizeCategory, SizeCategoryParameters>();
    
    
    #region Singleton access
    
    //! Get singleton instance
    public static Parameters_SizeCategories Instance
    {
        get
        {
            return ms_oInstance;
        }
    }

    #endregion
    
    public void TryGetSizeCategoryParameters(ESizeCategory a_eSizeCategory, out SizeCategoryParameters a_rSizeCategoryParameters)
    {
        // Leaves the out value null when the category was not loaded.
        m_oSizeCategoriesParameters.TryGetValue(a_eSizeCategory, out a_rSizeCategoryParameters);
    }
    
    
    #region XmlLoading
    
    public override void BeforeParametersLoad(XmlNode a_rContainerXmlNode)
    {
        // Clearing first keeps a reload from duplicating entries.
        sizeCategories.Clear();
    }
    
    
    public override void AfterParametersLoad(XmlNode a_rContainerXmlNode)
    {
        //-- TO REGEN DICTIONARY AT RUNTIME
        FillDictionary();
    }
    
    
    /// <summary>
    /// Every child is accepted as a category, so this never reports a failure to the loader.
    /// </summary>
    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        sizeCategories.Add( SizeCategoryParameters.CreateFromXml(a_rParameterXmlNode) );
        
        return true;
    }
    
    #endregion
    
    #region MonoBehaviour interface
    private void Awake()                    
    {
        // First we check if there are any other instances conflicting
        if(ms_oInstance != this) 
        {
            // In edit mode a repeated Awake on the same object simply reassigns and refills rather
            // than destroying.
            ms_oInstance = this;
        }
        else if(Application.isPlaying)
        {
            // Destroy this since it's duplicate
            Debug.LogWarning("A singleton can only be instantiated once!");
            Destroy(gameObject);
            return;
        }
        
        //-- TO REGEN DICTIONARY AT STARTUP (usefull when LOADED IN DEBUG MODE and changed in InspectorWindow)
        FillDictionary();
    }
    
    private void Update()
    {
        // Keeps the static reference set in the editor, where Awake may not have run for this
        // instance.
        if(ms_oInstance != this) 
        {
            ms_oInstance = this;
        }
    }
    #endregion
    
    
    
    //! Fill "m_oSizeCategoriesParameters" from "sizeCategories"
    private void FillDictionary()
    {
        //-- Fill the size categories dictionary with data available in the .xml
        m_oSizeCategoriesParameters.Clear();

        foreach (SizeCategoryParameters l_rCategoryParameters in sizeCategories)
        {
            // Two entries with the same category make Add throw, aborting the fill.
            m_oSizeCategoriesParameters.Add(l_rCategoryParameters.sizeCategory, l_rCategoryParameters);
        }
    }
}
