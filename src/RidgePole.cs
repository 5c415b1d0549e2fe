/*
 * Holds the two ends of the roof ridge and lines this object up along them. Only UpdateRidgePole
 * changes them; Initialize does nothing.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/RidgePole/RidgePole")]
public class RidgePole : EditableElement
{
	#region PublicInterface

    public Vector3 Begin
	{
		get { return m_f3Begin; }
	}
	
	public Vector3 End
	{
		get { return m_f3End; }
	}
	
	public void Initialize()
	{

	}
	
	/// <summary>
	/// Places the object at Begin. right = dir × normal and up = dir × right, and LookRotation(up,
	/// right) points local forward along up and local up along right. Example: dir (1,0,0) and
	/// normal (0,1,0) give right (0,0,1) and up (0,-1,0).
	/// </summary>
	public void UpdateRidgePole( Vector3 a_f3Begin, Vector3 a_f3End, Vector3 a_f3Normal )
	{
		m_f3Begin = a_f3Begin;
		m_f3End = a_f3End;

		transform.localPosition = a_f3Begin;
		
		Vector3 s_Dir = a_f3End - a_f3Begin;
		Vector3 s_Right = Vector3.Cross( s_Dir, a_f3Normal );
		Vector3 s_Up = Vector3.Cross( s_Dir, s_Right );
		transform.localRotation = Quaternion.LookRotation( s_Up, s_Right );
	}

	#endregion
	
	#region Fields
	
	[SerializeField]
	Vector3 			m_f3Begin;
	[SerializeField]
	Vector3 			m_f3End;
	
	#endregion
}
