/*
 * Keeps a user-editable list of named formula items and two year flags, stored through
 * SettingsStore, and turns ledger records into a profit-and-loss report for the current and/or
 * previous calendar year. For each selected year BuildReport rebuilds the workData DataSet and
 * narrows periods to those overlapping the year. It then calls LoadCategories, LoadBalances and
 * ComputeResults in that order, each reading the tables the one before it filled. ComputeResults
 * rolls every leaf balance into parent rows through AddToParents and writes monthly and yearly
 * totals. BuildReport then flattens the month rows and the item formulas, applied through a
 * LedgerSheet, into three lists joined by ParentID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

internal sealed class ProfitLossReport
{
    /// <summary>
    /// Field name passed to record.Field wherever a record's date is needed; FindOrCreateMonthRow
    /// and LoadBalances both read it, so the month key and the year-end cut-off come from the same
    /// date.
    /// </summary>
    private string dateColumn = StringTable.iv(1764299574);
    /// <summary>
    /// Year bounds that BuildReport sets before it calls GetPeriods; GetPeriods, LoadBalances and
    /// the report sections all read them, so they must be assigned first in each year pass.
    /// </summary>
    private DateTime periodStart;
    private DateTime periodEnd;
    /// <summary>
    /// Periods overlapping the report year, ordered by Number descending; LoadCategories and
    /// LoadBalances both walk this list in that order.
    /// </summary>
    private List<PeriodRecord> periods;
    /// <summary>
    /// Scratch DataSet holding the categories, months and balances tables; CreateWorkData replaces
    /// it at the start of every year pass, so no rows from the current-year pass carry into the
    /// previous-year pass.
    /// </summary>
    private DataSet workData;
    /// <summary>
    /// Yearly sums that are reset at the start of ComputeResults and added to once per month row;
    /// BuildReport copies them into the summary ReportRow.
    /// </summary>
    private decimal totalCosts;
    private decimal totalRevenues;
    private decimal totalProfit;
    private AppContext context;
    /// <summary>
    /// Passed to the SettingsStore constructor by LoadSettings; after SaveSettings it holds
    /// whatever settings.Content() returned, so a later LoadSettings reads the content just saved
    /// rather than the value given to the constructor.
    /// </summary>
    private string settingsPath;
    private string reportName;
    private bool includeCurrentYear;
    private bool includePreviousYear;
    /// <summary>
    /// Item list edited through the dialog and saved with the settings: one row per item with a
    /// Guid, an order number, a name and a formula string that LedgerSheet.Apply evaluates per
    /// month.
    /// </summary>
    private DataTable resultTable;

    /// <summary>
    /// CreateResultTable must run here because LoadSettings, AddDefaultItems and the dialog all use
    /// GetResultTable without creating it; the year flags set here match the defaults LoadSettings
    /// falls back to.
    /// </summary>
    public ProfitLossReport(AppContext context, string filePath) {
        SetContext(context);
        SetSettingsPath(filePath);
        SetIncludeCurrentYear(true);
        SetIncludePreviousYear(false);
        CreateResultTable();
    }

    public AppContext GetContext()
    {
        return context;
    }

    public void SetContext(AppContext value)
    {
        context = value;
    }

    public string GetSettingsPath()
    {
        return settingsPath;
    }

    public void SetSettingsPath(string value)
    {
        settingsPath = value;
    }

    public string GetReportName()
    {
        return reportName;
    }

    private void SetReportName(string value)
    {
        reportName = value;
    }

    public bool GetIncludeCurrentYear()
    {
        return includeCurrentYear;
    }

    public void SetIncludeCurrentYear(bool value)
    {
        includeCurrentYear = value;
    }

    public bool GetIncludePreviousYear()
    {
        return includePreviousYear;
    }

    public void SetIncludePreviousYear(bool value)
    {
        includePreviousYear = value;
    }

    /// <summary>
    /// These fixed answers are the switches that LoadCategories, IsValidRecord and CalculatePercent
    /// consult; changing a return value changes which categories and records are counted and which
    /// base the percentage divides by.
    /// </summary>
    public bool CanIncludeUnpaid() {
        return true;
    }

    public bool CanIncludePaid() {
        return true;
    }

    public bool ExcludesDrafts() {
        return true;
    }

    public PercentBase GetPercentBase() {
        return PercentBase.Costs;
    }

    public DataTable GetResultTable()
    {
        return resultTable;
    }

    public void SetResultTable(DataTable value) {
        resultTable = value;
    }

    /// <summary>
    /// Loads the stored settings before the dialog opens, so the dialog starts from saved values;
    /// only an OK result writes them back. The return value is whatever SaveSettings returns, or
    /// false when loading fails or the dialog is dismissed.
    /// </summary>
    public bool EditSettings()
    {
        bool saved = false;
        if (!LoadSettings()) {
            // On a failed load the report name is shown through the context and false is returned
            // without opening the dialog.
            GetContext().ShowMessage(GetReportName(), false);
            return saved;
        }

        // The using block disposes the dialog whether or not the user confirms.
        using (ReportOptionsDialog dialog = new ReportOptionsDialog())
        {
            dialog.SetReport(this);
            if (dialog.ShowDialog() == DialogResult.OK) {
                saved = SaveSettings();
            }
        }
        return saved;
    }

    public bool LoadSettings() {
        int index;
        // Every value here is read under the same section key; the defaults true and false mirror
        // the constructor, so a missing entry leaves the flags as a fresh instance has them.
        SettingsStore settings = new SettingsStore(GetSettingsPath(), false);
        SetIncludeCurrentYear(settings.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764299554), true));
        SetIncludePreviousYear(settings.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764299592), false));
        // Rows are cleared and accepted before refilling, so repeated loads replace the list
        // instead of appending to it.
        GetResultTable().Rows.Clear();
        GetResultTable().AcceptChanges();
        SettingsStore itemSettings;
        DataRow dataRow;
        // The item list is stored as one nested settings string inside the main settings; an empty
        // value means no list was ever saved.
        string storedItems = settings.ReadString(StringTable.iv(1764295116), StringTable.iv(1764299647), string.Empty);
        if (!string.IsNullOrEmpty(storedItems)) {
            itemSettings = new SettingsStore(storedItems, false);
            // A count of zero or a missing count leaves the table empty. Defaults are added only
            // when the nested string itself is empty, so a list saved with no items stays empty.
            int count = itemSettings.ReadInt(StringTable.iv(1764295116), StringTable.iv(1764299420), 0);
            if (count > 0) {
                // Keys are built from the index with the two format strings, numbered from 1 as
                // SaveSettings writes them; each row gets a fresh Guid, so row ids differ from one
                // load to the next.
                for (index = 1; index <= count; index++) {
                    dataRow = GetResultTable().NewRow();
                    dataRow[StringTable.iv(1764310478)] = Guid.NewGuid();
                    dataRow[StringTable.iv(1764299400)] = index;
                    dataRow[StringTable.iv(1764299397)] = itemSettings.ReadString(StringTable.iv(1764295116), string.Format(StringTable.iv(1764299441), index), string.Empty);
                    dataRow[StringTable.iv(1764299424)] = itemSettings.ReadString(StringTable.iv(1764295116), string.Format(StringTable.iv(1764299484), index), string.Empty);
                    GetResultTable().Rows.Add(dataRow);
                    GetResultTable().AcceptChanges();
                }
            }

            // The nested store is released as soon as its rows are read; the outer store is
            // released just before returning.
            itemSettings.Release();
            itemSettings = null;
        }
        else {
            AddDefaultItems();
        }
        settings.Release();
        settings = null;
        return true;
    }

    public bool SaveSettings()
    {
        // Starts from an empty store rather than from the current settings path, so only the
        // values written here end up in the saved content.
        SettingsStore settings = new SettingsStore(string.Empty, false);
        settings.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764299554), GetIncludeCurrentYear(), false);
        settings.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764299592), GetIncludePreviousYear(), false);
        // Items go into a second store whose content is then written as a single string value of
        // the first, matching how LoadSettings reads them back.
        SettingsStore itemSettings = new SettingsStore(string.Empty, false);
        itemSettings.WriteInt(StringTable.iv(1764295116), StringTable.iv(1764299420), GetResultTable().Rows.Count, false);
        if (GetResultTable().Rows.Count > 0) {
            int index = 1;
            // Rows are written in the order the Select sort expression gives and keyed by a
            // counter from 1, not by their stored order value, so the next load numbers them 1, 2,
            // 3 and so on whatever values they held before.
            foreach (DataRow dataRow in GetResultTable().Select(string.Empty, StringTable.iv(1764299467))) {
                itemSettings.WriteString(StringTable.iv(1764295116), string.Format(StringTable.iv(1764299441), index), dataRow[StringTable.iv(1764299397)].ToString(), false);
                itemSettings.WriteString(StringTable.iv(1764295116), string.Format(StringTable.iv(1764299484), index), dataRow[StringTable.iv(1764299424)].ToString(), false);
                index++;
            }
        }
        // Each store is saved before its Content is taken: the nested one before it is put into
        // the outer settings, and the outer one before its content replaces the settings path.
        itemSettings.Save();
        settings.WriteString(StringTable.iv(1764295116), StringTable.iv(1764299647), itemSettings.Content(), false);
        itemSettings.Release();
        itemSettings = null;
        settings.Save();
        // From here on GetSettingsPath returns the saved content, and that is what the next
        // LoadSettings passes to SettingsStore.
        SetSettingsPath(settings.Content());
        settings.Release();
        settings = null;
        return true;
    }

    public string GetReportTitle() {
        return StringTable.iv(1764299516);
    }

    /// <summary>
    /// Returns false as soon as cancellation is seen or a loader fails, leaving the out lists with
    /// whatever was added so far; true means every selected year was processed. With both flags off
    /// nothing is added and the result is true with three empty lists.
    /// </summary>
    public bool BuildReport(out List<LineItem> vytahy, out List<ReportRow> vysledkyHospodareni, out List<CashBankItem> sestavy)
    {
        CashBankItem section;
        ReportRow resultRow;
        bool completed = false;
        vytahy = new List<LineItem>();
        vysledkyHospodareni = new List<ReportRow>();
        sestavy = new List<CashBankItem>();
        // These counters run across both year passes, so section IDs and row IDs stay unique in
        // the combined lists and ParentID links cannot collide between years.
        int sectionId = 0;
        int rowId = 0;
        int sectionOrder = 0;
        string graphData;
        int groupOrder = 0;
        // Pass 1 is the current calendar year and pass 2 the previous one. The continue inside
        // each case applies to the for loop and skips the whole pass, so when both flags are on
        // the current-year sections come first.
        for (int i = 1; i <= 2; i++)
        {
            int year = 0;
            switch (i)
            {
                case 1:
                    {
                        if (!GetIncludeCurrentYear())
                        {
                            continue;
                        }

                        year = DateTime.Now.Date.Year;
                        break;
                    }
                case 2:
                    {
                        if (!GetIncludePreviousYear())
                        {
                            continue;
                        }

                        year = DateTime.Now.Date.Year - 1;
                        break;
                    }
            }
            // The steps below depend on this order: fresh tables, then the year bounds, then
            // periods filtered by those bounds, then the three loaders, each reading the tables
            // the one before it filled.
            CreateWorkData();
            // The sheet is given this pass's balances table, which LoadBalances and ComputeResults
            // fill next; SumItem and the detail loop below call Apply on it with a month id.
            LedgerSheet sheet = new LedgerSheet(GetContext(), workData.Tables[StringTable.iv(1764299241)], 0);
            periodStart = new DateTime(year, 1, 1);
            periodEnd = new DateTime(year, 12, 31);
            // GetPeriods compares against periodStart and periodEnd, so it must run after they are
            // set; sorting by Number descending makes the loaders visit later periods first.
            periods = GetPeriods().OrderByDescending<PeriodRecord, int>((PeriodRecord o) => o.Number).ToList<PeriodRecord>();
            if (GetContext().IsCancelled())
            {
                return completed;
            }

            if (!LoadCategories())
            {
                return completed;
            }

            if (GetContext().IsCancelled())
            {
                return completed;
            }

            if (!LoadBalances())
            {
                return completed;
            }

            if (GetContext().IsCancelled())
            {
                return completed;
            }

            if (!ComputeResults())
            {
                return completed;
            }

            if (GetContext().IsCancelled())
            {
                return completed;
            }

            // The first section of each year holds a single summary ReportRow carrying the yearly
            // totals from ComputeResults, with one LineItem per configured item beneath it.
            sectionOrder++;
            sectionId++;
            section = new CashBankItem();
            section.ID = sectionId;
            section.Poradi = sectionOrder;
            section.Nazev = StringTable.iv(1764299238);
            section.ZobrazitNazev = true;
            section.PridatObdobiDoNazvu = true;
            section.DatumOd = periodStart;
            section.DatumDo = periodEnd;
            section.NejvyssiAbsolutniZisk = new decimal(0);
            section.TypSestavyID = 0;
            section.VerticalGraphData = string.Empty;
            sestavy.Add(section);
            rowId++;
            resultRow = new ReportRow();
            resultRow.ID = rowId;
            resultRow.ParentID = section.ID;
            resultRow.Poradi = 1;
            resultRow.Nazev = string.Empty;
            resultRow.Naklady = totalCosts;
            resultRow.Vynosy = totalRevenues;
            resultRow.Zisk = totalProfit;
            vysledkyHospodareni.Add(resultRow);
            int itemOrder = 0;
            // Items are taken in the table's current row order; each amount is the item's formula
            // summed over every month through SumItem.
            foreach (DataRow dataRow in GetResultTable().Rows) {
                itemOrder++;
                LineItem lineItem = new LineItem();
                lineItem.ParentID = resultRow.ID;
                lineItem.Poradi = itemOrder;
                lineItem.Nazev = dataRow[StringTable.iv(1764299397)].ToString();
                lineItem.Castka = SumItem(sheet, dataRow[StringTable.iv(1764299424)].ToString());
                vytahy.Add(lineItem);
            }

            // This second section gets no rows of its own; its VerticalGraphData and
            // NejvyssiAbsolutniZisk are filled in after the detail loop below.
            sectionOrder++;
            sectionId++;
            section = new CashBankItem();
            section.ID = sectionId;
            section.Poradi = sectionOrder;
            section.Nazev = StringTable.iv(1764299031);
            section.ZobrazitNazev = true;
            section.PridatObdobiDoNazvu = false;
            section.DatumOd = periodStart;
            section.DatumDo = periodEnd;
            section.NejvyssiAbsolutniZisk = new decimal(0);
            section.TypSestavyID = 2;
            section.VerticalGraphData = string.Empty;
            sestavy.Add(section);
            {
                decimal absoluteProfit;
                char[] separator;
                LineItem monthItem;
                // graphReport keeps the chart section while section is reassigned to the detail
                // section, whose rows are built per month in the loop below.
                CashBankItem graphReport = section;
                sectionOrder++;
                sectionId++;
                section = new CashBankItem();
                section.ID = sectionId;
                section.Poradi = sectionOrder;
                section.Nazev = StringTable.iv(1764299031);
                section.ZobrazitNazev = false;
                section.PridatObdobiDoNazvu = false;
                section.DatumOd = periodStart;
                section.DatumDo = periodEnd;
                section.NejvyssiAbsolutniZisk = new decimal(0);
                section.TypSestavyID = 1;
                section.VerticalGraphData = string.Empty;
                sestavy.Add(section);
                groupOrder = 0;
                graphData = string.Empty;
                // Months are visited in the order of the Select sort expression, so graph points
                // and detail rows follow that order; each month gives one ReportRow parented to
                // the detail section.
                foreach (DataRow row in workData.Tables[StringTable.iv(1764299096)].Select(string.Empty, StringTable.iv(1764299094)))
                {
                    groupOrder++;
                    rowId++;
                    resultRow = new ReportRow();
                    resultRow.ID = rowId;
                    resultRow.ParentID = section.ID;
                    resultRow.Poradi = groupOrder;
                    resultRow.Nazev = row[StringTable.iv(1764299397)].ToString();
                    // These casts rely on CreateMonthRow having set every decimal column to zero;
                    // a DBNull value here would throw InvalidCastException.
                    resultRow.Naklady = (decimal)row[StringTable.iv(1764299128)];
                    resultRow.Vynosy = (decimal)row[StringTable.iv(1764299112)];
                    resultRow.Zisk = (decimal)row[StringTable.iv(1764299111)];
                    vysledkyHospodareni.Add(resultRow);
                    // The largest absolute monthly profit is kept on the section; for example,
                    // monthly profits of 300, -450 and 120 leave 450.
                    absoluteProfit = resultRow.Zisk;
                    if (absoluteProfit < new decimal(0))
                    {
                        absoluteProfit = decimal.Multiply(absoluteProfit, new decimal(-1));
                    }

                    if (absoluteProfit > section.NejvyssiAbsolutniZisk)
                    {
                        section.NejvyssiAbsolutniZisk = absoluteProfit;
                    }

                    // The separator is added only between points and never before the first one.
                    if (!string.IsNullOrEmpty(graphData))
                    {
                        graphData = string.Concat(graphData, StringTable.iv(1764297895));
                    }

                    // The month number is the text after the first '/' of the month key: a key
                    // without '/' makes the index throw, and a non-numeric part makes
                    // Convert.ToInt32 throw FormatException. The month count passed along picks
                    // the label style in FormatGraphPoint.
                    string monthKey = row[StringTable.iv(1764294813)].ToString();
                    separator = new char[1];
                    separator[0] = '/';
                    graphData = string.Concat(graphData, FormatGraphPoint(Convert.ToInt32(monthKey.Split(separator)[1]), resultRow.Zisk, row.Table.Rows.Count));
                    // itemOrder restarts for each month and counts only items whose Apply
                    // succeeds, so the Poradi values under a month run 1, 2, 3 without gaps; an
                    // item with no result for that month gets no LineItem, and Quantities is read
                    // only after a successful Apply.
                    itemOrder = 0;
                    foreach (DataRow itemRow in GetResultTable().Rows)
                    {
                        if (!sheet.Apply(itemRow[StringTable.iv(1764299424)].ToString(), (Guid)row[StringTable.iv(1764310478)]))
                        {
                            continue;
                        }

                        itemOrder++;
                        monthItem = new LineItem();
                        monthItem.ParentID = resultRow.ID;
                        monthItem.Poradi = itemOrder;
                        monthItem.Nazev = itemRow[StringTable.iv(1764299397)].ToString();
                        monthItem.Castka = sheet.Quantities()[0];
                        vytahy.Add(monthItem);
                    }
                }

                // The graph data and the maximum absolute profit are computed on the detail report
                // (section) but copied back to the preceding chart report, which is the one that
                // displays them.
                graphReport.VerticalGraphData = graphData;
                graphReport.NejvyssiAbsolutniZisk = section.NejvyssiAbsolutniZisk;
            }
        }

        // Reached only when no year pass returned early.
        completed = true;
        return completed;
    }

    /// <summary>
    /// Adds the first quantity of the formula for each month row of the current workData; months
    /// where Apply returns false contribute nothing, and an empty months table gives 0. For
    /// example, month results of 100, skipped and -30 sum to 70.
    /// </summary>
    private decimal SumItem(LedgerSheet sheet, string formula)
    {
        decimal total = new decimal(0);
        foreach (DataRow monthRow in workData.Tables[StringTable.iv(1764299096)].Rows) {
            if (!sheet.Apply(formula, (Guid)monthRow[StringTable.iv(1764310478)])) {
                continue;
            }

            total = decimal.Add(total, sheet.Quantities()[0]);
        }
        return total;
    }

    /// <summary>
    /// The label style depends on how many months the report has. Up to 5 uses full month names
    /// from DateUtilities; 6 to 8 uses the eight fixed strings below, keyed by month number; 9 or
    /// more uses the bare number. With 6 to 8 months, a month number above 8 matches no case and
    /// leaves the label empty. For example, 7 months and month 3 give the third fixed string.
    /// </summary>
    private string FormatGraphPoint(int poradi, decimal vysledek, int pocetVytahu)
    {
        string obdobi = string.Empty;
        if (pocetVytahu <= 5) {
            obdobi = DateUtilities.PeriodCalculator.GetMonthName(poradi);
        }
        else if (pocetVytahu <= 8) {
            switch (poradi) {
                case 1:
                    obdobi = StringTable.iv(1764298902);
                    break;
                case 2:
                    obdobi = StringTable.iv(1764298880);
                    break;
                case 3:
                    obdobi = StringTable.iv(1764298938);
                    break;
                case 4:
                    obdobi = StringTable.iv(1764298935);
                    break;
                case 5:
                    obdobi = StringTable.iv(1764298913);
                    break;
                case 6:
                    obdobi = StringTable.iv(1764298974);
                    break;
                case 7:
                    obdobi = StringTable.iv(1764298955);
                    break;
                case 8:
                    obdobi = StringTable.iv(1764299000);
                    break;
            }
        }
        else
        {
            obdobi = poradi.ToString();
        }

        // The value is written with the invariant culture, so the decimal separator is '.'
        // whatever the user's culture; for example, 1234.5 becomes "1234.5", not "1234,5".
        return string.Format(StringTable.iv(1764298994), new object[] { obdobi, Convert.ToString(vysledek, CultureInfo.InvariantCulture) });
    }

    /// <summary>
    /// Fills the derived columns of every leaf balance row and every month row, and the three
    /// yearly totals, from the amounts LoadBalances accumulated. Returns false only when
    /// cancellation is seen, otherwise true.
    /// </summary>
    private bool ComputeResults()
    {
        decimal naklady;
        decimal amount;
        bool completed = false;
        naklady = new decimal(0);
        amount = new decimal(0);
        totalCosts = new decimal(0);
        totalRevenues = new decimal(0);
        totalProfit = new decimal(0);
        decimal normalisedCosts = new decimal(0);
        decimal normalisedRevenues = new decimal(0);
        DataTable months = workData.Tables[StringTable.iv(1764299096)];
        DataTable balances = workData.Tables[StringTable.iv(1764299241)];
        foreach (DataRow monthRow in months.Rows) {
            if (GetContext().IsCancelled()) {
                return completed;
            }

            monthRow.BeginEdit();
            naklady = new decimal(0);
            amount = new decimal(0);
            // Select returns an array, so parent rows that AddToParents adds to the same table
            // during this loop are not visited here; the filter is formatted with the month id,
            // AccountingCategory.Cost and 0.
            DataRow[] costRows = balances.Select(string.Format(StringTable.iv(1764298976), new object[] { ((Guid)monthRow[StringTable.iv(1764310478)]).ToString(), (int)AccountingCategory.Cost, 0 }));
            foreach (DataRow costRow in costRows) {
                if (GetContext().IsCancelled()) {
                    return completed;
                }

                costRow.BeginEdit();
                // For cost rows each of the first two derived columns is one stored column minus
                // its partner, and the third is their sum. Revenue rows below subtract in the
                // reverse order, so the same amounts give the opposite sign: stored values 100 and
                // 20 give 80 here and -80 for a revenue row.
                costRow[StringTable.iv(1764298791)] = decimal.Subtract((decimal)costRow[StringTable.iv(1764298838)], (decimal)costRow[StringTable.iv(1764298817)]);
                costRow[StringTable.iv(1764298875)] = decimal.Subtract((decimal)costRow[StringTable.iv(1764298858)], (decimal)costRow[StringTable.iv(1764298853)]);
                costRow[StringTable.iv(1764300703)] = decimal.Add((decimal)costRow[StringTable.iv(1764298791)], (decimal)costRow[StringTable.iv(1764298875)]);
                costRow.AcceptChanges();
                naklady = decimal.Add(naklady, (decimal)costRow[StringTable.iv(1764298791)]);
                amount = decimal.Add(amount, (decimal)costRow[StringTable.iv(1764298875)]);
                // The derived values are written before AddToParents runs because AddToParents
                // adds all seven decimal columns, these included, into each parent.
                AddToParents(costRow);
            }
            // The month row keeps both cost sums and their total; only the second sum, built from
            // the second derived column, later feeds the report's costs and profit.
            monthRow[StringTable.iv(1764300686)] = naklady;
            monthRow[StringTable.iv(1764299128)] = amount;
            monthRow[StringTable.iv(1764300734)] = decimal.Add((decimal)monthRow[StringTable.iv(1764300686)], (decimal)monthRow[StringTable.iv(1764299128)]);
            naklady = new decimal(0);
            amount = new decimal(0);
            DataRow[] revenueRows = balances.Select(string.Format(StringTable.iv(1764298976), new object[] { ((Guid)monthRow[StringTable.iv(1764310478)]).ToString(), (int)AccountingCategory.Revenue, 0 }));
            foreach (DataRow revenueRow in revenueRows) {
                if (GetContext().IsCancelled()) {
                    return completed;
                }

                revenueRow.BeginEdit();
                revenueRow[StringTable.iv(1764298791)] = decimal.Subtract((decimal)revenueRow[StringTable.iv(1764298817)], (decimal)revenueRow[StringTable.iv(1764298838)]);
                revenueRow[StringTable.iv(1764298875)] = decimal.Subtract((decimal)revenueRow[StringTable.iv(1764298853)], (decimal)revenueRow[StringTable.iv(1764298858)]);
                revenueRow[StringTable.iv(1764300703)] = decimal.Add((decimal)revenueRow[StringTable.iv(1764298791)], (decimal)revenueRow[StringTable.iv(1764298875)]);
                revenueRow.AcceptChanges();
                naklady = decimal.Add(naklady, (decimal)revenueRow[StringTable.iv(1764298791)]);
                amount = decimal.Add(amount, (decimal)revenueRow[StringTable.iv(1764298875)]);
                AddToParents(revenueRow);
            }
            monthRow[StringTable.iv(1764300718)] = naklady;
            monthRow[StringTable.iv(1764299112)] = amount;
            monthRow[StringTable.iv(1764300765)] = decimal.Add((decimal)monthRow[StringTable.iv(1764300718)], (decimal)monthRow[StringTable.iv(1764299112)]);
            // Three differences follow, each a revenue figure minus the matching cost figure; the
            // second is the monthly profit that BuildReport reports and adds to the yearly total.
            // For example, revenues of 500 and costs of 320 give 180.
            monthRow[StringTable.iv(1764300748)] = decimal.Subtract((decimal)monthRow[StringTable.iv(1764300718)], (decimal)monthRow[StringTable.iv(1764300686)]);
            monthRow[StringTable.iv(1764299111)] = decimal.Subtract((decimal)monthRow[StringTable.iv(1764299112)], (decimal)monthRow[StringTable.iv(1764299128)]);
            monthRow[StringTable.iv(1764300797)] = decimal.Subtract((decimal)monthRow[StringTable.iv(1764300765)], (decimal)monthRow[StringTable.iv(1764300734)]);
            // Normalisation makes both percentage inputs non-negative while keeping revenues minus
            // costs unchanged. When both are negative they swap and change sign: costs -50 and
            // revenues -30 become costs 30 and revenues 50, giving 66.67. When only costs are
            // negative, costs -10 and revenues 40 become 0 and 50, giving 0 because the base is
            // zero. When only revenues are negative, costs 40 and revenues -10 become 50 and 0,
            // giving -100.
            normalisedCosts = (decimal)monthRow[StringTable.iv(1764299128)];
            normalisedRevenues = (decimal)monthRow[StringTable.iv(1764299112)];
            if ((decimal)monthRow[StringTable.iv(1764299128)] < new decimal(0) && (decimal)monthRow[StringTable.iv(1764299112)] < new decimal(0))
            {
                normalisedCosts = decimal.Multiply((decimal)monthRow[StringTable.iv(1764299112)], new decimal(-1));
                normalisedRevenues = decimal.Multiply((decimal)monthRow[StringTable.iv(1764299128)], new decimal(-1));
            }
            else if ((decimal)monthRow[StringTable.iv(1764299128)] < new decimal(0) && (decimal)monthRow[StringTable.iv(1764299112)] >= new decimal(0))
            {
                normalisedRevenues = decimal.Add(normalisedRevenues, decimal.Multiply((decimal)monthRow[StringTable.iv(1764299128)], new decimal(-1)));
                normalisedCosts = new decimal(0);
            }
            else if ((decimal)monthRow[StringTable.iv(1764299112)] < new decimal(0) && (decimal)monthRow[StringTable.iv(1764299128)] >= new decimal(0))
            {
                normalisedCosts = decimal.Add(normalisedCosts, decimal.Multiply((decimal)monthRow[StringTable.iv(1764299112)], new decimal(-1)));
                normalisedRevenues = new decimal(0);
            }
            monthRow[StringTable.iv(1764300782)] = CalculatePercent(normalisedRevenues, normalisedCosts);
            // The month name replaces the empty name set by CreateMonthRow, using the same '/'
            // split of the key as BuildReport.
            string monthKey = monthRow[StringTable.iv(1764294813)].ToString();
            char[] separator = new char[1];
            separator[0] = '/';
            string monthName = DateUtilities.PeriodCalculator.GetMonthName(Convert.ToInt32(monthKey.Split(separator)[1]));
            monthRow[StringTable.iv(1764299397)] = monthName;
            monthRow[StringTable.iv(1764300560)] = string.Empty;
            // Yearly totals use the second cost sum, the second revenue sum and the monthly
            // profit, the same columns BuildReport shows per month.
            totalCosts = decimal.Add(totalCosts, (decimal)monthRow[StringTable.iv(1764299128)]);
            totalRevenues = decimal.Add(totalRevenues, (decimal)monthRow[StringTable.iv(1764299112)]);
            totalProfit = decimal.Add(totalProfit, (decimal)monthRow[StringTable.iv(1764299111)]);
            monthRow.AcceptChanges();
        }
        completed = true;
        return completed;
    }

    /// <summary>
    /// The argument order is (revenues, costs), while the caller passes normalisedRevenues first;
    /// keep that pairing.
    /// </summary>
    private decimal CalculatePercent(decimal vynosy, decimal naklady) {
        // With the cost base the result is (revenues - costs) / costs * 100, rounded to two places
        // with halves away from zero; a zero base returns 0 instead of dividing. For example,
        // revenues 150 and costs 120 give 25.00, and revenues 100 and costs 300 give -66.67.
        decimal percent = new decimal(0);
        if (GetPercentBase() == PercentBase.Costs) {
            if (naklady == new decimal(0)) {
                return percent;
            }

            percent = Math.Round(decimal.Multiply(decimal.Divide(decimal.Subtract(vynosy, naklady), naklady), new decimal(100)), 2, MidpointRounding.AwayFromZero);
        }
        else
        {
            // The other base divides by revenues instead, so revenues 150 and costs 120 give
            // 20.00.
            if (vynosy == new decimal(0)) {
                return percent;
            }

            percent = Math.Round(decimal.Multiply(decimal.Divide(decimal.Subtract(vynosy, naklady), vynosy), new decimal(100)), 2, MidpointRounding.AwayFromZero);
        }
        return percent;
    }

    /// <summary>
    /// Adds one leaf balance row into four parent rows of the same table, one per level, each found
    /// by mask, month id and category. A missing parent is first created with zero amounts. Calls
    /// for leaves that share a prefix add into the same parents.
    /// </summary>
    private void AddToParents(DataRow row) {
        Guid monthId;
        DataRow[] parents = null;
        DataRow parent = null;
        AllocationKind kind = AllocationKind.Group;
        for (int i = 1; i <= 4; i++)
        {
            // The mask keeps the first i-1 characters and replaces the rest with 'x', so its
            // length equals the leaf's. For "504100": i=1 gives "xxxxxx" (Total), i=2 gives
            // "5xxxxx" and i=3 gives "50xxxx" (Group), and i=4 gives "504xxx" (Synthetic). A value
            // shorter than three characters makes Substring throw.
            string mask = row[StringTable.iv(1764300559)].ToString().Substring(0, i - 1) + new string('x', row[StringTable.iv(1764300559)].ToString().Length - i + 1);
            if (i != 1)
            {
                kind = (i != 4 ? AllocationKind.Group : AllocationKind.Synthetic);
            }
            else
            {
                kind = AllocationKind.Total;
            }

            DataTable table = row.Table;
            string parentFilter = StringTable.iv(1764300605);
            monthId = (Guid)row[StringTable.iv(1764300659)];
            // The filter is formatted with the mask, the leaf's month id and its category value,
            // and the first matching row is reused as the parent.
            parents = table.Select(string.Format(parentFilter, new object[] { mask, monthId.ToString(), (int)row[StringTable.iv(1764300644)] }));
            if (parents.Length == 0)
            {
                // A new parent starts with zero in all seven decimal columns, so the additions
                // below leave it holding exactly the first leaf's values.
                parent = row.Table.NewRow();
                parent[StringTable.iv(1764310478)] = Guid.NewGuid();
                parent[StringTable.iv(1764300659)] = row[StringTable.iv(1764300659)];
                parent[StringTable.iv(1764298858)] = new decimal(0);
                parent[StringTable.iv(1764298853)] = new decimal(0);
                parent[StringTable.iv(1764298875)] = new decimal(0);
                parent[StringTable.iv(1764298838)] = new decimal(0);
                parent[StringTable.iv(1764298817)] = new decimal(0);
                parent[StringTable.iv(1764298791)] = new decimal(0);
                parent[StringTable.iv(1764300703)] = new decimal(0);
                parent[StringTable.iv(1764300435)] = default(Guid);
                string name = string.Format(StringTable.iv(1764300417), mask.Replace(StringTable.iv(1764300478), string.Empty));
                // Total parents get a fixed prefix plus a text chosen by whether the leaf is a
                // Cost row. Synthetic parents are named from the category that the lookup on the
                // mask's first three characters finds, if any, followed by a fixed suffix. Group
                // parents keep the mask-based name.
                if (kind == AllocationKind.Total)
                {
                    name = StringTable.iv(1764304298);
                    object[] formatArgs = new object[] { (AccountingCategory)row[StringTable.iv(1764300644)] == AccountingCategory.Cost ? StringTable.iv(1764300501) : StringTable.iv(1764300449) };
                    name = name + string.Format(StringTable.iv(1764300470), formatArgs);
                }
                else if (kind == AllocationKind.Synthetic)
                {
                    name = string.Empty;
                    if (mask.Length >= 3)
                    {
                        DataRow[] categoryRows = workData.Tables[StringTable.iv(1764300538)].Select(string.Format(StringTable.iv(1764300533), mask.Substring(0, 3)));
                        if (categoryRows.Length > 0)
                        {
                            name = string.Concat(name, string.Format(StringTable.iv(1764310790), categoryRows[0][StringTable.iv(1764299397)].ToString()));
                        }
                    }
                    name = string.Concat(name, StringTable.iv(1764300315));
                }
                parent[StringTable.iv(1764299397)] = name;
                parent[StringTable.iv(1764300644)] = row[StringTable.iv(1764300644)];
                parent[StringTable.iv(1764300559)] = mask;
                // The parent's kind column holds the AllocationKind value, while leaf rows from
                // CreateBalanceRow hold 0 there.
                parent[StringTable.iv(1764300309)] = (int)kind;
                row.Table.Rows.Add(parent);
            }
            else
            {
                parent = parents[0];
            }
            // All seven decimal columns are added, so each parent ends up as the sum of every leaf
            // under its mask for that month; for example, leaves of 80 and 45 under "50xxxx" give
            // 125.
            parent.BeginEdit();
            parent[StringTable.iv(1764298858)] = decimal.Add((decimal)parent[StringTable.iv(1764298858)], (decimal)row[StringTable.iv(1764298858)]);
            parent[StringTable.iv(1764298853)] = decimal.Add((decimal)parent[StringTable.iv(1764298853)], (decimal)row[StringTable.iv(1764298853)]);
            parent[StringTable.iv(1764298875)] = decimal.Add((decimal)parent[StringTable.iv(1764298875)], (decimal)row[StringTable.iv(1764298875)]);
            parent[StringTable.iv(1764298838)] = decimal.Add((decimal)parent[StringTable.iv(1764298838)], (decimal)row[StringTable.iv(1764298838)]);
            parent[StringTable.iv(1764298817)] = decimal.Add((decimal)parent[StringTable.iv(1764298817)], (decimal)row[StringTable.iv(1764298817)]);
            parent[StringTable.iv(1764298791)] = decimal.Add((decimal)parent[StringTable.iv(1764298791)], (decimal)row[StringTable.iv(1764298791)]);
            parent[StringTable.iv(1764300703)] = decimal.Add((decimal)parent[StringTable.iv(1764300703)], (decimal)row[StringTable.iv(1764300703)]);
            parent.AcceptChanges();
        }
    }

    /// <summary>
    /// Accumulates amounts from the database into balance rows, one per month and category, walking
    /// every period, every category and both sides. Returns false only on cancellation.
    /// </summary>
    private bool LoadBalances()
    {
        QueryResult record;
        DataRow monthRow;
        string side;
        bool completed = false;
        bool opening;
        DataTable categories = workData.Tables[StringTable.iv(1764300538)];
        ConditionList conditions = null;
        DateTime recordDate = new DateTime();
        DataTable months = workData.Tables[StringTable.iv(1764299096)];
        DataTable balances = workData.Tables[StringTable.iv(1764299241)];
        conditions = null;
        record = null;
        foreach (var period in periods)
        {
            if (GetContext().IsCancelled())
            {
                return completed;
            }
            foreach (DataRow row in categories.Rows)
            {
                if (GetContext().IsCancelled())
                {
                    return completed;
                }

                for (int i = 1; i <= 2; i++)
                {
                    // Pass 1 and pass 2 pick the two side strings; the side is used both in the
                    // query filter and to choose which balance columns receive the amount.
                    side = (i == 1 ? StringTable.iv(1764300350) : StringTable.iv(1764300294));
                    string[] filters = new string[] { string.Format(StringTable.iv(1764294863), period.Number), string.Format(StringTable.iv(1764300343), side, row[StringTable.iv(1764296629)].ToString()) };
                    conditions = RecordQueries.HashUtil.BuildConditions(filters);
                    record = RecordQueries.FetchFirstRecord(GetContext().GetDatabase().GetConnection(), StringTable.iv(1764300379), conditions, null, null, 0, -1);
                    // A null result means no record matched, and the side is skipped.
                    if (record == null)
                    {
                        continue;
                    }

                    // Each continue inside this do-while jumps to the while condition, so
                    // record.Read() still advances and skipping a record never stalls the loop.
                    do
                    {
                        if (GetContext().IsCancelled())
                        {
                            return completed;
                        }

                        if (!IsValidRecord(record))
                        {
                            continue;
                        }

                        recordDate = record.Field(dateColumn).AsDateTime();
                        // Records dated after the year end are ignored; records dated before the
                        // year start are kept and counted as opening amounts below.
                        if (recordDate > periodEnd)
                        {
                            continue;
                        }

                        // FindOrCreateMonthRow runs before the type test, so a record skipped
                        // below still leaves its month row, with zero amounts, in the months
                        // table.
                        monthRow = FindOrCreateMonthRow(record, months);
                        opening = false;
                        // Records of this type, which IsValidRecord exempts from its empty-field
                        // check, count only when the period's Number equals the report year, and
                        // then as opening amounts. Other records are opening when dated before the
                        // year start and period amounts otherwise.
                        if (record.Field(StringTable.iv(1764300361)).AsString() == StringTable.iv(1764300357))
                        {
                            if (period.Number == periodEnd.Year)
                            {
                                opening = true;
                            }
                            if (!opening)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (recordDate < periodStart)
                            {
                                opening = true;
                            }
                        }
                        DataRow balanceRow = FindOrCreateBalanceRow(record, side, monthRow, balances, categories);
                        // A null row means the record's account on this side matches no loaded
                        // category, and the record is skipped.
                        if (balanceRow == null)
                        {
                            continue;
                        }

                        balanceRow.BeginEdit();
                        // The target column name is built from a format string and the side, so
                        // each side has its own opening column and period column; the record
                        // amount is added to it, never overwritten.
                        if (opening)
                        {
                            balanceRow[string.Format(StringTable.iv(1764300414), side)] = decimal.Add((decimal)balanceRow[string.Format(StringTable.iv(1764300414), side)], record.Field(StringTable.iv(1764294791)).AsDecimal());
                        }
                        else
                        {
                            balanceRow[string.Format(StringTable.iv(1764300394), side)] = decimal.Add((decimal)balanceRow[string.Format(StringTable.iv(1764300394), side)], record.Field(StringTable.iv(1764294791)).AsDecimal());
                        }
                        balanceRow.AcceptChanges();
                    }
                    while (record.Read());
                }
            }
        }

        completed = true;
        return completed;
    }

    /// <summary>
    /// Finds the category through the record's side-specific account field and returns null if
    /// there is none. Otherwise it returns the balance row for that month and category, creating it
    /// when absent, so each month-category pair has exactly one leaf row.
    /// </summary>
    private DataRow FindOrCreateBalanceRow(QueryResult record, string strana, DataRow monthRow, DataTable balances, DataTable categories)
    {
        DataRow balanceRow = null;
        DataRow[] categoryRows = categories.Select(string.Format(StringTable.iv(1764300390), record.Field(string.Format(StringTable.iv(1764300169), strana)).AsString()));
        if (categoryRows.Length == 0)
        {
            return balanceRow;
        }

        DataRow category = categoryRows[0];
        DataRow[] balanceRows = balances.Select(string.Format(StringTable.iv(1764300165), ((Guid)monthRow[StringTable.iv(1764310478)]).ToString(), ((Guid)category[StringTable.iv(1764310478)]).ToString()));
        if (balanceRows.Length == 0)
        {
            balanceRow = CreateBalanceRow((Guid)monthRow[StringTable.iv(1764310478)], balances, category);
        }
        else
        {
            balanceRow = balanceRows[0];
        }
        return balanceRow;
    }

    /// <summary>
    /// Every decimal column starts at zero because ComputeResults and AddToParents cast them
    /// straight to decimal. The row takes its category's id, name and category value, the formatted
    /// account that AddToParents masks, and 0 in the kind column.
    /// </summary>
    private DataRow CreateBalanceRow(Guid idPasma, DataTable table, DataRow kategorie)
    {
        DataRow dataRow = table.NewRow();
        dataRow[StringTable.iv(1764310478)] = Guid.NewGuid();
        dataRow[StringTable.iv(1764300659)] = idPasma;
        dataRow[StringTable.iv(1764298858)] = new decimal(0);
        dataRow[StringTable.iv(1764298853)] = new decimal(0);
        dataRow[StringTable.iv(1764298875)] = new decimal(0);
        dataRow[StringTable.iv(1764298838)] = new decimal(0);
        dataRow[StringTable.iv(1764298817)] = new decimal(0);
        dataRow[StringTable.iv(1764298791)] = new decimal(0);
        dataRow[StringTable.iv(1764300703)] = new decimal(0);
        dataRow[StringTable.iv(1764300435)] = kategorie[StringTable.iv(1764310478)];
        dataRow[StringTable.iv(1764299397)] = kategorie[StringTable.iv(1764299397)];
        dataRow[StringTable.iv(1764300644)] = kategorie[StringTable.iv(1764300644)];
        dataRow[StringTable.iv(1764300559)] = FormatAccountNumber(kategorie[StringTable.iv(1764296629)].ToString());
        dataRow[StringTable.iv(1764300309)] = 0;
        table.Rows.Add(dataRow);
        return dataRow;
    }

    /// <summary>
    /// Pads a six-character account to the database's account length by inserting zeros, either
    /// between the first and last three characters or after all six, as AreAccountZerosInside
    /// decides. For example, length 8 and "504100" pass "504", "00000", "100" or "504", "100",
    /// "00000" to the format string. Other account lengths, or a database account length of 3 or
    /// less, leave the value unchanged.
    /// </summary>
    private string FormatAccountNumber(string account) {
        string formatted = account;
        if (GetContext().GetDatabase().GetAccountLength() > 3) {
            if (account.Length == 6) {
                if (GetContext().GetDatabase().AreAccountZerosInside()) {
                    formatted = string.Format(StringTable.iv(1764300246), account.Substring(0, 3), new string('0', GetContext().GetDatabase().GetAccountLength() - 3), account.Substring(3, 3));
                }
                else {
                    formatted = string.Format(StringTable.iv(1764300246), account.Substring(0, 3), account.Substring(3, 3), new string('0', GetContext().GetDatabase().GetAccountLength() - 3));
                }
            }
        }
        return formatted;
    }

    /// <summary>
    /// The key combines the record date's year with the date formatted by a second format string.
    /// BuildReport and ComputeResults read the month number as the text after the first '/', so the
    /// key format must keep it there. One month row exists per key.
    /// </summary>
    private DataRow FindOrCreateMonthRow(QueryResult record, DataTable table)
    {
        DataRow monthRow = null;
        DataRow[] monthRows = null;
        string monthKey = string.Empty;
        monthKey = string.Format(StringTable.iv(1764300230), record.Field(dateColumn).AsDateTime().Year, record.Field(dateColumn).AsDateTime().ToString(StringTable.iv(1764300276)));
        monthRows = table.Select(string.Format(StringTable.iv(1764294704), monthKey));
        if (monthRows.Length == 0)
        {
            monthRow = CreateMonthRow(table, monthKey);
        }
        else
        {
            monthRow = monthRows[0];
        }
        return monthRow;
    }

    /// <summary>
    /// All ten decimal columns are zeroed so that the casts in ComputeResults and BuildReport do
    /// not meet DBNull; ComputeResults fills in the name later.
    /// </summary>
    private DataRow CreateMonthRow(DataTable table, string klic)
    {
        DataRow dataRow = table.NewRow();
        dataRow[StringTable.iv(1764310478)] = Guid.NewGuid();
        dataRow[StringTable.iv(1764294813)] = klic;
        dataRow[StringTable.iv(1764299397)] = string.Empty;
        dataRow[StringTable.iv(1764300560)] = string.Empty;
        dataRow[StringTable.iv(1764300686)] = new decimal(0);
        dataRow[StringTable.iv(1764299128)] = new decimal(0);
        dataRow[StringTable.iv(1764300734)] = new decimal(0);
        dataRow[StringTable.iv(1764300718)] = new decimal(0);
        dataRow[StringTable.iv(1764299112)] = new decimal(0);
        dataRow[StringTable.iv(1764300765)] = new decimal(0);
        dataRow[StringTable.iv(1764300748)] = new decimal(0);
        dataRow[StringTable.iv(1764299111)] = new decimal(0);
        dataRow[StringTable.iv(1764300797)] = new decimal(0);
        dataRow[StringTable.iv(1764300782)] = new decimal(0);
        table.Rows.Add(dataRow);
        return dataRow;
    }

    /// <summary>
    /// A record is rejected when either of the first two boolean fields is true, when it is not of
    /// the special type and a further field is empty, or when ExcludesDrafts is on and its type
    /// matches the excluded value. The special type, which LoadBalances treats as opening, skips
    /// the empty-field check.
    /// </summary>
    private bool IsValidRecord(QueryResult record)
    {
        bool valid;
        valid = false;
        if (record.Field(StringTable.iv(1764300269)).AsBoolean())
        {
            return valid;
        }

        if (record.Field(StringTable.iv(1764300263)).AsBoolean())
        {
            return valid;
        }

        if (record.Field(StringTable.iv(1764300361)).AsString() != StringTable.iv(1764300357) && string.IsNullOrEmpty(record.Field(StringTable.iv(1764294756)).AsString()))
        {
            return valid;
        }

        if (ExcludesDrafts() && record.Field(StringTable.iv(1764300361)).AsString() == StringTable.iv(1764300050))
        {
            return valid;
        }
        valid = true;
        return valid;
    }

    /// <summary>
    /// Collects distinct categories, keyed by account, from every period's records. A category seen
    /// in several periods keeps the values of the first record found, which under the descending
    /// order comes from the highest-numbered period. Returns false only on cancellation.
    /// </summary>
    private bool LoadCategories()
    {
        string[] filters = null;
        bool completed = false;
        DataTable categories = workData.Tables[StringTable.iv(1764300538)];
        ConditionList conditions = null;
        QueryResult record;
        foreach (var period in periods)
        {
            if (GetContext().IsCancelled())
            {
                return completed;
            }

            filters = new string[] { string.Format(StringTable.iv(1764294863), period.Number), StringTable.iv(1764300043), StringTable.iv(1764300094) };
            conditions = RecordQueries.HashUtil.BuildConditions(filters);
            record = RecordQueries.FetchFirstRecord(GetContext().GetDatabase().GetConnection(), StringTable.iv(1764300079), conditions, null, null, 0, -1);
            if (record == null)
            {
                continue;
            }

            do
            {
                if (GetContext().IsCancelled())
                {
                    return completed;
                }

                // unpaid starts true and only the value 4 clears it; 3 and every other value leave
                // it true. While both Can methods return true, the check below skips no record.
                bool unpaid = true;
                if (record.Field(StringTable.iv(1764300126)).AsInt32() == 3)
                {
                    unpaid = true;
                }

                if (record.Field(StringTable.iv(1764300126)).AsInt32() == 4)
                {
                    unpaid = false;
                }
                if (unpaid && !CanIncludeUnpaid() || !unpaid && !CanIncludePaid())
                {
                    continue;
                }

                // This account check keeps duplicates out of the table; FindOrCreateBalanceRow
                // uses the same filter format and takes the first match.
                if (categories.Select(string.Format(StringTable.iv(1764300390), new object[] { record.Field(StringTable.iv(1764296629)).AsString() })).Length == 0)
                {
                    DataRow dataRow = categories.NewRow();
                    dataRow[StringTable.iv(1764310478)] = Guid.NewGuid();
                    dataRow[StringTable.iv(1764296629)] = record.Field(StringTable.iv(1764296629)).AsString();
                    dataRow[StringTable.iv(1764299397)] = record.Field(StringTable.iv(1764299397)).AsString();
                    // The category becomes Cost when that field equals 3 and Revenue otherwise;
                    // ComputeResults selects leaf rows by these two values.
                    dataRow[StringTable.iv(1764300644)] = record.Field(StringTable.iv(1764300111)).AsInt32() == 3 ? AccountingCategory.Cost : AccountingCategory.Revenue;
                    dataRow[StringTable.iv(1764300157)] = unpaid;
                    dataRow[StringTable.iv(1764300560)] = record.Field(StringTable.iv(1764300143)).AsString();
                    categories.Rows.Add(dataRow);
                }
            }
            while (record.Read());
        }
        completed = true;
        return completed;
    }

    /// <summary>
    /// Keeps every period whose date range touches the report year, with inclusive bounds, so a
    /// period ending exactly on periodStart still counts. If none overlaps, the current period is
    /// used, so the loaders have at least one period to query.
    /// </summary>
    private List<PeriodRecord> GetPeriods()
    {
        List<PeriodRecord> overlapping = new List<PeriodRecord>();
        foreach (var period in GetContext().GetDatabase().GetConnection().ReadRecords())
        {
            bool overlaps = true;
            if (period.StartDate > periodEnd)
            {
                overlaps = false;
            }
            else if (period.EndDate < periodStart)
            {
                overlaps = false;
            }
            if (!overlaps)
            {
                continue;
            }
            overlapping.Add(period);
        }
        if (overlapping.Count == 0)
        {
            overlapping.Add(GetContext().GetDatabase().GetCurrentPeriod());
        }
        return overlapping;
    }

    private void CreateWorkData()
    {
        // Builds the three empty tables that the loaders use, with the column names every Select
        // filter and row lookup in this class relies on. The balances key combines month id,
        // category link and the row's own new Guid, so a row is not rejected for repeating a month
        // and category.
        workData = new DataSet();
        DataTable categories = new DataTable(StringTable.iv(1764300538));
        categories.Columns.Add(StringTable.iv(1764310478), typeof(Guid));
        categories.Columns.Add(StringTable.iv(1764296629), typeof(string));
        categories.Columns.Add(StringTable.iv(1764299397), typeof(string));
        categories.Columns.Add(StringTable.iv(1764300644), typeof(int));
        categories.Columns.Add(StringTable.iv(1764300157), typeof(bool));
        categories.Columns.Add(StringTable.iv(1764300560), typeof(string));
        workData.Tables.Add(categories);
        DataTable months = new DataTable(StringTable.iv(1764299096));
        months.Columns.Add(StringTable.iv(1764310478), typeof(Guid));
        months.Columns.Add(StringTable.iv(1764294813), typeof(string));
        months.Columns.Add(StringTable.iv(1764299397), typeof(string));
        months.Columns.Add(StringTable.iv(1764300560), typeof(string));
        months.Columns.Add(StringTable.iv(1764300686), typeof(decimal));
        months.Columns.Add(StringTable.iv(1764299128), typeof(decimal));
        months.Columns.Add(StringTable.iv(1764300734), typeof(decimal));
        months.Columns.Add(StringTable.iv(1764300718), typeof(decimal));
        months.Columns.Add(StringTable.iv(1764299112), typeof(decimal));
        months.Columns.Add(StringTable.iv(1764300765), typeof(decimal));
        months.Columns.Add(StringTable.iv(1764300748), typeof(decimal));
        months.Columns.Add(StringTable.iv(1764299111), typeof(decimal));
        months.Columns.Add(StringTable.iv(1764300797), typeof(decimal));
        months.Columns.Add(StringTable.iv(1764300782), typeof(decimal));
        workData.Tables.Add(months);
        DataTable balances = new DataTable(StringTable.iv(1764299241));
        balances.Columns.Add(StringTable.iv(1764310478), typeof(Guid));
        balances.Columns.Add(StringTable.iv(1764300659), typeof(Guid));
        balances.Columns.Add(StringTable.iv(1764298858), typeof(decimal));
        balances.Columns.Add(StringTable.iv(1764298853), typeof(decimal));
        balances.Columns.Add(StringTable.iv(1764298875), typeof(decimal));
        balances.Columns.Add(StringTable.iv(1764298838), typeof(decimal));
        balances.Columns.Add(StringTable.iv(1764298817), typeof(decimal));
        balances.Columns.Add(StringTable.iv(1764298791), typeof(decimal));
        balances.Columns.Add(StringTable.iv(1764300703), typeof(decimal));
        balances.Columns.Add(StringTable.iv(1764300435), typeof(Guid));
        balances.Columns.Add(StringTable.iv(1764299397), typeof(string));
        balances.Columns.Add(StringTable.iv(1764300644), typeof(int));
        balances.Columns.Add(StringTable.iv(1764300559), typeof(string));
        balances.Columns.Add(StringTable.iv(1764300309), typeof(int));
        DataColumn[] primaryKey = new DataColumn[3];
        primaryKey[0] = balances.Columns[StringTable.iv(1764300659)];
        primaryKey[1] = balances.Columns[StringTable.iv(1764300435)];
        primaryKey[2] = balances.Columns[StringTable.iv(1764310478)];
        balances.PrimaryKey = primaryKey;
        workData.Tables.Add(balances);
    }

    private void AddDefaultItems()
    {
        // Adds four rows with fixed names and formulas, ordered 1 to 4; LoadSettings calls it only
        // when no item list was ever stored.
        for (int i = 1; i <= 4; i++)
        {
            string name = string.Empty;
            string formula = string.Empty;
            switch (i) {
                case 1:
                    name = StringTable.iv(1764299930);
                    formula = StringTable.iv(1764299997);
                    break;
                case 2:
                    name = StringTable.iv(1764299991);
                    formula = StringTable.iv(1764300000);
                    break;
                case 3:
                    name = StringTable.iv(1764299802);
                    formula = StringTable.iv(1764299859);
                    break;
                case 4:
                    name = StringTable.iv(1764299853);
                    formula = StringTable.iv(1764301702);
                    break;
            }
            DataRow dataRow = GetResultTable().NewRow();
            dataRow[StringTable.iv(1764310478)] = Guid.NewGuid();
            dataRow[StringTable.iv(1764299400)] = i;
            dataRow[StringTable.iv(1764299397)] = name;
            dataRow[StringTable.iv(1764299424)] = formula;
            GetResultTable().Rows.Add(dataRow);
            GetResultTable().AcceptChanges();
        }
    }

    private void CreateResultTable()
    {
        // Creates four columns: a Guid, an int order, a name and a formula. LoadSettings,
        // SaveSettings, AddDefaultItems and BuildReport all read or write these same columns.
        SetResultTable(new DataTable());
        GetResultTable().Columns.Add(StringTable.iv(1764310478), typeof(Guid));
        GetResultTable().Columns.Add(StringTable.iv(1764299400), typeof(int));
        GetResultTable().Columns.Add(StringTable.iv(1764299397), typeof(string));
        GetResultTable().Columns.Add(StringTable.iv(1764299424), typeof(string));
    }
}
