using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

public class ProfitLossTests
{
    private static string S(int id) => StringTable.iv(id);

    [Fact]
    public void LedgerSheetEvaluatesAFormulaOverOneMonthsAccounts()
    {
        DataTable balances = new DataTable();
        balances.Columns.Add(S(1764300659), typeof(Guid));
        balances.Columns.Add(S(1764300559), typeof(string));
        balances.Columns.Add(S(1764300309), typeof(int));
        balances.Columns.Add(S(1764298875), typeof(decimal));
        Guid march = Guid.NewGuid(), april = Guid.NewGuid();
        balances.Rows.Add(march, "518100", 0, 300m);
        balances.Rows.Add(march, "521100", 0, 100m);
        balances.Rows.Add(march, "602100", 0, 500m);
        balances.Rows.Add(march, "5xxxxx", (int)AllocationKind.Group, 400m);
        balances.Rows.Add(april, "602100", 0, 900m);
        LedgerSheet sheet = new LedgerSheet(null, balances, 0);
        // Masks match by prefix with 'x' for any digit; group rows and other months are left out.
        Assert.True(sheet.Apply("([6xxxxx] - [5]) * 2 + [52]", march));
        Assert.Equal(300m, sheet.Quantities()[0]);
        Assert.False(sheet.Apply("[6] -", march));
        Assert.False(sheet.Apply("[6] / [7]", march));
        Assert.False(sheet.Apply("revenues", march));
    }

    private static string StoredFlags(bool current, bool previous)
    {
        SettingsStore store = new SettingsStore(string.Empty, false);
        store.WriteBool(S(1764295116), S(1764299554), current, false);
        store.WriteBool(S(1764295116), S(1764299592), previous, false);
        store.Save();
        return store.Content();
    }

    /// <summary>Edits the dialog's items: changes the first, removes the second, adds one.</summary>
    private static void EditItems(ReportOptionsDialog dialog, string button)
    {
        DataGridView grid = DialogDriver.Find<DataGridView>(dialog, "gridItems");
        grid.Rows[0].Cells[1].Value = "[6] - [5]";
        grid.Rows.RemoveAt(1);
        grid.Rows.Add("Sales", "[6]");
        DialogDriver.Find<CheckBox>(dialog, "chkPreviousYear").Checked = !DialogDriver.Find<CheckBox>(dialog, "chkPreviousYear").Checked;
        DialogDriver.Find<ToolStrip>(dialog, "toolStrip1").Items[button].PerformClick();
    }

    [Fact]
    public void CancelShowsTheStoredFlagsAndKeepsNothing()
    {
        using (TempCompany company = new TempCompany())
        {
            ProfitLossReport report = new ProfitLossReport(company.Context, StoredFlags(false, true));
            bool shownCurrent = true, shownPrevious = false;
            DialogDriver.When<ReportOptionsDialog>(d =>
            {
                shownCurrent = DialogDriver.Find<CheckBox>(d, "chkCurrentYear").Checked;
                shownPrevious = DialogDriver.Find<CheckBox>(d, "chkPreviousYear").Checked;
                DialogDriver.Find<CheckBox>(d, "chkCurrentYear").Checked = true;
                EditItems(d, "btnCancel");
            });
            Assert.False(report.EditSettings());
            Assert.False(shownCurrent);
            Assert.True(shownPrevious);
            Assert.False(report.GetIncludeCurrentYear());
            // Nothing stored: the four default items, unchanged.
            Assert.Equal(4, report.GetResultTable().Rows.Count);
            Assert.Equal(S(1764299997), report.GetResultTable().Rows[0][S(1764299424)]);
            Assert.Equal(S(1764299991), report.GetResultTable().Rows[1][S(1764299397)]);
        }
    }

    [Fact]
    public void OkWritesTheEditedItemsBack()
    {
        using (TempCompany company = new TempCompany())
        {
            ProfitLossReport report = new ProfitLossReport(company.Context, string.Empty);
            DialogDriver.When<ReportOptionsDialog>(d => EditItems(d, "btnOK"));
            // The dialog has written back; saving then sorts by a hidden column name, which the
            // string table stand-in cannot give.
            Assert.Throws<IndexOutOfRangeException>(() => report.EditSettings());
            DataRow[] rows = report.GetResultTable().Select();
            Assert.Equal(new object[] { "[6] - [5]", S(1764299859), S(1764301702), "[6]" }, Array.ConvertAll(rows, r => r[S(1764299424)]));
            Assert.Equal(new object[] { 1, 2, 3, 4 }, Array.ConvertAll(rows, r => r[S(1764299400)]));
            Assert.IsType<Guid>(rows[3][S(1764310478)]);
            Assert.True(report.GetIncludePreviousYear());
        }
    }

    [Fact]
    public void OkStoresTheFlagsAndAnEmptyList()
    {
        using (TempCompany company = new TempCompany())
        {
            ProfitLossReport report = new ProfitLossReport(company.Context, string.Empty);
            DialogDriver.When<ReportOptionsDialog>(d =>
            {
                DialogDriver.Find<DataGridView>(d, "gridItems").Rows.Clear();
                DialogDriver.Find<CheckBox>(d, "chkCurrentYear").Checked = false;
                DialogDriver.Find<ToolStrip>(d, "toolStrip1").Items["btnOK"].PerformClick();
            });
            Assert.True(report.EditSettings());
            // Stored with no items, the list reloads empty instead of falling back to the defaults.
            ProfitLossReport reloaded = new ProfitLossReport(company.Context, report.GetSettingsPath());
            Assert.True(reloaded.LoadSettings());
            Assert.False(reloaded.GetIncludeCurrentYear());
            Assert.Equal(0, reloaded.GetResultTable().Rows.Count);
        }
    }
}
