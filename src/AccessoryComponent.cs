using UnityEngine;

/// <summary>
/// Base of the components that make up an accessory. Initialization runs in Start, so every Awake
/// (including the subclasses' own) has run before it.
/// </summary>
public abstract class AccessoryComponent : MonoBehaviour
{
	#region Overridable
	protected virtual void OnInitializeAccessoryComponent()
	{
	}
	#endregion

	#region MonoBehaviour
	void Start()
	{
		OnInitializeAccessoryComponent();
	}
	#endregion
}
