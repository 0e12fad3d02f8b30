using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Exception whose message text is looked up from a fixed table by error code, and whose
/// construction notifies every handler registered through AddErrorRaised.
/// </summary>
public sealed class AppException : Exception
{
    /// <summary>
    /// Entries are indexed by code minus one, so the 27 entries cover codes 1 through 27; any other
    /// code leaves Text null.
    /// </summary>
    private static readonly int[] TextIds =
    {
        1764304129, 1764304182, 1764304220, 1764304231, 1764304000, 1764303883, 1764303958,
        1764305813, 1764305898, 1764305745, 1764305536, 1764305433, 1764305472, 1764305395,
        1764305252, 1764305069, 1764305142, 1764304945, 1764304990,
        1764306841, 1764306852, 1764306921, 1764306696, 1764306733, 1764306616, 1764306463, 1764306362
    };

    public ErrorCode Code;
    public string Detail;
    public string Text;
    /// <summary>
    /// Shared by all instances; the constructor raises it with the new exception as sender and null
    /// event arguments.
    /// </summary>
    private static EventHandler errorRaised;
    public AppException(ErrorCode code, string detail)
    {
        this.Code = code;
        this.Detail = detail;
        // For example, a code of 3 gives index 2 and reads the third entry, while a code of 0
        // gives -1 and skips the lookup.
        int index = (int)this.Code - 1;
        if (index >= 0 && index < AppException.TextIds.Length)
        {
            this.Text = StringTable.Get(AppException.TextIds[index]);
        }
        // Handlers run inside the constructor, before the exception can be thrown, so an exception
        // thrown by a handler escapes from the constructor instead.
        if (AppException.errorRaised != null)
        {
            AppException.errorRaised(this, null);
        }
    }

    /// <summary>
    /// Adds without a lock by combining the handler with a snapshot and publishing it only if the
    /// field still holds that snapshot; if another thread changed it, CompareExchange returns the
    /// newer value and the loop retries from it.
    /// </summary>
    public static void AddErrorRaised(EventHandler handler)
    {
        object current = AppException.errorRaised;
        object previous;
        do
        {
            previous = current;
            EventHandler combined = (EventHandler)Delegate.Combine((Delegate)previous, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref AppException.errorRaised, combined, (EventHandler)previous);
        }
        while (current != previous);
    }
    /// <summary>
    /// Same retry loop as AddErrorRaised, using Delegate.Remove; removing a handler that is not
    /// subscribed leaves the list unchanged, and removing the last one leaves the field null.
    /// </summary>
    public static void RemoveErrorRaised(EventHandler handler)
    {
        object current = AppException.errorRaised;
        object previous;
        do
        {
            previous = current;
            EventHandler combined = (EventHandler)Delegate.Remove((Delegate)previous, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref AppException.errorRaised, combined, (EventHandler)previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Returns only the looked-up text, so Detail never appears in Message, and Message is null for
    /// codes outside the table.
    /// </summary>
    public override string Message
    {
        get
        {
            return this.Text;
        }
    }
}
/// <summary>
/// Holds the options for listing due payments; five of them live in a settings store under one
/// section, and three are mirrored from the archive record.
/// </summary>
internal sealed class PaymentSettings
{
    private AppContext company;
    private string settingsPath;
    private RecordArchive archive;
    private string errorText;
    private bool ignoreUnpaid;
    private bool ignoreCredited;
    private bool showSymbols;
    private bool filterByDate;
    private int dueDays;
    private decimal paymentAmount;
    private bool markAsPaid;
    private DateTime paymentDate;

    /// <summary>
    /// The defaults here match the fallbacks LoadSettings passes to the store, so a missing entry
    /// yields the same state as a new instance.
    /// </summary>
    public PaymentSettings(AppContext company, string settingsPath, RecordArchive archive)
    {
        this.SetCompany(company);
        this.SetSettingsPath(settingsPath);
        this.SetArchive(archive);
        // paymentAmount, markAsPaid and paymentDate are not set here, so they keep zero, false and
        // DateTime.MinValue until LoadSettings copies them from the archive.
        this.SetIgnoreUnpaid(true);
        this.SetIgnoreCredited(false);
        this.SetShowSymbols(false);
        this.SetDueDays(365);
        this.SetFilterByDate(true);
    }
    public AppContext GetCompany()
    {
        return this.company;
    }
    public void SetCompany(AppContext value)
    {
        this.company = value;
    }
    public string GetSettingsPath()
    {
        return this.settingsPath;
    }
    public void SetSettingsPath(string value)
    {
        this.settingsPath = value;
    }
    public RecordArchive GetArchive()
    {
        return this.archive;
    }
    public void SetArchive(RecordArchive value)
    {
        this.archive = value;
    }
    public string GetErrorText()
    {
        return this.errorText;
    }
    private void SetErrorText(string value)
    {
        this.errorText = value;
    }
    public bool GetIgnoreUnpaid()
    {
        return this.ignoreUnpaid;
    }
    public void SetIgnoreUnpaid(bool value)
    {
        this.ignoreUnpaid = value;
    }
    public bool GetIgnoreCredited()
    {
        return this.ignoreCredited;
    }
    public void SetIgnoreCredited(bool value)
    {
        this.ignoreCredited = value;
    }
    public bool GetShowSymbols()
    {
        return this.showSymbols;
    }
    public void SetShowSymbols(bool value)
    {
        this.showSymbols = value;
    }
    public bool GetFilterByDate()
    {
        return this.filterByDate;
    }
    public void SetFilterByDate(bool value)
    {
        this.filterByDate = value;
    }
    public int GetDueDays()
    {
        return this.dueDays;
    }
    public void SetDueDays(int value)
    {
        this.dueDays = value;
    }
    public decimal GetPaymentAmount()
    {
        return this.paymentAmount;
    }
    public void SetPaymentAmount(decimal value)
    {
        this.paymentAmount = value;
    }
    public bool GetMarkAsPaid()
    {
        return this.markAsPaid;
    }
    public void SetMarkAsPaid(bool value)
    {
        this.markAsPaid = value;
    }
    public DateTime GetPaymentDate()
    {
        return this.paymentDate;
    }
    public void SetPaymentDate(DateTime value)
    {
        this.paymentDate = value;
    }
    /// <summary>
    /// Returns true only when loading succeeds, the dialog closes with OK and saving succeeds; a
    /// cancelled dialog returns false and writes nothing.
    /// </summary>
    public bool EditSettings()
    {
        bool result = false;
        if (!this.LoadSettings())
        {
            // A failed load reports errorText through the company and stops before the dialog
            // opens.
            this.GetCompany().ShowMessage(this.GetErrorText(), false);
            return result;
        }
        using (SettingsForm2 settingsForm = new SettingsForm2())
        {
            // SaveSettings writes whatever values this instance holds once the dialog closes, so
            // the dialog works on this object directly.
            settingsForm.SetSettings(this);
            if (settingsForm.ShowDialog() == DialogResult.OK)
            {
                result = this.SaveSettings();
            }
        }
        return result;
    }

    /// <summary>
    /// The last three values come from the archive record rather than the settings file, so they
    /// are kept in sync with it on every load.
    /// </summary>
    public bool LoadSettings()
    {
        // The store is opened on the current settingsPath, which is the value SaveSettings last
        // replaced with the store's Content().
        SettingsStore store = new SettingsStore(this.GetSettingsPath(), false);
        this.SetIgnoreUnpaid(store.ReadBool(StringTable.Get(1764295116), StringTable.Get(1764302451), true));
        this.SetIgnoreCredited(store.ReadBool(StringTable.Get(1764295116), StringTable.Get(1764302236), false));
        this.SetShowSymbols(store.ReadBool(StringTable.Get(1764295116), StringTable.Get(1764314439), false));
        this.SetFilterByDate(store.ReadBool(StringTable.Get(1764295116), StringTable.Get(1764314477), true));
        this.SetDueDays(store.ReadInt(StringTable.Get(1764295116), StringTable.Get(1764314242), 365));
        this.SetMarkAsPaid(this.GetArchive().GetUseFilter());
        this.SetPaymentDate(this.GetArchive().GetLastRun());
        this.SetPaymentAmount(this.GetArchive().GetThreshold());
        // The store is released only after every read, and the local is cleared so it is not
        // reused.
        store.Release();
        store = null;
        return true;
    }

    public bool SaveSettings()
    {
        // Saving starts from an empty store rather than the current path, so only the five entries
        // written below end up in it.
        SettingsStore store = new SettingsStore(string.Empty, false);
        store.WriteBool(StringTable.Get(1764295116), StringTable.Get(1764302451), this.GetIgnoreUnpaid(), false);
        store.WriteBool(StringTable.Get(1764295116), StringTable.Get(1764302236), this.GetIgnoreCredited(), false);
        store.WriteBool(StringTable.Get(1764295116), StringTable.Get(1764314439), this.GetShowSymbols(), false);
        store.WriteBool(StringTable.Get(1764295116), StringTable.Get(1764314477), this.GetFilterByDate(), false);
        store.WriteInt(StringTable.Get(1764295116), StringTable.Get(1764314242), this.GetDueDays(), false);
        // These three values go back to the archive object, not to the store, which is why
        // LoadSettings reads them from the archive.
        this.GetArchive().SetUseFilter(this.GetMarkAsPaid());
        this.GetArchive().SetLastRun(this.GetPaymentDate());
        this.GetArchive().SetThreshold(this.GetPaymentAmount());
        // Save must come before Content() so that the stored settingsPath reflects the written
        // entries; Release comes last, after the content has been read.
        store.Save();
        this.SetSettingsPath(store.Content());
        store.Release();
        store = null;
        return true;
    }
    /// <summary>
    /// Builds a footer from the most recent date in the current period and, when showSymbols is
    /// set, a second most recent date from another query, then fills them into one format string.
    /// </summary>
    public string BuildFooter()
    {
        // Fallback text that stays in the footer when the query returns no record.
        string lastDate = StringTable.Get(1764302261);
        ColumnSpec columns = new ColumnSpec();
        // Sorting the date column descending and fetching from offset 0 with a count of 1 returns
        // only the newest row.
        columns.Add(StringTable.Get(1764296593), FilterOperator.Descending);
        Connection connection = this.GetCompany().GetDatabase().GetConnection();
        string query = StringTable.Get(1764294773);
        string[] conditions = new string[3];
        // Restricts the query to the database's current period number.
        conditions[0] = string.Format(StringTable.Get(1764294863), this.GetCompany().GetDatabase().GetCurrentPeriod().Number);
        conditions[1] = StringTable.Get(1764294740);
        conditions[2] = StringTable.Get(1764302094);
        QueryResult record = RecordQueries.FetchFirstRecord(connection, query, RecordQueries.HashUtil.BuildConditions(conditions), null, columns, 0, 1);
        string symbolsLabel;
        string symbolsPrefix;
        string symbolsDate;
        if (record != null)
        {
            DateTime dateTime = record.Field(StringTable.Get(1764296593)).AsDateTime();
            lastDate = dateTime.ToString(StringTable.Get(1764302129));
        }
        // When showSymbols is false, placeholders 0, 2 and 3 format as empty strings, leaving only
        // lastDate visible in the footer.
        symbolsLabel = (this.GetShowSymbols() ? StringTable.Get(1764314276) : string.Empty);
        symbolsPrefix = (this.GetShowSymbols() ? StringTable.Get(1764314129) : string.Empty);
        symbolsDate = string.Empty;
        if (this.GetShowSymbols())
        {
            symbolsDate = StringTable.Get(1764314210);
            // A fresh ColumnSpec replaces the first one, so the second query sorts only on its own
            // date column.
            columns = new ColumnSpec();
            columns.Add(StringTable.Get(1764299574), FilterOperator.Descending);
            Connection symbolsConnection = this.GetCompany().GetDatabase().GetConnection();
            string symbolsQuery = StringTable.Get(1764316105);
            string[] symbolsConditions = new string[2];
            symbolsConditions[0] = string.Format(StringTable.Get(1764294863), this.GetCompany().GetDatabase().GetCurrentPeriod().Number);
            symbolsConditions[1] = StringTable.Get(1764316102);
            QueryResult symbolsRecord = RecordQueries.FetchFirstRecord(symbolsConnection, symbolsQuery, RecordQueries.HashUtil.BuildConditions(symbolsConditions), null, columns, 0, 1);
            if (symbolsRecord != null)
            {
                // If no record is found, symbolsDate keeps the fallback text assigned above.
                symbolsDate = symbolsRecord.Field(StringTable.Get(1764299574)).AsDateTime().ToString(StringTable.Get(1764302129));
            }
        }
        string format = StringTable.Get(1764316138);
        return string.Format(format, symbolsLabel, lastDate, symbolsPrefix, symbolsDate);
    }
    /// <summary>
    /// Fills items with up to 50 rows of positive amount, numbered from 1, and writes a note to the
    /// dashboard about how many more were found; it returns false, with the partial list, when the
    /// company reports cancellation.
    /// </summary>
    public bool CollectDueItems(ReportGenerator report, out List<PaymentItem> items, DashboardSettings dashboard)
    {
        bool result = false;
        items = new List<PaymentItem>();
        string dateFilter = string.Empty;
        if (this.GetFilterByDate())
        {
            string filterFormat = StringTable.Get(1764315725);
            DateTime now = DateTime.Now;
            DateTime today = now.Date;
            // The cutoff is today's midnight minus dueDays, for example 30 days before today when
            // dueDays is 30; invariant culture keeps the date text in the form the DataTable
            // filter parser reads.
            dateFilter = string.Format(filterFormat, Convert.ToString(today.AddDays(this.GetDueDays() * -1), CultureInfo.InvariantCulture));
        }
        int order = 0;
        int maxItems = 50;
        int dueCount = 0;
        // An empty filter selects every row; the second argument gives the sort order that decides
        // which rows land in the first 50.
        DataRow[] rows = report.GetDetailTable().Select(dateFilter, StringTable.Get(1764315764));
        foreach (DataRow dataRow in rows)
        {
            if (this.GetCompany().IsCancelled())
            {
                // Leaving here skips the dashboard note, and items keeps whatever was collected so
                // far.
                return result;
            }
            // When ignoreUnpaid is set, rows with this flag set are skipped. The cast requires the
            // column to hold a non-null bool.
            if (this.GetIgnoreUnpaid() && (bool)dataRow[StringTable.Get(1764319886)])
            {
                continue;
            }
            // Same rule as above, applied to the credited flag when ignoreCredited is set.
            if (this.GetIgnoreCredited() && (bool)dataRow[StringTable.Get(1764319924)])
            {
                continue;
            }
            decimal amount = new decimal(0);
            if (this.GetShowSymbols())
            {
                // With showSymbols the amount is the smaller of the two columns, for example 120
                // and 80 give 80; both columns must hold non-null decimals for the casts.
                if ((decimal)dataRow[StringTable.Get(1764315750)] >= (decimal)dataRow[StringTable.Get(1764315529)])
                {
                    amount = (decimal)dataRow[StringTable.Get(1764315529)];
                }
                else
                {
                    amount = (decimal)dataRow[StringTable.Get(1764315750)];
                }
            }
            else
            {
                amount = (decimal)dataRow[StringTable.Get(1764315750)];
            }
            // Rows whose amount is zero or negative are neither counted nor listed.
            if (amount > new decimal(0))
            {
                dueCount++;
                // dueCount keeps growing past the limit so the overflow can be reported; 53
                // positive rows give 50 items and 3 remaining.
                if (dueCount <= maxItems)
                {
                    order++;
                    PaymentItem item = new PaymentItem();
                    item.Poradi = order;
                    item.NazevFirmy = dataRow[StringTable.Get(1764301950)].ToString();
                    item.PopisDokladu = dataRow[StringTable.Get(1764315570)].ToString();
                    item.Splatno = (DateTime)dataRow[StringTable.Get(1764320117)];
                    item.VS = dataRow[StringTable.Get(1764315557)].ToString();
                    item.CisloUctu = dataRow[StringTable.Get(1764315605)].ToString();
                    item.Castka = amount;
                    // A DBNull value converts to an empty string, so a null currency also falls
                    // back to the database currency.
                    item.Mena = (string.IsNullOrEmpty(dataRow[StringTable.Get(1764308003)].ToString()) ? this.GetCompany().GetDatabase().GetCurrency() : dataRow[StringTable.Get(1764308003)].ToString());
                    items.Add(item);
                }
            }
        }
        // The note is set only on overflow; otherwise the dashboard's existing value is left
        // unchanged.
        if (dueCount > items.Count)
        {
            int remaining = dueCount - items.Count;
            // One remaining row uses a fixed text, two to four use one format and five or more use
            // another, each filled with the count.
            switch (remaining)
            {
                case 1:
                    dashboard.SplatnaFakturaPoznamkaNaKonci = StringTable.Get(1764315589);
                    break;
                case 2:
                case 3:
                case 4:
                    dashboard.SplatnaFakturaPoznamkaNaKonci = string.Format(StringTable.Get(1764315406), remaining);
                    break;
                default:
                    dashboard.SplatnaFakturaPoznamkaNaKonci = string.Format(StringTable.Get(1764315477), remaining);
                    break;
            }
        }
        result = true;
        return result;
    }
}
public sealed class ItemCollection : List<ColumnInfo>
{
    /// <summary>
    /// Lowercases the key with the current culture and returns the first item whose LowerName
    /// matches, or null if none does; a null key throws before the scan.
    /// </summary>
    public ColumnInfo FindByKey(string key)
    {
        key = key.ToLower();
        foreach (ColumnInfo item in this)
        {
            if (item.LowerName == key)
            {
                return item;
            }
        }
        return null;
    }
}
