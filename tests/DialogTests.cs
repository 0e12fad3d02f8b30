using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

public class DialogTests
{
    /// <summary>
    /// Runs edit (which shows a T modally) while act works the dialog. A failure inside act closes
    /// the dialog with Cancel and is thrown here, so a test never hangs on an open window.
    /// </summary>
    private static bool Edit<T>(Func<bool> edit, Action<T> act) where T : Form
    {
        Exception error = null;
        DialogDriver.When<T>(form =>
        {
            try { act(form); }
            catch (Exception e) { error = e; form.DialogResult = DialogResult.Cancel; }
        });
        bool result = edit();
        if (error != null)
            ExceptionDispatchInfo.Capture(error).Throw();
        return result;
    }

    private static T Field<T>(Form form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    // Every options dialog has OK as its first tool strip button and Cancel as its second.
    private static void Press(Form form, int button)
    {
        form.Controls.OfType<ToolStrip>().First().Items[button].PerformClick();
    }

    [Fact]
    public void TurnoverOptionsStayOpenWithoutDetailsOrSummaryAndKeepOnlyAnAcceptedChange()
    {
        using (TempCompany company = new TempCompany())
        {
            ReportSettings settings = new ReportSettings(company.Context, string.Empty);
            settings.SetTopCount(7);
            settings.SaveSettings();
            Assert.False(Edit<DashboardSettingsForm>(settings.EditSettings, form =>
            {
                Field<NumericBox>(form, "_nuDaysForGlobalActionIcon").Text = "9";
                Press(form, 1);
            }));
            Assert.Equal(7, settings.GetTopCount());
            bool stayedOpen = false;
            int shown = 0;
            Assert.True(Edit<DashboardSettingsForm>(settings.EditSettings, form =>
            {
                shown = (int)Field<NumericBox>(form, "_nuDaysForGlobalActionIcon").GetValue();
                Field<NumericBox>(form, "_nuDaysForGlobalActionIcon").Text = "9";
                Field<CheckBox>(form, "lblDmV").Checked = false;
                Field<CheckBox>(form, "_cbTurnoverCustomers").Checked = false;
                Press(form, 0);
                stayedOpen = form.Visible && form.DialogResult == DialogResult.None;
                Field<CheckBox>(form, "_cbTurnoverCustomers").Checked = true;
                Press(form, 0);
            }));
            Assert.Equal(7, shown);
            Assert.True(stayedOpen);
            settings.LoadSettings();
            Assert.Equal(9, settings.GetTopCount());
            Assert.False(settings.GetIncludeDetails());
        }
    }

    [Fact]
    public void DebtorsOptionsShowStoredSettingsAndKeepOnlyAnAcceptedChange()
    {
        using (TempCompany company = new TempCompany("Currency", "CZK"))
        {
            AgingReport2 report = new AgingReport2(company.Context, string.Empty, new RecordArchive(company.Context, "debtors"));
            report.SetMaxDays(30);
            report.SaveSettings();
            Assert.False(Edit<SettingsDialog>(report.EditSettings, form =>
            {
                Field<NumericBox>(form, "udPocetDni").Text = "45";
                Press(form, 1);
            }));
            Assert.Equal(30, report.GetMaxDays());
            string currency = null;
            Assert.True(Edit<SettingsDialog>(report.EditSettings, form =>
            {
                currency = Field<Label>(form, "Label3").Text;
                Assert.Equal(30m, Field<NumericBox>(form, "udPocetDni").GetValue());
                Field<NumericBox>(form, "udPocetDni").Text = "45";
                Press(form, 0);
            }));
            Assert.Equal("CZK", currency);
            report.LoadSettings();
            Assert.Equal(45, report.GetMaxDays());
        }
    }

    [Fact]
    public void CreditorsOptionsShowANeverRunDateAsEmptyAndKeepOnlyAnAcceptedChange()
    {
        using (TempCompany company = new TempCompany())
        {
            RecordArchive archive = new RecordArchive(company.Context, "creditors");
            archive.SetLastRun(DateTime.MinValue);
            AgingReport report = new AgingReport(company.Context, string.Empty, archive);
            report.SetTopItemCount(5);
            report.SaveSettings();
            Assert.False(Edit<SettingsForm3>(report.EditSettings, form =>
            {
                Field<CheckBox>(form, "chkIncludeBlocked").Checked = false;
                Press(form, 1);
            }));
            Assert.True(report.GetIncludeBlocked());
            DateTime shownDate = DateTime.Today;
            Assert.True(Edit<SettingsForm3>(report.EditSettings, form =>
            {
                shownDate = Field<NullableDatePicker>(form, "dtReportDate").GetDateValue();
                Assert.Equal(5m, Field<NumericBox>(form, "udTopItemCount").GetValue());
                Assert.True(Field<CheckBox>(form, "chkIncludeBlocked").Checked);
                Field<NumericBox>(form, "udThreshold").Text = "1500.50";
                Field<CheckBox>(form, "chkIncludeBlocked").Checked = false;
                Press(form, 0);
            }));
            Assert.Equal(DateTimePicker.MinimumDateTime, shownDate);
            Assert.Equal(1500.50m, archive.GetThreshold());
            report.LoadSettings();
            Assert.False(report.GetIncludeBlocked());
        }
    }

    [Fact]
    public void DueOptionsShowStoredSettingsAndKeepOnlyAnAcceptedChange()
    {
        using (TempCompany company = new TempCompany())
        {
            RecordArchive archive = new RecordArchive(company.Context, "due");
            PaymentSettings settings = new PaymentSettings(company.Context, string.Empty, archive);
            settings.SetPaymentDate(new DateTime(2024, 5, 31));
            settings.SetDueDays(14);
            settings.SaveSettings();
            Assert.False(Edit<SettingsForm2>(settings.EditSettings, form =>
            {
                Field<NumericBox>(form, "udDueDays").Text = "60";
                Field<CheckBox>(form, "chkShowSymbols").Checked = true;
                Press(form, 1);
            }));
            Assert.Equal(14, settings.GetDueDays());
            Assert.False(settings.GetShowSymbols());
            DateTime shownDate = DateTime.MinValue;
            Assert.True(Edit<SettingsForm2>(settings.EditSettings, form =>
            {
                shownDate = Field<NullableDatePicker>(form, "dtPaymentDate").GetDateValue();
                Assert.Equal(14m, Field<NumericBox>(form, "udDueDays").GetValue());
                Field<NumericBox>(form, "udDueDays").Text = "60";
                Press(form, 0);
            }));
            Assert.Equal(new DateTime(2024, 5, 31), shownDate);
            settings.LoadSettings();
            Assert.Equal(60, settings.GetDueDays());
        }
    }

    [Fact]
    public void CashOptionsEnableTheListOfTheChosenButtonAndKeepOnlyAnAcceptedChange()
    {
        using (TempCompany company = new TempCompany())
        {
            CashBalanceReport report = new CashBalanceReport(company.Context, string.Empty);
            report.SetAccountFilter("221001");
            report.SaveSettings();
            Assert.False(Edit<OptionsForm>(report.EditSettings, form =>
            {
                Field<BrowseTextBox>(form, "txtAccountFilter").SetText("221002");
                Press(form, 1);
            }));
            Assert.Equal("221001", report.GetAccountFilter());
            bool enabledForAll = true, enabledForList = false, titleEnabled = true;
            string shown = null;
            Assert.True(Edit<OptionsForm>(report.EditSettings, form =>
            {
                shown = Field<BrowseTextBox>(form, "txtAccountFilter").GetText();
                enabledForAll = Field<BrowseTextBox>(form, "txtAccountFilter").Enabled;
                Field<RadioButton>(form, "rbFilterAccounts").Checked = true;
                enabledForList = Field<BrowseTextBox>(form, "txtAccountFilter").Enabled;
                titleEnabled = Field<BrowseTextBox>(form, "txtReportTitle").Enabled;
                Field<BrowseTextBox>(form, "txtAccountFilter").SetText("221002");
                Press(form, 0);
            }));
            Assert.Equal("221001", shown);
            Assert.False(enabledForAll);
            Assert.True(enabledForList);
            Assert.False(titleEnabled);
            report.LoadSettings();
            Assert.False(report.GetShowZeroBalances());
            Assert.Equal("221002", report.GetAccountFilter());
        }
    }

    [Fact]
    public void NumericBoxRefusesAValueOutsideItsLimitsOrNegative()
    {
        using (NumericBox box = new NumericBox())
        {
            box.SetAllowNegative(false);
            box.SetValue(5m);
            box.SetMinimumText("1");
            box.SetMaximumText("10");
            box.Text = "11";
            Assert.Equal(5m, box.GetValue());
            box.SetMinimumText(string.Empty);
            box.Text = "-1";
            Assert.Equal(5m, box.GetValue());
            box.Text = "10";
            Assert.Equal(10m, box.GetValue());
        }
    }
}
