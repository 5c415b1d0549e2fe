/// <summary>
/// Door kinds: a single door or a double door.
/// </summary>
public enum EDoorType
{
    SingleDoor,
    DoubleDoor
}
