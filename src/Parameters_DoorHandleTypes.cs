/*
 * Lists the handle types offered for single and double doors and turns them into radio button
 * names for the accessory properties UI. XML nodes named SingleDoor or DoubleDoor each replace
 * their list with the text of their HandleType children.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Parameters/Parameters_DoorHandleTypes")]
public class Parameters_DoorHandleTypes : XmlParametersContainer
{
    #region Serializable fields
    public List<string> singleDoorHandleTypes;
    public List<string> doubleDoorHandleTypes;
    #endregion

    #region Public methods

    /// <summary>
    /// Any door type other than SingleDoor uses the double-door list.
    /// </summary>
    public List<RadioButtonName> GetDoorHandleTypeRadioButtonNames(EDoorType a_eDoorType)
    {
        List<string> oDoorHandleTypes;
        switch (a_eDoorType)
        {
            case EDoorType.SingleDoor:
                oDoorHandleTypes = singleDoorHandleTypes;
                break;

            case EDoorType.DoubleDoor:
            default:
                oDoorHandleTypes = doubleDoorHandleTypes;
                break;
        }
        return GetHandleTypeRadioButtonName(oDoorHandleTypes);
    }

    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        System.String oNodeName = a_rParameterXmlNode.Name;
        List<System.String> oDoorHandleTypes = null;
        if(oNodeName == "SingleDoor")
        {
            oDoorHandleTypes = singleDoorHandleTypes;
        }
        else if (oNodeName == "DoubleDoor")
        {
            oDoorHandleTypes = doubleDoorHandleTypes;
        }

        // A node that is neither SingleDoor nor DoubleDoor is rejected before any list is touched.
        if (oDoorHandleTypes == null)
        {
            Debug.LogWarning("Door Type " + a_rParameterXmlNode.Name + " don't found");
            return false;
        }

        // The chosen list is replaced, not merged.
        oDoorHandleTypes.Clear();
        System.String oXmlHandleTypeNodeName = "HandleType";
        foreach (XmlNode iterXmlNode in a_rParameterXmlNode.ChildNodes)
        {
            if (iterXmlNode.Name == oXmlHandleTypeNodeName)
            {
                oDoorHandleTypes.Add(iterXmlNode.InnerText);
            }
            else
            {
                // Such children, comment nodes included, are skipped, and the load still returns
                // true.
                Debug.LogWarning("Unexpected node name. Found " + iterXmlNode.Name + " instead of the expected " + oXmlHandleTypeNodeName);
            }
        }

        return true;
    }

    public static Parameters_DoorHandleTypes Instance { get { return ms_oInstance; } }
    #endregion

    #region Private methods
    void Awake()
    {
        if (ms_oInstance != this)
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

    /// <summary>
    /// Each id gets the prefix "Configuration_AccessoryProperties_", so the id "Lever" becomes
    /// "Configuration_AccessoryProperties_Lever"; the order follows the XML.
    /// </summary>
    List<RadioButtonName> GetHandleTypeRadioButtonName(List<string> a_rHandleTypeNameIDs)
    {
        List<RadioButtonName> oRadioButtonNames = new List<RadioButtonName>();
        foreach (string oHandleTypeStringID in a_rHandleTypeNameIDs)
        {
            oRadioButtonNames.Add(new RadioButtonName("Configuration_AccessoryProperties_" + oHandleTypeStringID, true));
        }

        return oRadioButtonNames;
    }
    #endregion

    #region Private variables
    static Parameters_DoorHandleTypes ms_oInstance;
    #endregion
}
