using System.Collections.Generic;

/// <summary>
/// Sort and aggregate columns of a query, in the order they were added.
/// </summary>
internal sealed class ColumnSpec : List<KeyValuePair<string, FilterOperator>>
{
    public void Add(string column, FilterOperator op)
    {
        this.Add(new KeyValuePair<string, FilterOperator>(column, op));
    }
}

internal enum FilterOperator
{
    Ascending,
    Descending,
    Max
}
