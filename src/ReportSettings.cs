/*
 * Keeps report options with built-in defaults and loads and saves them under one settings section.
 * EditSettings loads the options, shows a settings form and saves only on OK. BuildReport runs at
 * most two passes, current year then previous year. Each pass calls BuildPeriod, which sums the
 * generator's rows per key, sorts the totals, keeps the first topCount and adds one CustomerItem
 * with its InvoiceItems. GetYearRange supplies the calendar-year bounds used by both
 * GetPeriodRange and BuildPeriod, and the host's cancellation flag can stop the work between rows
 * or between periods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

internal sealed partial class ReportSettings
{
    private AppContext host;

    private string iniPath;

    private string profileName;

    private bool useTaxBase;

    private bool includeDetails;

    private bool showSummary;

    private bool showNames;

    private bool includeYearToDate;

    private bool includePreviousYear;

    /// <summary>
    /// Limit on the items BuildPeriod emits per period, 20 by default. A value of zero or less
    /// still lets one item through, because the check runs after the first item is added.
    /// </summary>
    private int topCount;

    /// <summary>
    /// These defaults match the fallbacks in LoadSettings, so a missing key gives the same value as
    /// a new instance.
    /// </summary>
    public ReportSettings(AppContext host, string iniPath)
    {
        SetHost(host);
        SetIniPath(iniPath);
        SetUseTaxBase(false);
        SetIncludeDetails(true);
        SetShowSummary(true);
        SetShowNames(false);
        SetIncludeYearToDate(true);
        SetIncludePreviousYear(false);
        SetTopCount(20);
    }

    public AppContext GetHost()
    {
        return host;
    }

    public void SetHost(AppContext host)
    {
        this.host = host;
    }

    public string GetIniPath()
    {
        return iniPath;
    }

    public void SetIniPath(string iniPath)
    {
        this.iniPath = iniPath;
    }

    public string GetProfileName()
    {
        return profileName;
    }

    public bool GetUseTaxBase()
    {
        return useTaxBase;
    }

    public void SetUseTaxBase(bool useTaxBase)
    {
        this.useTaxBase = useTaxBase;
    }

    public bool GetIncludeDetails()
    {
        return includeDetails;
    }

    public void SetIncludeDetails(bool includeDetails)
    {
        this.includeDetails = includeDetails;
    }

    public bool GetShowSummary()
    {
        return showSummary;
    }

    public void SetShowSummary(bool showSummary)
    {
        this.showSummary = showSummary;
    }

    public bool GetShowNames()
    {
        return showNames;
    }

    public void SetShowNames(bool showNames)
    {
        this.showNames = showNames;
    }

    public bool GetIncludeYearToDate()
    {
        return includeYearToDate;
    }

    public void SetIncludeYearToDate(bool includeYearToDate)
    {
        this.includeYearToDate = includeYearToDate;
    }

    public bool GetIncludePreviousYear()
    {
        return includePreviousYear;
    }

    public void SetIncludePreviousYear(bool includePreviousYear)
    {
        this.includePreviousYear = includePreviousYear;
    }

    public int GetTopCount()
    {
        return topCount;
    }

    public void SetTopCount(int topCount)
    {
        this.topCount = topCount;
    }

    /// <summary>
    /// Returns true only when the form is confirmed and the save succeeds. A failed load is
    /// reported through the host with the profile name, and no form is shown.
    /// </summary>
    public bool EditSettings()
    {
        bool result = false;
        if (!LoadSettings())
        {
            GetHost().ShowSettingsError(GetProfileName(), false);
        }
        else
        {
            using (DashboardSettingsForm form = new DashboardSettingsForm())
            {
                form.SetOptions(this);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    result = SaveSettings();
                }
                return result;
            }
        }
        return result;
    }

    /// <summary>
    /// Every key is read from the same section with the constructor's default as fallback, and the
    /// store is released after the last read.
    /// </summary>
    public bool LoadSettings()
    {
        SettingsStore store = new SettingsStore(GetIniPath(), false);
        SetUseTaxBase(store.ReadBool(StringTable.Get(1764295116), StringTable.Get(1764334215), false));
        SetIncludeDetails(store.ReadBool(StringTable.Get(1764295116), StringTable.Get(1764337968), true));
        SetShowSummary(store.ReadBool(StringTable.Get(1764295116), StringTable.Get(1764338010), true));
        SetShowNames(store.ReadBool(StringTable.Get(1764295116), StringTable.Get(1764334254), false));
        SetIncludeYearToDate(store.ReadBool(StringTable.Get(1764295116), StringTable.Get(1764334293), true));
        SetIncludePreviousYear(store.ReadBool(StringTable.Get(1764295116), StringTable.Get(1764334333), false));
        SetTopCount(store.ReadInt(StringTable.Get(1764295116), StringTable.Get(1764302211), 20));
        store.Release();
        return true;
    }

    /// <summary>
    /// Writes the same section and keys that LoadSettings reads. After Save, store.Content()
    /// replaces iniPath, and LoadSettings later passes that value to the SettingsStore constructor.
    /// </summary>
    public bool SaveSettings()
    {
        SettingsStore store = new SettingsStore(string.Empty, false);
        store.WriteBool(StringTable.Get(1764295116), StringTable.Get(1764334215), GetUseTaxBase(), false);
        store.WriteBool(StringTable.Get(1764295116), StringTable.Get(1764337968), GetIncludeDetails(), false);
        store.WriteBool(StringTable.Get(1764295116), StringTable.Get(1764338010), GetShowSummary(), false);
        store.WriteBool(StringTable.Get(1764295116), StringTable.Get(1764334254), GetShowNames(), false);
        store.WriteBool(StringTable.Get(1764295116), StringTable.Get(1764334293), GetIncludeYearToDate(), false);
        store.WriteBool(StringTable.Get(1764295116), StringTable.Get(1764334333), GetIncludePreviousYear(), false);
        store.WriteInt(StringTable.Get(1764295116), StringTable.Get(1764302211), GetTopCount(), false);
        store.Save();
        SetIniPath(store.Content());
        store.Release();
        return true;
    }

    /// <summary>
    /// min starts at MaxValue and max at MinValue, so the first included year replaces both. If
    /// neither year is included, min stays greater than max. With both years included, min is 1
    /// January of the previous year and max is 31 December of the current year.
    /// </summary>
    public void GetPeriodRange(out DateTime min, out DateTime max)
    {
        min = DateTime.MaxValue;
        max = DateTime.MinValue;
        DateTime periodFrom = DateTime.MinValue;
        DateTime periodTo = DateTime.MinValue;
        if (GetIncludeYearToDate())
        {
            GetYearRange(PeriodKind.CurrentYear, out periodFrom, out periodTo);
            if (periodFrom < min)
            {
                min = periodFrom;
            }
            if (periodTo > max)
            {
                max = periodTo;
            }
        }
        if (GetIncludePreviousYear())
        {
            GetYearRange(PeriodKind.PreviousYear, out periodFrom, out periodTo);
            if (periodFrom < min)
            {
                min = periodFrom;
            }
            if (periodTo > max)
            {
                max = periodTo;
            }
        }
    }

    /// <summary>
    /// Details only gives the details text, plus the names text when names are shown. Summary only
    /// gives the summary text. Both are joined by a separator. With neither, an empty string goes
    /// into the template.
    /// </summary>
    public string BuildHeaderText()
    {
        string result = string.Empty;
        string text = string.Empty;
        if (GetIncludeDetails())
        {
            text = StringTable.Get(1764337830);
            if (GetShowNames())
            {
                text += StringTable.Get(1764334310);
            }
        }
        if (GetShowSummary())
        {
            if (!string.IsNullOrEmpty(text))
            {
                text += StringTable.Get(1764337871);
            }
            text += StringTable.Get(1764337913);
        }
        result = string.Format(StringTable.Get(1764334082), text);
        return result;
    }

    /// <summary>
    /// The lists are created here and filled by BuildPeriod. The method returns false on
    /// cancellation, and periods finished before that stay in the lists.
    /// </summary>
    public bool BuildReport(ReportGenerator generator, out List<InvoiceItem> items, out List<CustomerItem> customers)
    {
        bool result = false;
        items = new List<InvoiceItem>();
        customers = new List<CustomerItem>();
        CustomerItem customer = null;
        int index = 0;
        PeriodKind kind = PeriodKind.CurrentYear;
        for (int pass = 1; pass <= 2; pass++)
        {
            switch (pass)
            {
                case 1:
                    if (!GetIncludeYearToDate())
                    {
                        continue;
                    }
                    kind = PeriodKind.CurrentYear;
                    break;
                case 2:
                    if (!GetIncludePreviousYear())
                    {
                        continue;
                    }
                    kind = PeriodKind.PreviousYear;
                    break;
            }
            // Skipped passes don't advance index, so the included periods get IDs counted from 1.
            // If only the previous year is included, its customer gets ID 1.
            index++;
            customer = new CustomerItem();
            customer.ID = index;
            customer.Poradi = index;
            BuildPeriod(generator, kind, customer, ref items, ref customers);
            // Checked after each period, so a period that stopped early ends the report instead of
            // going on to the next pass.
            if (GetHost().IsCancelled())
            {
                return result;
            }
        }
        result = true;
        return result;
    }

    /// <summary>
    /// Fills the customer's header fields and gathers the period's totals. It appends the items and
    /// then the customer, unless cancellation stops it first.
    /// </summary>
    private void BuildPeriod(ReportGenerator generator, PeriodKind kind, CustomerItem customer, ref List<InvoiceItem> items, ref List<CustomerItem> customers)
    {
        DateTime periodFrom = DateTime.MinValue;
        DateTime periodTo = DateTime.MinValue;
        GetYearRange(kind, out periodFrom, out periodTo);
        customer.Nazev = string.Format(StringTable.Get(1764334003), GetTopCount());
        customer.PridatObdobiDoNazvu = true;
        customer.DatumOd = periodFrom;
        customer.DatumDo = periodTo;
        customer.Celkem_DM = 0m;
        customer.NejvyssiCastka_DM = 0m;
        // Grouping table holding a string key, a name and a decimal total. The primary key on the
        // key column keeps one total row per key.
        DataTable dataTable = new DataTable(StringTable.Get(1764334052));
        dataTable.Columns.Add(StringTable.Get(1764301889), typeof(string));
        dataTable.Columns.Add(StringTable.Get(1764301950), typeof(string));
        dataTable.Columns.Add(StringTable.Get(1764333835), typeof(decimal));
        dataTable.PrimaryKey = new DataColumn[]
        {
            dataTable.Columns[StringTable.Get(1764301889)]
        };
        DataRow[] matches = null;
        DataRow totalRow = null;
        // The period bounds are formatted with the invariant culture, so the dates in the filter
        // expression don't depend on the current culture.
        foreach (DataRow sourceRow in generator.GetReportTable().Select(string.Format(StringTable.Get(1764339640), Convert.ToString(periodFrom, CultureInfo.InvariantCulture), Convert.ToString(periodTo, CultureInfo.InvariantCulture))))
        {
            if (GetHost().IsCancelled())
            {
                return;
            }
            // When names are shown, only rows whose boolean column is true are counted; otherwise
            // every row in the period is counted.
            if (!GetShowNames() || (bool)sourceRow[StringTable.Get(1764336057)])
            {
                string value = sourceRow[StringTable.Get(1764319911)].ToString();
                matches = dataTable.Select(string.Format(StringTable.Get(1764319944), value));
                // The first row for a key creates its total at zero. A key of zero takes a fixed
                // name from the string table instead of the row's name.
                if (matches.Length == 0)
                {
                    totalRow = dataTable.NewRow();
                    totalRow[StringTable.Get(1764301889)] = value;
                    totalRow[StringTable.Get(1764301950)] = (((int)sourceRow[StringTable.Get(1764319911)] == 0) ? StringTable.Get(1764319997) : sourceRow[StringTable.Get(1764301950)]);
                    totalRow[StringTable.Get(1764333835)] = 0m;
                    dataTable.Rows.Add(totalRow);
                }
                else
                {
                    totalRow = matches[0];
                }
                totalRow.BeginEdit();
                // The flag chooses which pair of source columns is added to the total. A row with
                // 100 in one column and 21 in the other adds 121.
                if (GetUseTaxBase())
                {
                    totalRow[StringTable.Get(1764333835)] = (decimal)totalRow[StringTable.Get(1764333835)] + (decimal)sourceRow[StringTable.Get(1764336092)] + (decimal)sourceRow[StringTable.Get(1764336109)];
                }
                else
                {
                    totalRow[StringTable.Get(1764333835)] = (decimal)totalRow[StringTable.Get(1764333835)] + (decimal)sourceRow[StringTable.Get(1764336040)] + (decimal)sourceRow[StringTable.Get(1764336064)];
                }
                totalRow.AcceptChanges();
            }
        }
        int itemCount = 0;
        // Totals come back in the order of the sort expression and are numbered from 1. Each total
        // adds to the customer's sum and can raise its highest amount.
        foreach (DataRow row in dataTable.Select(string.Empty, StringTable.Get(1764333883)))
        {
            itemCount++;
            InvoiceItem item = new InvoiceItem
            {
                ParentID = customer.ID,
                Poradi = itemCount,
                Nazev = row[StringTable.Get(1764301950)].ToString(),
                Castka_DM = (decimal)row[StringTable.Get(1764333835)]
            };
            customer.Celkem_DM += item.Castka_DM;
            if (item.Castka_DM > customer.NejvyssiCastka_DM)
            {
                customer.NejvyssiCastka_DM = item.Castka_DM;
            }
            items.Add(item);
            // With topCount 20 and 27 grouped keys, 20 items are emitted and 7 are left for the
            // closing note.
            if (itemCount >= GetTopCount())
            {
                break;
            }
        }
        if (dataTable.Rows.Count > itemCount)
        {
            int rest = dataTable.Rows.Count - itemCount;
            // A remainder of 1, of 2 to 4, or of 5 or more picks one of three texts; the last two
            // get the count inserted.
            switch (rest)
            {
                case 1:
                    customer.PoznamkaNaKonci = StringTable.Get(1764333856);
                    break;
                case 2:
                case 3:
                case 4:
                    customer.PoznamkaNaKonci = string.Format(StringTable.Get(1764333935), rest);
                    break;
                default:
                    customer.PoznamkaNaKonci = string.Format(StringTable.Get(1764333740), rest);
                    break;
            }
        }
        customers.Add(customer);
    }

    /// <summary>
    /// Bounds are midnight on 1 January and on 31 December of the chosen year. Any other kind
    /// leaves both at MinValue.
    /// </summary>
    private void GetYearRange(PeriodKind kind, out DateTime from, out DateTime to)
    {
        from = DateTime.MinValue;
        to = DateTime.MinValue;
        switch (kind)
        {
            case PeriodKind.CurrentYear:
            {
                DateTime now = DateTime.Now;
                from = new DateTime(now.Year, 1, 1);
                DateTime nowAgain = DateTime.Now;
                to = new DateTime(nowAgain.Year, 12, 31);
                return;
            }
            default:
                return;
            case PeriodKind.PreviousYear:
                from = new DateTime(DateTime.Now.Year - 1, 1, 1);
                to = new DateTime(DateTime.Now.Year - 1, 12, 31);
                return;
        }
    }
}
