using UnityEngine;

/// <summary>
/// Base of the building parts the user can edit: the surfaces and the ridge pole.
/// </summary>
public class EditableElement : MonoBehaviour
{
}
