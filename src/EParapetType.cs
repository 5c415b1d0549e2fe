/// <summary>
/// Parapet options: with a parapet, without one, or optional.
/// </summary>
public enum EParapetType
{
    WithParapet,
    WithoutParapet,
    OptionalParapet
}
