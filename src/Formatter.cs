using System.Globalization;

/// <summary>
/// A constant value of a condition or of a row to write, rendered as an SQL literal on request.
/// </summary>
public class Formatter
{
    internal readonly object Value;

    internal Formatter(object value)
    {
        this.Value = value;
    }

    public static Formatter FromString(string value)
    {
        return new Formatter(value);
    }

    public static Formatter FromInt(int value)
    {
        return new Formatter(value);
    }

    internal string ToSql()
    {
        return this.Value is string ? "'" + ToLikeText() + "'" : System.Convert.ToString(this.Value, CultureInfo.InvariantCulture);
    }

    /// <summary>The value's text with quotes doubled, for use inside a quoted literal.</summary>
    internal string ToLikeText()
    {
        return System.Convert.ToString(this.Value, CultureInfo.InvariantCulture).Replace("'", "''");
    }
}

/// <summary>
/// A numeric constant of a condition.
/// </summary>
public sealed class NumericValue : Formatter
{
    internal NumericValue(decimal value) : base(value)
    {
    }
}
