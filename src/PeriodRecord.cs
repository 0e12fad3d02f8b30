using System;

/// <summary>
/// Immutable record of a numbered period with start and end dates, a kind and a label; all fields
/// are set only in the constructor.
/// </summary>
public sealed class PeriodRecord
{
    public readonly Int32 Number;
    public readonly DateTime StartDate;
    public readonly DateTime EndDate;
    public readonly RecordKind2 Kind;
    public readonly String Label;

    public PeriodRecord(Int32 number, DateTime startDate, DateTime endDate, RecordKind2 kind, String label)
    {
        Number = number;
        StartDate = startDate;
        EndDate = endDate;
        Kind = kind;
        Label = label;
    }
}
