using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

/// <summary>
/// Forward-only cursor over the rows a Select returned; the rows are read at once, and Read moves
/// to the next one. Field names are matched without regard to case.
/// </summary>
internal sealed class QueryResult
{
    private readonly Dictionary<string, int> ordinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
    private readonly List<object[]> rows = new List<object[]>();
    private int current = -1;

    public QueryResult(SqliteCommand command)
    {
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            for (int i = 0; i < reader.FieldCount; i++)
                this.ordinals[reader.GetName(i)] = i;
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                reader.GetValues(row);
                this.rows.Add(row);
            }
        }
    }

    public int Count { get { return this.rows.Count; } }

    public bool Read()
    {
        if (this.current < this.rows.Count)
            this.current++;
        return this.current < this.rows.Count;
    }

    public FieldValue Field(string name)
    {
        return new FieldValue(this.rows[this.current][this.ordinals[name]]);
    }
}

/// <summary>
/// One value of a row, converted on request; NULL reads as empty text, 0, false, a zero time span
/// or DateTime(1,1,1).
/// </summary>
internal sealed class FieldValue
{
    private static readonly IFormatProvider Invariant = System.Globalization.CultureInfo.InvariantCulture;
    private readonly object value;

    public FieldValue(object value)
    {
        this.value = value is DBNull ? null : value;
    }

    public string AsString()
    {
        return this.value is null ? string.Empty : Convert.ToString(this.value, Invariant);
    }

    public decimal AsDecimal()
    {
        return this.value is null ? 0m : Convert.ToDecimal(this.value, Invariant);
    }

    public DateTime AsDateTime()
    {
        return this.value is null ? new DateTime(1, 1, 1) : Convert.ToDateTime(this.value, Invariant);
    }

    public bool AsBoolean()
    {
        if (this.value is string text)
            return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
        return this.value != null && Convert.ToBoolean(this.value, Invariant);
    }

    public int AsInt32()
    {
        return this.value is null ? 0 : Convert.ToInt32(this.value, Invariant);
    }

    public long AsInt64()
    {
        return this.value is null ? 0L : Convert.ToInt64(this.value, Invariant);
    }

    public TimeSpan AsTimeSpan()
    {
        if (this.value is null)
            return TimeSpan.Zero;
        return this.value is TimeSpan span ? span : TimeSpan.Parse(AsString(), Invariant);
    }
}
