/// <summary>
/// Two clickable flag kinds: a selected flag or a flag selector.
/// </summary>
public enum EClickableFlagType
{
    SelectedFlag,
    FlagSelector
}
