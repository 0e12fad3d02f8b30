using System;
using System.Collections.Generic;

/// <summary>
/// One VAT rate period of a PriceSchedule: its dates, its kind and its rate postings (slot 0 is the
/// zero rate).
/// </summary>
internal sealed class Period
{
    private int id;
    private DateTime start;
    private DateTime end;
    private PeriodKind kind;
    private List<Posting> postings = new List<Posting>();

    public Period(int id, DateTime start, DateTime end, PeriodKind kind)
    {
        this.id = id;
        this.start = start;
        this.end = end;
        this.kind = kind;
    }

    public DateTime GetStart() { return this.start; }
    public DateTime GetEnd() { return this.end; }
    public List<Posting> GetPostings() { return this.postings; }
    public PeriodKind Kind() { return this.kind; }
}

/// <summary>
/// Exempt, Normal and Special are the stored period kinds 0, 1 and 2; CurrentYear and PreviousYear
/// are the year ranges of ReportSettings.
/// </summary>
internal enum PeriodKind
{
    Exempt,
    Normal,
    Special,
    CurrentYear,
    PreviousYear
}

internal enum Category2
{
    None,
    Primary,
    Secondary,
    Percent,
    Amount
}
