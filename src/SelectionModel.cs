using System;

/// <summary>
/// The day options of DateSelectionDialog's day list, in the list's order.
/// </summary>
internal enum PeriodKind2
{
    First,
    Second,
    Third
}

/// <summary>
/// The day option and time of day chosen in DateSelectionDialog.
/// </summary>
internal sealed class SelectionModel
{
    private PeriodKind2 day;
    private DateTime time;

    public PeriodKind2 Day()
    {
        return day;
    }

    public void Day(PeriodKind2 value)
    {
        day = value;
    }

    public DateTime Time()
    {
        return time;
    }

    public void Time(DateTime value)
    {
        time = value;
    }
}
