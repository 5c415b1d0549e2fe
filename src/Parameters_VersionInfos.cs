/*
 * Holds a version string read from the parameters XML and exposes it through a static instance.
 * The loader hands each child of the container element to LoadParameter. A child named
 * VersionNumber replaces the default "1.0" with its inner text, and any other name returns false
 * so the loader logs a warning. Awake makes the waking component the instance.
 */
using UnityEngine;
using System.Xml;


[AddComponentMenu("PrivozaSmallBuildings/Parameters/Parameters_VersionInfos")]
public class Parameters_VersionInfos : XmlParametersContainer
{
    private static Parameters_VersionInfos    ms_oInstance;
    
    public string versionNumber = "1.0";


    public string VersionNumber
    {
        get
        {
            return versionNumber;
        }
    }

    #region Singleton access
    
    //! Get singleton instance
    public static Parameters_VersionInfos Instance
    {
        get
        {
            return ms_oInstance;
        }
    }

    #endregion


    #region XmlLoading
    
    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        // The name match is case-sensitive, so the element must be spelled exactly VersionNumber.
        if (a_rParameterXmlNode.Name == "VersionNumber")
        {
            versionNumber = a_rParameterXmlNode.InnerText;
        }
        else
        {
            return false;
        }

        return true;
    }
    
    #endregion


    #region MonoBehaviour interface
    private void Awake()                    
    {
        // First we check if there are any other instances conflicting
        if(ms_oInstance != this) 
        {
            ms_oInstance = this;
        }
        else
        {
            // Destroy this since it's duplicate
            Debug.LogWarning("A singleton can only be instantiated once!");
            Destroy(gameObject);
            return;
        }
    }
    #endregion
}
