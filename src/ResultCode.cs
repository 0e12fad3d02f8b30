/// <summary>
/// Answer of a permission check.
/// </summary>
internal enum ResultCode
{
    Allowed,
    Denied
}
