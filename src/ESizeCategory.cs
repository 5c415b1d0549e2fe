/// <summary>
/// Size categories from S up to XXXL; SizeCategory starts on S by default.
/// </summary>
public enum ESizeCategory
{
    S,
    M,
    L,
    XL,
    XXL,
    XXXL
}
