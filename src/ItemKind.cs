/// <summary>
/// Which list an item editor works on: bank accounts or cash registers. ChangeRequestHandler calls
/// them Primary/Secondary, OptionsForm Accounts/Titles; the pairs share their values.
/// </summary>
internal enum ItemKind
{
    Primary,
    Secondary,
    Accounts = Primary,
    Titles = Secondary
}
