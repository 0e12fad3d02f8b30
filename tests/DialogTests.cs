using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

public class DialogTests
{
    [Fact]
    public void TurnoverOptionsStayOpenWithoutDetailsOrSummaryAndKeepOnlyAnAcceptedChange()
    {
        using (TempCompany company = new TempCompany())
        {
            ReportSettings settings = new ReportSettings(company.Context, string.Empty);
            settings.SetTopCount(7);
            settings.SaveSettings();
            Assert.False(DialogDriver.Edit<DashboardSettingsForm>(settings.EditSettings, form =>
            {
                DialogDriver.Field<NumericBox>(form, "_nuDaysForGlobalActionIcon").Text = "9";
                DialogDriver.Press(form, 1);
            }));
            Assert.Equal(7, settings.GetTopCount());
            bool stayedOpen = false;
            int shown = 0;
            Assert.True(DialogDriver.Edit<DashboardSettingsForm>(settings.EditSettings, form =>
            {
                shown = (int)DialogDriver.Field<NumericBox>(form, "_nuDaysForGlobalActionIcon").GetValue();
                DialogDriver.Field<NumericBox>(form, "_nuDaysForGlobalActionIcon").Text = "9";
                DialogDriver.Field<CheckBox>(form, "lblDmV").Checked = false;
                DialogDriver.Field<CheckBox>(form, "_cbTurnoverCustomers").Checked = false;
                DialogDriver.Press(form, 0);
                stayedOpen = form.Visible && form.DialogResult == DialogResult.None;
                DialogDriver.Field<CheckBox>(form, "_cbTurnoverCustomers").Checked = true;
                DialogDriver.Press(form, 0);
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
            Assert.False(DialogDriver.Edit<SettingsDialog>(report.EditSettings, form =>
            {
                DialogDriver.Field<NumericBox>(form, "udPocetDni").Text = "45";
                DialogDriver.Press(form, 1);
            }));
            Assert.Equal(30, report.GetMaxDays());
            string currency = null;
            Assert.True(DialogDriver.Edit<SettingsDialog>(report.EditSettings, form =>
            {
                currency = DialogDriver.Field<Label>(form, "Label3").Text;
                Assert.Equal(30m, DialogDriver.Field<NumericBox>(form, "udPocetDni").GetValue());
                DialogDriver.Field<NumericBox>(form, "udPocetDni").Text = "45";
                DialogDriver.Press(form, 0);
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
            Assert.False(DialogDriver.Edit<SettingsForm3>(report.EditSettings, form =>
            {
                DialogDriver.Field<CheckBox>(form, "chkIncludeBlocked").Checked = false;
                DialogDriver.Press(form, 1);
            }));
            Assert.True(report.GetIncludeBlocked());
            DateTime shownDate = DateTime.Today;
            Assert.True(DialogDriver.Edit<SettingsForm3>(report.EditSettings, form =>
            {
                shownDate = DialogDriver.Field<NullableDatePicker>(form, "dtReportDate").GetDateValue();
                Assert.Equal(5m, DialogDriver.Field<NumericBox>(form, "udTopItemCount").GetValue());
                Assert.True(DialogDriver.Field<CheckBox>(form, "chkIncludeBlocked").Checked);
                DialogDriver.Field<NumericBox>(form, "udThreshold").Text = "1500.50";
                DialogDriver.Field<CheckBox>(form, "chkIncludeBlocked").Checked = false;
                DialogDriver.Press(form, 0);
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
            Assert.False(DialogDriver.Edit<SettingsForm2>(settings.EditSettings, form =>
            {
                DialogDriver.Field<NumericBox>(form, "udDueDays").Text = "60";
                DialogDriver.Field<CheckBox>(form, "chkShowSymbols").Checked = true;
                DialogDriver.Press(form, 1);
            }));
            Assert.Equal(14, settings.GetDueDays());
            Assert.False(settings.GetShowSymbols());
            DateTime shownDate = DateTime.MinValue;
            Assert.True(DialogDriver.Edit<SettingsForm2>(settings.EditSettings, form =>
            {
                shownDate = DialogDriver.Field<NullableDatePicker>(form, "dtPaymentDate").GetDateValue();
                Assert.Equal(14m, DialogDriver.Field<NumericBox>(form, "udDueDays").GetValue());
                DialogDriver.Field<NumericBox>(form, "udDueDays").Text = "60";
                DialogDriver.Press(form, 0);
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
            Assert.False(DialogDriver.Edit<OptionsForm>(report.EditSettings, form =>
            {
                DialogDriver.Field<BrowseTextBox>(form, "txtAccountFilter").SetText("221002");
                DialogDriver.Press(form, 1);
            }));
            Assert.Equal("221001", report.GetAccountFilter());
            bool enabledForAll = true, enabledForList = false, titleEnabled = true;
            string shown = null;
            Assert.True(DialogDriver.Edit<OptionsForm>(report.EditSettings, form =>
            {
                shown = DialogDriver.Field<BrowseTextBox>(form, "txtAccountFilter").GetText();
                enabledForAll = DialogDriver.Field<BrowseTextBox>(form, "txtAccountFilter").Enabled;
                DialogDriver.Field<RadioButton>(form, "rbFilterAccounts").Checked = true;
                enabledForList = DialogDriver.Field<BrowseTextBox>(form, "txtAccountFilter").Enabled;
                titleEnabled = DialogDriver.Field<BrowseTextBox>(form, "txtReportTitle").Enabled;
                DialogDriver.Field<BrowseTextBox>(form, "txtAccountFilter").SetText("221002");
                DialogDriver.Press(form, 0);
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
    public void CashOptionsBrowseReachesThePickerThroughItsPermissionCheckAndTableLoad()
    {
        using (TempCompany company = new TempCompany("DeniedRights", StringTable.Get(1764337281)))
        {
            company.Sql("CREATE TABLE " + StringTable.Get(1764303276) + " (id INTEGER, start DATETIME, end DATETIME, kind INTEGER, label TEXT)");
            company.Sql("INSERT INTO " + StringTable.Get(1764303276) + " VALUES (4, '2000-01-01', '2999-12-31', 0, 'Open')");
            CashBalanceReport report = new CashBalanceReport(company.Context, string.Empty);
            Action<OptionsForm> browse = form =>
            {
                DialogDriver.Field<RadioButton>(form, "rbFilterAccounts").Checked = true;
                DialogDriver.Field<Button>(DialogDriver.Field<BrowseTextBox>(form, "txtAccountFilter"), "browseButton").PerformClick();
                DialogDriver.Press(form, 1);
            };
            System.IO.StringWriter output = new System.IO.StringWriter();
            System.IO.TextWriter console = Console.Out;
            Console.SetOut(output);
            try { DialogDriver.Edit(report.EditSettings, browse); }
            finally { Console.SetOut(console); }
            Assert.Equal(StringTable.Get(1764336877), output.ToString().Trim());

            // With the right allowed, the picker's table is loaded: its query is a hidden text.
            AppContext allowed = new AppContext(new System.Collections.Specialized.NameValueCollection { { "DatabaseFile", company.Context.GetDatabaseFile() } });
            report = new CashBalanceReport(allowed, string.Empty);
            Assert.Contains(StringTable.Get(1764294677), Assert.ThrowsAny<Exception>(() => DialogDriver.Edit(report.EditSettings, browse)).Message);
            allowed.GetDatabase().Close();
        }
    }

    [Fact]
    public void NumericBoxRefusesAValueOutsideItsLimitsOrNegative()
    {
        using (NumericBox box = new NumericBox())
        {
            box.SetAllowNegative(false);
            box.SetValue(5m);
            box.SetMinimum("1");
            box.SetMaximum("10");
            box.Text = "11";
            Assert.Equal(5m, box.GetValue());
            box.SetMinimum(string.Empty);
            box.Text = "-1";
            Assert.Equal(5m, box.GetValue());
            box.Text = "10";
            Assert.Equal(10m, box.GetValue());
        }
    }
}
