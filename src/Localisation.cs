using System.Xml;
using UnityEngine;

/// <summary>
/// The shipped strings, Resources/Localisation.xml: one element per key under the root, holding
/// one child element per language code.
/// </summary>
public static class Localisation
{
    private static XmlElement ms_oStrings;

    /// <summary>
    /// The string of the selected language. A key missing from the file comes back as itself.
    /// </summary>
    public static string GetString(string a_oKey)
    {
        if (ms_oStrings == null)
        {
            XmlDocument l_oXmlDocument = new XmlDocument();
            l_oXmlDocument.LoadXml((Resources.Load("Localisation") as TextAsset).text);
            ms_oStrings = l_oXmlDocument.DocumentElement;
        }

        XmlElement l_oString = ms_oStrings[a_oKey];
        return l_oString == null ? a_oKey : l_oString[Language.Instance.SelectedLanguageCode].InnerText;
    }
}
