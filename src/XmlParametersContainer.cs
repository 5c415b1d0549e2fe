using System;
using System.Xml;
using UnityEngine;


/// <summary>
/// Base for components filled from one named element of the parameters XML.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Parameters/XmlParametersContainer")]
public abstract class XmlParametersContainer : MonoBehaviour
{
    /**
     * \brief Get element name
     */
    public string XmlElementName
    {
        get 
        {
            // The element name is the class name minus "Parameters_", e.g. Parameters_WindowRow
            // reads from WindowRow.
            return this.GetType().Name.Replace("Parameters_", string.Empty);
        }
    }
    
    
    /**
     * \brief Notify function that parameters are about to receive xml infos
     * * \param a_rContainerXmlNode Node of the xml being loaded
     */
    public virtual void BeforeParametersLoad(XmlNode a_rContainerXmlNode)
    {
    }
    
    
    /**
     * \brief Notify function that parameters have all been loaded
     * * \param a_rContainerXmlNode Node of the xml being loaded
     */
    public virtual void AfterParametersLoad(XmlNode a_rContainerXmlNode)
    {
    }
    
    
    /**
     * \brief Load a parameter item and store it
     * \param a_rParameterXmlNode Node of the xml whose childre are being loaded
     * \return -r (bool) - True if the parameter node was correctly loaded
     */
    public abstract bool LoadParameter(XmlNode a_rParameterXmlNode);
}
