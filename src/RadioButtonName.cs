/// <summary>
/// The name of one radio button: a localisation key when isLocalisationID is set, else the text
/// itself.
/// </summary>
public class RadioButtonName
{
	#region Interface
	public string nameID;
	public bool isLocalisationID;

	public RadioButtonName(string a_oNameID, bool a_bIsLocalisationID)
	{
		nameID = a_oNameID;
		isLocalisationID = a_bIsLocalisationID;
	}
	#endregion
}
