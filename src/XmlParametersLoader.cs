/*
 * Parses one XML text asset when the component wakes and feeds it to each listed container in list
 * order. Each container is matched to the element whose tag equals its XmlElementName, for example
 * WindowRow for Parameters_WindowRow. The calls then run in order: BeforeParametersLoad,
 * LoadParameter once per child, and AfterParametersLoad. A container with no matching element gets
 * none of these calls, only a warning.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;


[AddComponentMenu("PrivozaSmallBuildings/Parameters/XmlParametersLoader")]
public class XmlParametersLoader : MonoBehaviour
{
    public TextAsset applicationParameters;

    public List<XmlParametersContainer> xmlParametersContainers;


    #region MonoBehaviour interface
    private void Awake()
    {
        LoadApplicationParameters();
    }
    #endregion


    #region specialisations
    void LoadApplicationParameters()
    {
        XmlDocument     l_rLoadedXmlDoc = new XmlDocument();
        // LoadXml throws on malformed text, which stops loading for every container.
        l_rLoadedXmlDoc.LoadXml(applicationParameters.text);

        //-- For all the ParametersContainers, 
        foreach( var iParametersContainer in xmlParametersContainers )
        {
            //-- Find their xml node
            XmlNodeList l_rContainerXmlNodeList = l_rLoadedXmlDoc.GetElementsByTagName( iParametersContainer.XmlElementName );

            if(l_rContainerXmlNodeList.Count > 0)
            {
                // Only the first matching element is used; later elements with the same tag are
                // ignored.
                XmlNode l_rContainerXmlNode = l_rContainerXmlNodeList[0];

                //-- Notify
                iParametersContainer.BeforeParametersLoad(l_rContainerXmlNode);

                //-- For all sons of this node
                XmlNodeList l_rParameterXmlNodeList = l_rContainerXmlNode.ChildNodes;
                foreach( XmlNode iParameterXmlNode in l_rParameterXmlNodeList )
                {
                    // Skipping comment nodes keeps XML comments from being logged as invalid
                    // parameters.
                    if(iParameterXmlNode.Name == "#comment")
                        continue;

                    // A false result only logs a warning; loading continues with the next child.
                    if(!iParametersContainer.LoadParameter(iParameterXmlNode))
                    {
                        Debug.LogWarning("Invalid or not found parameter : " + iParameterXmlNode.Name + " for " + iParametersContainer);
                    }
                }
            
                //-- Notify
                iParametersContainer.AfterParametersLoad(l_rContainerXmlNode);
            }
            else
            {
                Debug.LogWarning("Missing xml element for " + iParametersContainer);
            }
        }
    }
    #endregion
}
