using System;
using System.Collections.Generic;
using System.Data;

/// <summary>
/// Dated periods for one named schedule, loaded from the database in ascending start order and held
/// in memory.
/// </summary>
internal sealed class PriceSchedule
{
    private DbConnection connection;
    private string name;
    private List<Period> periods;
    public PriceSchedule(DbConnection connection, string name)
    {
        this.SetConnection(connection);
        this.SetName(name);
        this.SetPeriods(new List<Period>());
    }
    public DbConnection GetConnection()
    {
        return connection;
    }
    private void SetConnection(DbConnection value)
    {
        connection = value;
    }
    public string GetName()
    {
        return name;
    }
    private void SetName(string value)
    {
        name = value;
    }
    public List<Period> GetPeriods()
    {
        return periods;
    }
    private void SetPeriods(List<Period> value)
    {
        periods = value;
    }
    public Period FindPeriod(DateTime movementDate)
    {
        // The time of day is dropped, so any moment on the last day of a period still falls inside
        // it.
        movementDate = movementDate.Date;
        Period result = null;
        Period current = null;
        for (Int32 index = 0; index < GetPeriods().Count; index++)
        {
            current = GetPeriods()[index];
            if (movementDate >= current.GetStart() && movementDate <= current.GetEnd())
            {
                result = current;
                break;
            }
        }
        return result;
    }


    public Boolean TryLoad()
    {
        return LoadPeriods();
    }
    private Boolean LoadPeriods()
    {
        System.Data.DataTable table;
        Boolean result = false;
        ConditionList conditions = new ConditionList();
        QueryOptions options = new QueryOptions();
        ColumnSpec columns = new ColumnSpec();
        PeriodKind kind;
        DateTime startDate, endDate;
        Int32 index;
        options.SetDefaults();
        conditions.AddCondition(StringTable.iv(1764308089),
                                CompareOp.Equal,
                                Formatter.FromString(this.GetName()));
        columns.Add(StringTable.iv(1764308084), FilterOperator.Ascending);
        table = RecordQueries.BuildDataTable(this.GetConnection(),
                        StringTable.iv(1764308066),
                        conditions,
                        options,
                        columns,
                        0, -1, true);
        // An empty result returns false and leaves the period list empty; a load on a filled list
        // appends duplicates.
        if (table.Rows.Count == 0) return result;

        startDate = DateTime.MinValue;
        endDate = DateTime.MinValue;
        for (index = 0; index < table.Rows.Count; index++)
        {
            startDate = (DateTime)table.Rows[index][StringTable.iv(1764308084)];
            if (index == table.Rows.Count - 1)
            {
                // The last period stays open-ended.
                endDate = DateTime.MaxValue;
            }
            else
            {
                // Each period ends the day before the next one starts, so periods are contiguous
                // with no gaps or overlaps: starts on 1 Jan and 1 Jul give 1 Jan–30 Jun and 1
                // Jul–MaxValue.
                endDate = ((DateTime)table.Rows[index + 1][StringTable.iv(1764308084)]).AddDays(-1);
            }
            switch ((Int32)table.Rows[index][StringTable.iv(1764309905)])
            {
                case 0:
                    kind = PeriodKind.Exempt;
                    break;
                case 1:
                    kind = PeriodKind.Normal;
                    break;
                case 2:
                    kind = PeriodKind.Special;
                    break;
                // Unknown kind codes are treated as Normal instead of failing.
                default:
                    kind = PeriodKind.Normal;
                    break;
            }
            Period period = new Period((Int32)table.Rows[index][StringTable.iv(1764309888)], startDate, endDate, kind);
            this.LoadPostings(table.Rows[index], period);
            this.GetPeriods().Add(period);
        }
        result = true;
        return result;
    }
    private void LoadPostings(DataRow row, Period period)
    {
        String label;
        Category2 category;
        Int32 code, position;
        Decimal rate = 0;

        // Slot 0 always holds a zero placeholder posting, so real postings begin at index 1.
        period.GetPostings().Add(new Posting(0, StringTable.iv(1764309951), Category2.None, 0));
        label = String.Empty;
        category = Category2.None;
        // At most six postings are read; the first zero code stops reading, so later slots are
        // ignored.
        for (position = 1; position <= 6; position++)
        {
            code = (Int32)row[
                String.Format(StringTable.iv(1764309932), position.ToString())];
            if (code == 0) return;
            rate = (Decimal)row[String.Format(StringTable.iv(1764309981), code.ToString())];
            // Codes 1 and 2 have fixed labels and categories; other codes read their label and
            // category from columns named after the code.
            if (code == 1)
            {
                label = StringTable.iv(1764309965);
                category = Category2.Primary;
            }
            else if (code == 2)
            {
                label = StringTable.iv(1764309784);
                category = Category2.Secondary;
            }
            else
            {
                label = row[String.Format(StringTable.iv(1764309762), code.ToString())].ToString();
                category = ToCategory((Int32)row[String.Format(StringTable.iv(1764309810), code.ToString())]);
            }
            period.GetPostings().Add(new Posting(rate, label, category, code));
        }
    }
    /// <summary>
    /// Only 1 and 2 map to a category; any other value gives None.
    /// </summary>
    private Category2 ToCategory(Int32 value)
    {
        Category2 result = Category2.None;
        switch (value)
        {
            case 1:
                result = Category2.Percent;
                break;
            case 2:
                result = Category2.Amount;
                break;
        }
        return result;
    }
}
