using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using AgingSection = ReportSection;
using AgingDetailLine = DocumentGroup;

internal sealed class AgingReport2
{
    private AppContext session;

    private string reportTitle;

    private RecordArchive dataSource;

    private string footerText;

    private bool includeCurrent;

    private bool skipFlagged;

    private bool excludeOnHold;

    private int maxDays;

    private decimal minimumBalance;

    private bool exportFlag;

    private DateTime reportDate;

    private int bucketCount;

    /// <summary>
    /// The defaults here match the fallback values used in LoadSettings.
    /// </summary>
    public AgingReport2(AppContext session, string reportTitle, RecordArchive dataSource)
    {
        this.SetSession(session);
        this.SetReportTitle(reportTitle);
        this.SetDataSource(dataSource);
        this.SetIncludeCurrent(false);
        this.SetMaxDays(0);
        this.SetMinimumBalance(0.0M);
        this.SetSkipFlagged(true);
        this.SetExcludeOnHold(false);
        this.SetBucketCount(20);
    }

    public AppContext GetSession() => this.session;

    public void SetSession(AppContext value) => this.session = value;

    public string GetReportTitle() => this.reportTitle;

    public void SetReportTitle(string value) => this.reportTitle = value;

    public RecordArchive GetDataSource() => this.dataSource;

    public void SetDataSource(RecordArchive value) => this.dataSource = value;

    public string GetFooterText() => this.footerText;

    private void SetFooterText(string value) => this.footerText = value;

    public bool GetIncludeCurrent() => this.includeCurrent;

    public void SetIncludeCurrent(bool value) => this.includeCurrent = value;

    public bool GetSkipFlagged() => this.skipFlagged;

    public void SetSkipFlagged(bool value) => this.skipFlagged = value;

    public bool GetExcludeOnHold() => this.excludeOnHold;

    public void SetExcludeOnHold(bool value) => this.excludeOnHold = value;

    public int GetMaxDays() => this.maxDays;

    public void SetMaxDays(int value) => this.maxDays = value;

    public decimal GetMinimumBalance() => this.minimumBalance;

    public void SetMinimumBalance(decimal value) => this.minimumBalance = value;

    public bool GetExportFlag() => this.exportFlag;

    public void SetExportFlag(bool value) => this.exportFlag = value;

    public DateTime GetReportDate() => this.reportDate;

    public void SetReportDate(DateTime value) => this.reportDate = value;

    public int GetBucketCount() => this.bucketCount;

    public void SetBucketCount(int value) => this.bucketCount = value;

    /// <summary>
    /// This returns true only when the settings load, the dialog closes with OK, and the save
    /// succeeds. Cancelling returns false without saving.
    /// </summary>
    public bool EditSettings()
    {
        bool boo = false;

        if (this.LoadSettings())
        {
            using (SettingsDialog dialog = new SettingsDialog())
            {
                dialog.SetSettings(this);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    bool flag2 = this.SaveSettings();
                    boo = flag2;
                }
            }
        }
        else
        {
            // Only reached if LoadSettings returns false, which the shown LoadSettings never does.
            this.GetSession().ShowMessage(this.GetFooterText(), false);
        }
        return boo;
    }

    public bool LoadSettings()
    {
        SettingsStore store = new SettingsStore(this.GetReportTitle(), false);
        this.SetIncludeCurrent(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764302385), false));
        this.SetMaxDays(store.ReadInt(StringTable.iv(1764295116), StringTable.iv(1764302408), 0));
        // The minimum balance is stored as text and parsed with the invariant culture, so
        // SaveSettings must write it with the same culture or the values will not read back.
        this.SetMinimumBalance(Convert.ToDecimal(store.ReadString(StringTable.iv(1764295116), StringTable.iv(1764320484), StringTable.iv(1764303845)), CultureInfo.InvariantCulture));
        this.SetSkipFlagged(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764302451), true));
        this.SetExcludeOnHold(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764302236), false));
        this.SetBucketCount(store.ReadInt(StringTable.iv(1764295116), StringTable.iv(1764302211), 20));
        // The export flag and report date are kept on the data source, not in the settings store.
        // They are copied here and written back in SaveSettings.
        this.SetExportFlag(this.GetDataSource().GetUseFilter());
        this.SetReportDate(this.GetDataSource().GetLastRun());

        store.Release();
        store = null;
        return true;
    }

    public bool SaveSettings()
    {
        SettingsStore store = new SettingsStore(string.Empty, false);

        store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764302385), this.GetIncludeCurrent(), false);
        store.WriteInt(StringTable.iv(1764295116), StringTable.iv(1764302408), this.GetMaxDays(), false);
        store.WriteString(StringTable.iv(1764295116), StringTable.iv(1764320484), Convert.ToString(this.GetMinimumBalance(), CultureInfo.InvariantCulture), false);
        store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764302451), this.GetSkipFlagged(), false);
        store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764302236), this.GetExcludeOnHold(), false);
        store.WriteInt(StringTable.iv(1764295116), StringTable.iv(1764302211), this.GetBucketCount(), false);
        this.GetDataSource().SetUseFilter(this.GetExportFlag());
        this.GetDataSource().SetLastRun(this.GetReportDate());

        store.Save();
        // After saving, reportTitle is replaced by the store content, and LoadSettings later
        // passes this value to the SettingsStore constructor.
        this.SetReportTitle(store.Content());
        store.Release();
        store = null;
        return true;
    }

    public string BuildSummaryText()
    {
        AppContext context = this.GetSession();
        ReportGenerator generator = context.GetDatabase();
        string str = string.Empty;
        string format = StringTable.iv(1764302261);

        ColumnSpec columnSpec = new ColumnSpec();
        columnSpec.Add(StringTable.iv(1764296593), FilterOperator.Max);

        // Asks for a single record, the Max of the column given in columnSpec. When no record
        // comes back, the default format text is used in place of a date.
        QueryResult evObj = RecordQueries.FetchFirstRecord(
            (DbConnection)generator.GetConnection(),
            StringTable.iv(1764294773),
            RecordQueries.HashUtil.BuildConditions(string.Format(StringTable.iv(1764294863), this.GetSession().GetDatabase().GetCurrentPeriod().Number), StringTable.iv(1764294740), StringTable.iv(1764302094)),
            null, columnSpec, 0, 1);
        if (evObj != null)
        {
            format = evObj.Field(StringTable.iv(1764296593)).AsDateTime().ToString(StringTable.iv(1764302129));
        }
        str = string.Format(StringTable.iv(1764320258), format);
        return str;
    }

    public bool BuildAgingBuckets(ReportGenerator generator, out List<AgingDetailLine> lines, out List<AgingSection> sections)
    {
        lines = new List<AgingDetailLine>();
        sections = new List<AgingSection>();
        AgingSection section;

        DataTable querTable = new DataTable(StringTable.iv(1764322103));
        querTable.Columns.Add(StringTable.iv(1764301889), typeof(string));
        querTable.Columns.Add(StringTable.iv(1764301950), typeof(string));
        querTable.Columns.Add(StringTable.iv(1764301935), typeof(decimal));
        querTable.Columns.Add(StringTable.iv(1764320139), typeof(int));
        querTable.Columns.Add(StringTable.iv(1764320191), typeof(int));
        DataColumn[] cols1 = new DataColumn[1];
        cols1[0] = querTable.Columns[StringTable.iv(1764301889)];
        querTable.PrimaryKey = cols1;

        DataTable intTable = new DataTable(StringTable.iv(1764320162));
        intTable.Columns.Add(StringTable.iv(1764320206), typeof(int));
        intTable.Columns.Add(StringTable.iv(1764299397), typeof(string));
        intTable.Columns.Add(StringTable.iv(1764301935), typeof(decimal));
        intTable.Columns.Add(StringTable.iv(1764320191), typeof(int));

        DataColumn[] cols2 = new DataColumn[1];
        cols2[0] = intTable.Columns[StringTable.iv(1764320206)];
        intTable.PrimaryKey = cols2;

        DataRow dataRow1;
        AgingDetailLine dataRow3;
        dataRow1 = intTable.NewRow();

        dataRow1[StringTable.iv(1764320206)] = 1;
        dataRow1[StringTable.iv(1764299397)] = StringTable.iv(1764320243);
        dataRow1[StringTable.iv(1764301935)] = 0M;
        dataRow1[StringTable.iv(1764320191)] = 0;
        intTable.Rows.Add(dataRow1);

        dataRow1 = intTable.NewRow();
        dataRow1[StringTable.iv(1764320206)] = 2;
        dataRow1[StringTable.iv(1764299397)] = StringTable.iv(1764320000);
        dataRow1[StringTable.iv(1764301935)] = 0M;
        dataRow1[StringTable.iv(1764320191)] = 0;
        intTable.Rows.Add(dataRow1);

        dataRow1 = intTable.NewRow();
        dataRow1[StringTable.iv(1764320206)] = 3;
        dataRow1[StringTable.iv(1764299397)] = StringTable.iv(1764320094);
        dataRow1[StringTable.iv(1764301935)] = 0M;
        dataRow1[StringTable.iv(1764320191)] = 0;
        intTable.Rows.Add(dataRow1);

        DataRow dataRow1a = null, dataRow1b;
        DataRow[] dataRows = null;
        int intervalIdx1 = 0, zbouIntervalIdx = 0;

        decimal zbyvaUhraditVIntervalechCelkem = 0;

        // Each adjustment row passes four filters, then adds its amount to its counterparty row in
        // querTable and to one of the three band rows in intTable. Every amount that passes is
        // also added to zbyvaUhraditVIntervalechCelkem.
        foreach (DataRow row in generator.GetAdjustmentTable().Rows)
        {
            // When current documents are excluded, a due date of today or later is skipped. The
            // comparison uses only the date part of the local clock.
            if (!this.GetIncludeCurrent())
            {
                DateTime l3 = (DateTime)row[StringTable.iv(1764320117)];
                if (l3.Date >= DateTime.Now.Date)
                    continue;
            }

            // A positive maxDays drops documents overdue between 1 and maxDays days. Documents
            // with zero or negative days overdue always pass this filter, and maxDays 0 turns it
            // off.
            if ((int)row[StringTable.iv(1764320099)] > 0 && this.GetMaxDays() > 0 && (int)row[StringTable.iv(1764320099)] <= this.GetMaxDays()) continue;

            // A flagged row is skipped when skipFlagged is set, and an on-hold row when
            // excludeOnHold is set.
            if (this.GetSkipFlagged() && (bool)row[StringTable.iv(1764319886)]) continue;

            if (this.GetExcludeOnHold() && (bool)row[StringTable.iv(1764319924)]) continue;


            string s = row[StringTable.iv(1764319911)].ToString();
            dataRows = querTable.Select(string.Format(StringTable.iv(1764319944), s));
            
            // querTable is keyed on the counterparty string, so each counterparty gets one row. It
            // is created at zero on first sight and then accumulated.
            if (dataRows.Length == 0)
            {
                dataRow1a = querTable.NewRow();
                dataRow1a[StringTable.iv(1764301889)] = s;
                // A counterparty id of 0 gets a fixed name from the table instead of the row's own
                // name.
                dataRow1a[StringTable.iv(1764301950)] = (int)row[StringTable.iv(1764319911)] == 0 ? StringTable.iv(1764319997) : row[StringTable.iv(1764301950)];
                dataRow1a[StringTable.iv(1764301935)] = 0M;
                dataRow1a[StringTable.iv(1764320139)] = 0;
                dataRow1a[StringTable.iv(1764320191)] = 0;

                querTable.Rows.Add(dataRow1a);
            }
            else
            {
                dataRow1a = dataRows[0];
            }

            dataRow1a.BeginEdit();
            // The amount adds to the running sum, the days column keeps the largest days overdue
            // seen, and the count goes up by one.
            dataRow1a[StringTable.iv(1764301935)] = (decimal)dataRow1a[StringTable.iv(1764301935)] + (decimal)row[StringTable.iv(1764319792)];
            if ((int)row[StringTable.iv(1764320099)] > (int)dataRow1a[StringTable.iv(1764320139)])
            {
                dataRow1a[StringTable.iv(1764320139)] = row[StringTable.iv(1764320099)];
            }
            dataRow1a[StringTable.iv(1764320191)] = (int)dataRow1a[StringTable.iv(1764320191)] + 1;
            dataRow1a.AcceptChanges();

            // Bands split on days overdue: 91 and more goes to band 3, 31 to 90 to band 2, and 30
            // or less, including zero or negative, to band 1.
            if ((int)row[StringTable.iv(1764320099)] > 90)
            {
                intervalIdx1 = 3;
            }
            else if ((int)row[StringTable.iv(1764320099)] > 30)
            {
                intervalIdx1 = 2;
            }
            else
            {
                intervalIdx1 = 1;
            }

            dataRows = intTable.Select(string.Format(StringTable.iv(1764319781), intervalIdx1));
            // This takes the first match without a check. It relies on rows 1, 2 and 3 having been
            // added to intTable above, since the index is always 1, 2 or 3.
            dataRow1b = dataRows[0];
            dataRow1b.BeginEdit();
            dataRow1b[StringTable.iv(1764301935)] = (decimal)dataRow1b[StringTable.iv(1764301935)] + (decimal)row[StringTable.iv(1764319792)];
            dataRow1b[StringTable.iv(1764320191)] = (int)dataRow1b[StringTable.iv(1764320191)] + 1;
            dataRow1b.AcceptChanges();

            zbyvaUhraditVIntervalechCelkem += (decimal)row[StringTable.iv(1764319792)];

        }

        // Section 1 holds the three overdue bands in band order. Its total and its largest value
        // are built from the band rows.
        section = new AgingSection();
        section.TypSestavyID = 1;
        section.ID = 1;
        section.Poradi = 1;
        section.Nazev = StringTable.iv(1764322139);
        section.ZbyvaUhraditCelkem_DM = new decimal(0);
        section.NejvyssiCastkaZbyvaUhraditCelkem_DM = new decimal(0);

        // Every band row is emitted, including empty ones, so section 1 always has exactly three
        // lines.
        foreach (DataRow dataRow2a in intTable.Select(string.Empty, StringTable.iv(1764319649)))
        {
            dataRow3 = new AgingDetailLine();
            dataRow3.ParentID = section.ID;
            dataRow3.Nazev = dataRow2a[StringTable.iv(1764299397)].ToString();
            dataRow3.Poradi = (int)dataRow2a[StringTable.iv(1764320206)];
            // Band lines carry no days-overdue value; only counterparty lines fill it in.
            dataRow3.DnuPoSplatMax = 0;
            dataRow3.PocetDokladu = (int)dataRow2a[StringTable.iv(1764320191)];
            dataRow3.ZbyvaUhraditCelkem_DM = (decimal)dataRow2a[StringTable.iv(1764301935)];

            section.ZbyvaUhraditCelkem_DM += dataRow3.ZbyvaUhraditCelkem_DM;
            if (dataRow3.ZbyvaUhraditCelkem_DM > section.NejvyssiCastkaZbyvaUhraditCelkem_DM)
            {
                section.NejvyssiCastkaZbyvaUhraditCelkem_DM = dataRow3.ZbyvaUhraditCelkem_DM;
            }

            lines.Add(dataRow3);
        }
        sections.Add(section);

        // Section 2 lists the largest counterparties, in the sort order given to Select. Its title
        // shows the bucket count.
        section = new AgingSection();
        section.TypSestavyID = 0;
        section.ID = 2;
        section.Poradi = 2;
        section.Nazev = string.Format(StringTable.iv(1764321980), this.GetBucketCount());
        section.ZbyvaUhraditCelkem_DM = new decimal(0);
        section.NejvyssiCastkaZbyvaUhraditCelkem_DM = new decimal(0);

        zbouIntervalIdx = 0;
        foreach (DataRow dataRow2c in querTable.Select(string.Empty, StringTable.iv(1764319713)))
        {
            zbouIntervalIdx++;
            dataRow3 = new AgingDetailLine();
            dataRow3.ParentID = section.ID;
            dataRow3.Poradi = zbouIntervalIdx;
            dataRow3.Nazev = dataRow2c[StringTable.iv(1764301950)].ToString();
            dataRow3.DnuPoSplatMax = (int)dataRow2c[StringTable.iv(1764320139)];
            dataRow3.PocetDokladu = (int)dataRow2c[StringTable.iv(1764320191)];
            dataRow3.ZbyvaUhraditCelkem_DM = (decimal)dataRow2c[StringTable.iv(1764301935)];

            if (dataRow3.ZbyvaUhraditCelkem_DM > section.NejvyssiCastkaZbyvaUhraditCelkem_DM)
            {
                section.NejvyssiCastkaZbyvaUhraditCelkem_DM = dataRow3.ZbyvaUhraditCelkem_DM;
            }

            lines.Add(dataRow3);
            // The break comes after the line is added, so a bucket count of 20 lists at most 20
            // counterparties. A count of 0 or less still lists the first one, because the index is
            // already 1 when it is compared.
            if (zbouIntervalIdx >= this.GetBucketCount())
                break;
        }

        // The section total is the sum over every counted document, not only the listed
        // counterparties. So once some are cut off, it can be larger than the sum of the shown
        // lines.
        section.ZbyvaUhraditCelkem_DM = zbyvaUhraditVIntervalechCelkem;

        // The leftover count compares all counterparties with those shown. For example, 27
        // counterparties with a bucket count of 20 leave 7 out, which takes the default message. A
        // count of 1 gets its own text and 2 to 4 share another, so the wording can follow a
        // grammatical plural.
        if (querTable.Rows.Count > zbouIntervalIdx)
        {
            int pocetKPreplneni;

            pocetKPreplneni = querTable.Rows.Count - zbouIntervalIdx;
            switch (pocetKPreplneni)
            {
                case 1:
                    section.PoznamkaNaKonci = StringTable.iv(1764322003);
                    break;
                case 2:
                case 3:
                case 4:
                    section.PoznamkaNaKonci = string.Format(StringTable.iv(1764321822), pocetKPreplneni);
                    break;
                default:
                    section.PoznamkaNaKonci = string.Format(StringTable.iv(1764321831), pocetKPreplneni);
                    break;
            }
        }
        sections.Add(section);

        return true;
    }
}
