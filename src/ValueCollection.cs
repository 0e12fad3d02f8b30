using System.Collections.Generic;

/// <summary>
/// Column values of one row to insert or update.
/// </summary>
internal sealed class ValueCollection : List<KeyValuePair<string, Formatter>>
{
    public void AddValue(string field, Formatter value)
    {
        this.Add(new KeyValuePair<string, Formatter>(field, value));
    }

    public List<object> Values()
    {
        return this.ConvertAll(item => item.Value.Value);
    }
}
