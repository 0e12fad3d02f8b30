public enum ColumnType
{
    String,
    Active,
    Boolean,
    Date,
    DateTime,
    Time,
    Decimal,
    Guid,
    Int64,
    BigInt,
    Integer
}
