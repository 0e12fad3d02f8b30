/*
 * Builds an aging report from an adjustment table and manages the filter settings that shape it.
 * EditSettings calls LoadSettings to fill the fields from a SettingsStore and the archive, shows
 * them in a dialog, and calls SaveSettings only when the dialog returns OK. BuildAgingBuckets
 * reads those fields while filtering adjustment rows, accumulates amounts per counterparty and per
 * day band in two in-memory DataTables, and turns them into two sections with detail lines.
 * BuildSummaryText separately queries the database for a Max value in the current period and
 * formats it into a summary string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using AgingSection = ReportSection;
using AgingDetailLine = DocumentGroup;

internal sealed class AgingReport2
{
    /// <summary>
    /// Source of the database used by BuildSummaryText and of the message display used by
    /// EditSettings.
    /// </summary>
    private AppContext session;

    /// <summary>
    /// Path handed to the SettingsStore constructor in LoadSettings; SaveSettings overwrites it
    /// with the saved store content.
    /// </summary>
    private string configPath;

    /// <summary>
    /// Holds the export flag and report date, which LoadSettings and SaveSettings copy to and from
    /// the fields below.
    /// </summary>
    private RecordArchive archive;

    /// <summary>
    /// Shown by EditSettings when LoadSettings returns false; only the private setter can change
    /// it.
    /// </summary>
    private string errorText;

    /// <summary>
    /// When false, BuildAgingBuckets skips every row whose due date is today or later.
    /// </summary>
    private bool includeCurrent;

    private bool skipFlagged;

    private bool excludeOnHold;

    /// <summary>
    /// When positive, rows whose day count is from 1 up to this value are skipped; 0 turns the
    /// filter off.
    /// </summary>
    private int maxDays;

    /// <summary>
    /// Stored as an invariant-culture string in the settings store rather than as a number.
    /// </summary>
    private decimal minimumBalance;

    private bool exportFlag;

    private DateTime reportDate;

    /// <summary>
    /// Caps the number of counterparty lines in the second section of BuildAgingBuckets.
    /// </summary>
    private int topItemCount;

    /// <summary>
    /// Defaults match the fallbacks LoadSettings passes to the store, except the minimum balance,
    /// which is read as a string; exportFlag and reportDate stay at false and DateTime.MinValue
    /// until LoadSettings runs.
    /// </summary>
    public AgingReport2(AppContext session, string configPath, RecordArchive archive)
    {
        this.SetSession(session);
        this.SetConfigPath(configPath);
        this.SetArchive(archive);
        this.SetIncludeCurrent(false);
        this.SetMaxDays(0);
        this.SetMinimumBalance(0.0M);
        this.SetSkipFlagged(true);
        this.SetExcludeOnHold(false);
        this.SetTopItemCount(20);
    }

    public AppContext GetSession() => this.session;

    public void SetSession(AppContext value) => this.session = value;

    public string GetConfigPath() => this.configPath;

    public void SetConfigPath(string value) => this.configPath = value;

    public RecordArchive GetArchive() => this.archive;

    public void SetArchive(RecordArchive value) => this.archive = value;

    public string GetErrorText() => this.errorText;

    private void SetErrorText(string value) => this.errorText = value;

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

    public int GetTopItemCount() => this.topItemCount;

    public void SetTopItemCount(int value) => this.topItemCount = value;

    /// <summary>
    /// Returns true only when settings load, the dialog closes with OK and SaveSettings succeeds; a
    /// cancelled dialog saves nothing and returns false.
    /// </summary>
    public bool EditSettings()
    {
        bool result = false;

        // Loading first means the dialog is given the stored values rather than whatever the
        // fields held before.
        if (this.LoadSettings())
        {
            using (SettingsDialog dialog = new SettingsDialog())
            {
                dialog.SetSettings(this);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    result = this.SaveSettings();
                }
            }
        }
        else
        {
            this.GetSession().ShowMessage(this.GetErrorText(), false);
        }
        return result;
    }

    /// <summary>
    /// Every key is read from one section, and each read supplies a fallback used when the key is
    /// absent.
    /// </summary>
    public bool LoadSettings()
    {
        SettingsStore store = new SettingsStore(this.GetConfigPath(), false);
        this.SetIncludeCurrent(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764302385), false));
        this.SetMaxDays(store.ReadInt(StringTable.iv(1764295116), StringTable.iv(1764302408), 0));
        // Parsing with InvariantCulture matches the invariant Convert.ToString in SaveSettings, so
        // text such as "12.50" reads back as 12.50 whatever the user's locale; text that is not a
        // number makes Convert.ToDecimal throw.
        this.SetMinimumBalance(Convert.ToDecimal(store.ReadString(StringTable.iv(1764295116), StringTable.iv(1764320484), StringTable.iv(1764303845)), CultureInfo.InvariantCulture));
        this.SetSkipFlagged(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764302451), true));
        this.SetExcludeOnHold(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764302236), false));
        this.SetTopItemCount(store.ReadInt(StringTable.iv(1764295116), StringTable.iv(1764302211), 20));
        // The export flag and report date are kept on the archive, not in the settings store.
        // They are copied here and written back in SaveSettings.
        this.SetExportFlag(this.GetArchive().GetUseFilter());
        this.SetReportDate(this.GetArchive().GetLastRun());

        // The store is released once every value has been copied into the fields.
        store.Release();
        store = null;
        return true;
    }

    public bool SaveSettings()
    {
        // The store is opened with an empty path rather than configPath; the result of Save is
        // taken back through Content below.
        SettingsStore store = new SettingsStore(string.Empty, false);

        // Keys and section match those in LoadSettings one for one, so a saved value is what the
        // next load reads.
        store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764302385), this.GetIncludeCurrent(), false);
        store.WriteInt(StringTable.iv(1764295116), StringTable.iv(1764302408), this.GetMaxDays(), false);
        store.WriteString(StringTable.iv(1764295116), StringTable.iv(1764320484), Convert.ToString(this.GetMinimumBalance(), CultureInfo.InvariantCulture), false);
        store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764302451), this.GetSkipFlagged(), false);
        store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764302236), this.GetExcludeOnHold(), false);
        store.WriteInt(StringTable.iv(1764295116), StringTable.iv(1764302211), this.GetTopItemCount(), false);
        this.GetArchive().SetUseFilter(this.GetExportFlag());
        this.GetArchive().SetLastRun(this.GetReportDate());

        store.Save();
        // After saving, configPath is replaced by the store content, and LoadSettings later
        // passes this value to the SettingsStore constructor.
        this.SetConfigPath(store.Content());
        store.Release();
        store = null;
        return true;
    }

    /// <summary>
    /// Returns a formatted summary whose date comes from a single Max query filtered on the current
    /// period number.
    /// </summary>
    public string BuildSummaryText()
    {
        AppContext context = this.GetSession();
        ReportGenerator generator = context.GetDatabase();
        string dateText = StringTable.iv(1764302261);

        ColumnSpec columnSpec = new ColumnSpec();
        columnSpec.Add(StringTable.iv(1764296593), FilterOperator.Max);

        // Asks for a single record, the Max of the column given in columnSpec. When no record
        // comes back, the default text is used in place of a date.
        QueryResult query = RecordQueries.FetchFirstRecord(
            generator.GetConnection(),
            StringTable.iv(1764294773),
            RecordQueries.HashUtil.BuildConditions(string.Format(StringTable.iv(1764294863), this.GetSession().GetDatabase().GetCurrentPeriod().Number), StringTable.iv(1764294740), StringTable.iv(1764302094)),
            null, columnSpec, 0, 1);
        if (query != null)
        {
            // The Max field is read as a DateTime and formatted with a fixed pattern from the
            // string table before being placed in the summary.
            dateText = query.Field(StringTable.iv(1764296593)).AsDateTime().ToString(StringTable.iv(1764302129));
        }
        return string.Format(StringTable.iv(1764320258), dateText);
    }

    /// <summary>
    /// Always returns true on its only return; lines holds the detail lines of both sections, told
    /// apart by ParentID 1 or 2.
    /// </summary>
    public bool BuildAgingBuckets(ReportGenerator generator, out List<AgingDetailLine> lines, out List<AgingSection> sections)
    {
        lines = new List<AgingDetailLine>();
        sections = new List<AgingSection>();
        AgingSection section;

        // Accumulator per counterparty with key, name, amount total, highest day count and row
        // count; the key column is the primary key.
        DataTable counterpartyTable = new DataTable(StringTable.iv(1764322103));
        counterpartyTable.Columns.Add(StringTable.iv(1764301889), typeof(string));
        counterpartyTable.Columns.Add(StringTable.iv(1764301950), typeof(string));
        counterpartyTable.Columns.Add(StringTable.iv(1764301935), typeof(decimal));
        counterpartyTable.Columns.Add(StringTable.iv(1764320139), typeof(int));
        counterpartyTable.Columns.Add(StringTable.iv(1764320191), typeof(int));
        DataColumn[] counterpartyPrimaryKey = new DataColumn[1];
        counterpartyPrimaryKey[0] = counterpartyTable.Columns[StringTable.iv(1764301889)];
        counterpartyTable.PrimaryKey = counterpartyPrimaryKey;

        // Accumulator per day band with band index, name, amount total and row count, keyed on the
        // index.
        DataTable bandTable = new DataTable(StringTable.iv(1764320162));
        bandTable.Columns.Add(StringTable.iv(1764320206), typeof(int));
        bandTable.Columns.Add(StringTable.iv(1764299397), typeof(string));
        bandTable.Columns.Add(StringTable.iv(1764301935), typeof(decimal));
        bandTable.Columns.Add(StringTable.iv(1764320191), typeof(int));

        DataColumn[] bandPrimaryKey = new DataColumn[1];
        bandPrimaryKey[0] = bandTable.Columns[StringTable.iv(1764320206)];
        bandTable.PrimaryKey = bandPrimaryKey;

        DataRow bandRow;
        AgingDetailLine line;
        // All three band rows are seeded at zero so each band appears in the first section even
        // with no rows, and so the Select below always finds a row.
        bandRow = bandTable.NewRow();

        bandRow[StringTable.iv(1764320206)] = 1;
        bandRow[StringTable.iv(1764299397)] = StringTable.iv(1764320243);
        bandRow[StringTable.iv(1764301935)] = 0M;
        bandRow[StringTable.iv(1764320191)] = 0;
        bandTable.Rows.Add(bandRow);

        bandRow = bandTable.NewRow();
        bandRow[StringTable.iv(1764320206)] = 2;
        bandRow[StringTable.iv(1764299397)] = StringTable.iv(1764320000);
        bandRow[StringTable.iv(1764301935)] = 0M;
        bandRow[StringTable.iv(1764320191)] = 0;
        bandTable.Rows.Add(bandRow);

        bandRow = bandTable.NewRow();
        bandRow[StringTable.iv(1764320206)] = 3;
        bandRow[StringTable.iv(1764299397)] = StringTable.iv(1764320094);
        bandRow[StringTable.iv(1764301935)] = 0M;
        bandRow[StringTable.iv(1764320191)] = 0;
        bandTable.Rows.Add(bandRow);

        DataRow counterpartyRow = null, documentBandRow;
        DataRow[] matches = null;
        int band = 0, listedCount = 0;

        // Running total of every amount that passes the filters, later used as the second
        // section's total.
        decimal zbyvaUhraditVIntervalechCelkem = 0;

        // Each adjustment row passes four filters, then adds its amount to its counterparty row in
        // counterpartyTable and to one of the three band rows in bandTable. Every amount that passes is
        // also added to zbyvaUhraditVIntervalechCelkem.
        foreach (DataRow row in generator.GetAdjustmentTable().Rows)
        {
            if (!this.GetIncludeCurrent())
            {
                DateTime dueDate = (DateTime)row[StringTable.iv(1764320117)];
                // Comparison is on local calendar dates: a row due today is skipped, one due
                // yesterday is kept.
                if (dueDate.Date >= DateTime.Now.Date)
                    continue;
            }

            // With maxDays 30, a row at 15 days is skipped, while rows at 0 or 45 days are kept.
            if ((int)row[StringTable.iv(1764320099)] > 0 && this.GetMaxDays() > 0 && (int)row[StringTable.iv(1764320099)] <= this.GetMaxDays()) continue;

            // A flagged row is skipped when skipFlagged is set, and an on-hold row when
            // excludeOnHold is set.
            if (this.GetSkipFlagged() && (bool)row[StringTable.iv(1764319886)]) continue;

            if (this.GetExcludeOnHold() && (bool)row[StringTable.iv(1764319924)]) continue;


            // The counterparty value is turned into a string and used in a Select filter against
            // the key column.
            string counterpartyKey = row[StringTable.iv(1764319911)].ToString();
            matches = counterpartyTable.Select(string.Format(StringTable.iv(1764319944), counterpartyKey));
            
            // counterpartyTable is keyed on the counterparty string, so each counterparty gets one row. It
            // is created at zero on first sight and then accumulated.
            if (matches.Length == 0)
            {
                counterpartyRow = counterpartyTable.NewRow();
                counterpartyRow[StringTable.iv(1764301889)] = counterpartyKey;
                // When the counterparty column read as an int is 0, a fixed name from the string
                // table replaces the row's name.
                counterpartyRow[StringTable.iv(1764301950)] = (int)row[StringTable.iv(1764319911)] == 0 ? StringTable.iv(1764319997) : row[StringTable.iv(1764301950)];
                counterpartyRow[StringTable.iv(1764301935)] = 0M;
                counterpartyRow[StringTable.iv(1764320139)] = 0;
                counterpartyRow[StringTable.iv(1764320191)] = 0;

                counterpartyTable.Rows.Add(counterpartyRow);
            }
            else
            {
                counterpartyRow = matches[0];
            }

            // AcceptChanges commits the edit and marks the row unchanged, since these tables only
            // serve as in-memory totals.
            counterpartyRow.BeginEdit();
            counterpartyRow[StringTable.iv(1764301935)] = (decimal)counterpartyRow[StringTable.iv(1764301935)] + (decimal)row[StringTable.iv(1764319792)];
            // The counterparty row keeps the highest day count seen among its rows.
            if ((int)row[StringTable.iv(1764320099)] > (int)counterpartyRow[StringTable.iv(1764320139)])
            {
                counterpartyRow[StringTable.iv(1764320139)] = row[StringTable.iv(1764320099)];
            }
            counterpartyRow[StringTable.iv(1764320191)] = (int)counterpartyRow[StringTable.iv(1764320191)] + 1;
            counterpartyRow.AcceptChanges();

            // Days above 90 go to band 3, 31 to 90 to band 2, and 30 or fewer, including 0 or
            // negative, to band 1; 45 gives band 2, 90 gives band 2, 91 gives band 3.
            if ((int)row[StringTable.iv(1764320099)] > 90)
            {
                band = 3;
            }
            else if ((int)row[StringTable.iv(1764320099)] > 30)
            {
                band = 2;
            }
            else
            {
                band = 1;
            }

            matches = bandTable.Select(string.Format(StringTable.iv(1764319781), band));
            // This takes the first match without a check. It relies on rows 1, 2 and 3 having been
            // added to bandTable above, since the index is always 1, 2 or 3.
            documentBandRow = matches[0];
            documentBandRow.BeginEdit();
            documentBandRow[StringTable.iv(1764301935)] = (decimal)documentBandRow[StringTable.iv(1764301935)] + (decimal)row[StringTable.iv(1764319792)];
            documentBandRow[StringTable.iv(1764320191)] = (int)documentBandRow[StringTable.iv(1764320191)] + 1;
            documentBandRow.AcceptChanges();

            zbyvaUhraditVIntervalechCelkem += (decimal)row[StringTable.iv(1764319792)];

        }

        // First section: one line per band, its total the sum of band amounts, equal to the
        // running total, and its highest line amount tracked.
        section = new AgingSection();
        section.TypSestavyID = 1;
        section.ID = 1;
        section.Poradi = 1;
        section.Nazev = StringTable.iv(1764322139);
        section.ZbyvaUhraditCelkem_DM = new decimal(0);
        section.NejvyssiCastkaZbyvaUhraditCelkem_DM = new decimal(0);

        // An empty filter returns all rows, ordered by the sort expression from the string table.
        foreach (DataRow sortedBand in bandTable.Select(string.Empty, StringTable.iv(1764319649)))
        {
            line = new AgingDetailLine();
            line.ParentID = section.ID;
            line.Nazev = sortedBand[StringTable.iv(1764299397)].ToString();
            line.Poradi = (int)sortedBand[StringTable.iv(1764320206)];
            // Band lines carry no day maximum; only counterparty lines fill DnuPoSplatMax.
            line.DnuPoSplatMax = 0;
            line.PocetDokladu = (int)sortedBand[StringTable.iv(1764320191)];
            line.ZbyvaUhraditCelkem_DM = (decimal)sortedBand[StringTable.iv(1764301935)];

            section.ZbyvaUhraditCelkem_DM += line.ZbyvaUhraditCelkem_DM;
            if (line.ZbyvaUhraditCelkem_DM > section.NejvyssiCastkaZbyvaUhraditCelkem_DM)
            {
                section.NejvyssiCastkaZbyvaUhraditCelkem_DM = line.ZbyvaUhraditCelkem_DM;
            }

            lines.Add(line);
        }
        sections.Add(section);

        // Second section lists counterparties, its name formatted with topItemCount.
        section = new AgingSection();
        section.TypSestavyID = 0;
        section.ID = 2;
        section.Poradi = 2;
        section.Nazev = string.Format(StringTable.iv(1764321980), this.GetTopItemCount());
        section.ZbyvaUhraditCelkem_DM = new decimal(0);
        section.NejvyssiCastkaZbyvaUhraditCelkem_DM = new decimal(0);

        listedCount = 0;
        // The limit is checked after a line is added, so with topItemCount 0 or below one line is
        // still listed when any counterparty exists.
        foreach (DataRow sortedCounterparty in counterpartyTable.Select(string.Empty, StringTable.iv(1764319713)))
        {
            listedCount++;
            line = new AgingDetailLine();
            line.ParentID = section.ID;
            line.Poradi = listedCount;
            line.Nazev = sortedCounterparty[StringTable.iv(1764301950)].ToString();
            line.DnuPoSplatMax = (int)sortedCounterparty[StringTable.iv(1764320139)];
            line.PocetDokladu = (int)sortedCounterparty[StringTable.iv(1764320191)];
            line.ZbyvaUhraditCelkem_DM = (decimal)sortedCounterparty[StringTable.iv(1764301935)];

            if (line.ZbyvaUhraditCelkem_DM > section.NejvyssiCastkaZbyvaUhraditCelkem_DM)
            {
                section.NejvyssiCastkaZbyvaUhraditCelkem_DM = line.ZbyvaUhraditCelkem_DM;
            }

            lines.Add(line);
            if (listedCount >= this.GetTopItemCount())
                break;
        }

        // The total covers every passing row, including counterparties cut off by the limit, not
        // just the listed lines.
        section.ZbyvaUhraditCelkem_DM = zbyvaUhraditVIntervalechCelkem;

        // Counterparties beyond the limit produce a closing note; with 25 counterparties and a
        // limit of 20, pocetKPreplneni is 5 and the default template is used.
        if (counterpartyTable.Rows.Count > listedCount)
        {
            int pocetKPreplneni;

            pocetKPreplneni = counterpartyTable.Rows.Count - listedCount;
            // One leftover uses a fixed text, two to four share one template, and five or more use
            // another.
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
