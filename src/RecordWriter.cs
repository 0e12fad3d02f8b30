using System;

/// <summary>
/// Totals of one document: each of its amounts is split at the VAT rate that the period of the
/// document's date gives the amount's rate code. The column names below are this program's own.
/// </summary>
internal sealed class RecordWriter
{
    private const string DateColumn = "Date";
    private const string ModeColumn = "Mode";
    // One amount column per rate code: Amount0 is the zero rate, Amount1 the primary rate, ...
    private const string AmountColumn = "Amount";

    private PriceSchedule schedule;
    private decimal net;
    private decimal gross;

    public RecordWriter(PriceSchedule schedule)
    {
        this.schedule = schedule;
    }

    /// <summary>
    /// Normal documents are priced as their mode column says, summary documents include VAT; in an
    /// exempt period nothing is taxed. A date outside every period gives zero totals.
    /// </summary>
    public void ComputeTotals(QueryResult row, RecordKind kind)
    {
        this.net = 0;
        this.gross = 0;
        Period period = this.schedule.FindPeriod(row.Field(DateColumn).AsDateTime());
        if (period == null) return;
        Mode mode = kind == RecordKind.Summary ? Mode.Gross : (Mode)row.Field(ModeColumn).AsInt32();
        if (period.Kind() == PeriodKind.Exempt) mode = Mode.Exempt;
        // The same flag AddReportRow passes to AmountMath for this document's adjustments.
        bool special = row.Field(StringTable.iv(1764309905)).AsInt32() == 1;
        foreach (Posting posting in period.GetPostings())
        {
            decimal amount = row.Field(AmountColumn + posting.RateCode()).AsDecimal();
            this.net += AmountMath.ComputeRounded(amount, mode, posting.Rate(), Mode.Net, special);
            this.gross += AmountMath.ComputeRounded(amount, mode, posting.Rate(), Mode.Gross, special);
        }
    }

    /// <summary>Total without VAT.</summary>
    public decimal GetNet() { return this.net; }

    /// <summary>Total with VAT.</summary>
    public decimal GetGross() { return this.gross; }
}

/// <summary>
/// The writer's view of a report kind: ReportGenerator maps its Second kind to Summary.
/// </summary>
internal enum RecordKind
{
    Normal,
    Summary
}
