using System.Collections.Generic;

/// <summary>
/// The columns a query returns, by name; SetDefaults leaves the single all-columns marker.
/// </summary>
internal sealed class QueryOptions : List<SessionToken>
{
    public void SetDefaults()
    {
        this.Clear();
        this.Add(new SessionToken(StringTable.Get(1764304283)));
    }

    public bool IsAll()
    {
        return this.Count == 1 && this[0].Value == StringTable.Get(1764304283);
    }
}

internal sealed class SessionToken
{
    public readonly string Value;

    public SessionToken(string value)
    {
        this.Value = value;
    }
}
