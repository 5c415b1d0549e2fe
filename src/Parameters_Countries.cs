/*
 * Keeps the list of countries and maps a country name to its two-letter ISO code. Each Country
 * node in the XML supplies both values as attributes. BeforeParametersLoad clears the list, and
 * AfterParametersLoad rebuilds the name lookup and the ordered name list from it.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Parameters/Parameters_Countries")]
public class Parameters_Countries : XmlParametersContainer
{
    #region Serializable fields
    public List<Country> countries = new List<Country>();
    #endregion

    #region Public methods
    /// <summary>
    /// Returns the internal list itself, in load order, so anyone holding it sees it cleared and
    /// refilled on each reload.
    /// </summary>
    public List<string> CountryNames { get { return m_oCountryNames; } }

    public static Parameters_Countries Instance { get { return ms_oInstance; } }

    /// <summary>
    /// Any name that has not been loaded yields the string "NotSelected"; a null name makes
    /// ContainsKey throw ArgumentNullException.
    /// </summary>
    public string GetCountryIsoCode2(string a_oCountryName)
    {
        if (!m_oCountryByName.ContainsKey(a_oCountryName))
            return "NotSelected";

        return m_oCountryByName[a_oCountryName].isoCode2;
    }

    public override void BeforeParametersLoad(XmlNode a_rContainerXmlNode)
    {
        countries.Clear();
    }

    public override void AfterParametersLoad(XmlNode a_rContainerXmlNode)
    {
        FillDictionary();
    }

    public override bool LoadParameter(XmlNode a_rParameterXmlNode)
    {
        if (a_rParameterXmlNode.Name == "Country")
        {
            Country oCountry = new Country();
            XmlAttributeCollection oAttributes = a_rParameterXmlNode.Attributes;
            // GetNamedItem returns null for a missing attribute, so a Country node without
            // countryName or isoCode2 throws NullReferenceException here.
            oCountry.countryName = oAttributes.GetNamedItem("countryName").Value;
            oCountry.isoCode2 = oAttributes.GetNamedItem("isoCode2").Value;
            countries.Add(oCountry);
            return true;
        }

        // Nodes other than Country are rejected.
        return false;
    }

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

        // The lookups are filled from the serialized list here and again after each load. A
        // duplicate name throws.
        FillDictionary();
    }

    void FillDictionary()
    {
        // Both collections are cleared before refilling, so they follow the order of countries.
        m_oCountryByName.Clear();
        m_oCountryNames.Clear();
        foreach (Country iterCountry in countries)
        {
            m_oCountryByName.Add(iterCountry.countryName, iterCountry);
            m_oCountryNames.Add(iterCountry.countryName);
        }
    }
    #endregion
    #region Country (internal class)
    [System.Serializable]
    public class Country
    {
        public string countryName;
        public string isoCode2;
    }
    #endregion

    #region Private variables
    Dictionary<string, Country> m_oCountryByName = new Dictionary<string, Country>();
    List<string> m_oCountryNames = new List<string>();
    static Parameters_Countries ms_oInstance;
    #endregion
}
