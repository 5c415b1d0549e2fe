/*
 * Writes a three-part localised price tag into a TextMesh: a "From" label, the price wrapped in a
 * size tag, and a unit. The text is set in Start and rebuilt on every language change. Hungarian
 * ("hu") swaps the line order and uses its own text offset. A subclass that overrides Awake must
 * call this Awake, otherwise it loses the language subscription.
 */
using UnityEngine ;


/// <summary>
/// Prices tags
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Modes/StartingMode/PriceTag")]
public class PriceTag : MonoBehaviour
{
    public TextMesh priceTagTextMesh ;
    public Vector3  defaultPriceTagTextOffset = new Vector3(0.0f,0.0f,0.0f) ;
    public Vector3  huPriceTagTextOffset = new Vector3(0.0f,0.0f,0.0f) ;
    public int      priceSize = 100 ; 

    protected virtual void Awake()
    {
        // Register
        Language.onLanguageChange += OnLanguageChange ;
    }
    private void Start()
    {
        // Set the text
        SetPriceTagText() ;  
    }
    private void OnDestroy()
    {
        // Deregister
        Language.onLanguageChange -= OnLanguageChange ;
    }

    private void OnLanguageChange()
    {
        SetPriceTagText() ;
    }

    private void SetPriceTagText()
    {
        // Get the text
        string l_szString = GetPriceTagString("From") ;
        // With priceSize at 100 this produces "<Size=100>" followed by the price and "</Size>",
        // which enlarges only the price.
        string l_szPrice  = "<Size=" + priceSize + ">" + GetPriceTagString("Price") +  "</Size>" ;
        string l_szUnity  = GetPriceTagString("Unity") ;

        // Compose with the price
        string l_szPriceTag ;

        // Set it
        if (Language.Instance.SelectedLanguageCode == "hu")
        {
            // For "hu", the price and unit come first and the "From" label moves to the second
            // line.
            l_szPriceTag = l_szPrice + l_szUnity + "\n" + l_szString ;
            priceTagTextMesh.transform.localPosition = huPriceTagTextOffset ;
        }
        else
        {
            // For every other language, the "From" label is on top with the price and unit below
            // it.
            l_szPriceTag = l_szString + "\n" + l_szPrice + l_szUnity ;
            priceTagTextMesh.transform.localPosition = defaultPriceTagTextOffset ;
        }

        priceTagTextMesh.text = l_szPriceTag ;
    }

    private string GetPriceTagString(string a_oPriceTagElementID)
    {
        // Get the string with its name
        return Localisation.GetString("Splash_PriceTag_" + a_oPriceTagElementID) ;

    }
}
