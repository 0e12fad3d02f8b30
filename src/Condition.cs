using System.Collections.Generic;

/// <summary>
/// One element of a ConditionList: a parenthesis, a connector, a compared field or an SQL
/// predicate given as text.
/// </summary>
public sealed class Condition
{
    internal readonly ConditionKind Kind;
    internal readonly string FieldName;
    internal readonly CompareOp Operator;
    internal readonly List<Formatter> Values = new List<Formatter>();

    internal Condition(ConditionKind kind)
    {
        this.Kind = kind;
    }

    internal Condition(ConditionKind kind, string text)
    {
        this.Kind = kind;
        this.FieldName = text;
    }

    internal Condition(string fieldName, CompareOp op, Formatter value)
    {
        this.Kind = ConditionKind.Item;
        this.FieldName = fieldName;
        this.Operator = op;
        this.Values.Add(value);
    }
}

/// <summary>0=none, 1=(, 2=), 3=AND, 4=OR, 5=item, 6=a predicate emitted as given.</summary>
internal enum ConditionKind
{
    None,
    OpenParen,
    CloseParen,
    And,
    Or,
    Item,
    Text
}

public enum CompareOp
{
    Equal,
    NotEqual,
    GreaterThan,
    GreaterOrEqual,
    LessThan,
    LessOrEqual,
    StartsWith,
    NotStartsWith,
    EndsWith,
    NotEndsWith,
    Contains,
    NotContains,
    In,
    NotIn,
    Between,
    NotBetween
}
