using UnityEngine;

/// <summary>
/// A check box; check is its serialized state.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/UI/CheckBox")]
public class CheckBox : MonoBehaviour
{
    #region Serializable fields
    public bool check;
    #endregion

    #region Public methods
    public bool Check
    {
        get { return check; }
        set { check = value; }
    }
    #endregion
}
