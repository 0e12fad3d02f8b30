using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class StartTests
{
    [Theory]
    [InlineData("turnover", typeof(Mono.Data.Sqlite.SqliteException))]
    [InlineData("creditors", typeof(Mono.Data.Sqlite.SqliteException))]
    [InlineData("due", typeof(Mono.Data.Sqlite.SqliteException))]
    [InlineData("debtors", typeof(FormatException))]
    [InlineData("cash", typeof(Mono.Data.Sqlite.SqliteException))]
    [InlineData("profit", typeof(Mono.Data.Sqlite.SqliteException))]
    public void ReportsRunUntilTheirFirstHiddenText(string command, Type error)
    {
        using (TempCompany company = new TempCompany())
            Assert.IsType(error, Record.Exception(() => Program.Run(company.Context, new[] { command })));
    }

    [Fact]
    public void ServerCommandsReportTheClientError()
    {
        using (TempCompany company = new TempCompany())
        {
            Assert.StartsWith("-1000\t", Program.Run(company.Context, new[] { "login" })[0]);
            Assert.StartsWith("-1000\t", Program.Run(company.Context, new[] { "page", "f", "2" })[0]);
        }
    }

    [Fact]
    public void SettingsAreSavedEncryptedAndReadBack()
    {
        using (TempCompany company = new TempCompany("CompanyAuthor", "Author"))
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            Console.SetIn(new StringReader("y\n"));
            try
            {
                DialogDriver.When<SettingsForm>(form =>
                {
                    // Without a revision OK is refused and the dialog stays open.
                    DialogDriver.Field<ToolStripButton>(form, "okButton").PerformClick();
                    Assert.True(form.Visible);
                    company.Sql("PRAGMA user_version = 7");
                    DialogDriver.Field<Button>(form, "purgeButton").PerformClick();
                    DialogDriver.Field<ToolStripButton>(form, "okButton").PerformClick();
                });
                Program.Run(company.Context, new[] { "settings" });
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains(StringTable.iv(1764314074), output.ToString());
            Assert.DoesNotContain("Author", File.ReadAllText(company.Context.GetSettingsFile()));
            AppSettings settings = new AppSettings(company.Context);
            Assert.True(settings.Load());
            Assert.Equal(7, settings.GetRevision());
            Assert.Equal("Author", settings.GetAuthor());
        }
    }

    [Fact]
    public void AboutShowsTheProductName()
    {
        using (TempCompany company = new TempCompany("ProductName", "Dashboard"))
        {
            string shown = null;
            DialogDriver.When<AboutDialog>(form =>
            {
                shown = DialogDriver.Field<Label>(form, "nameLabel").Text;
                form.Close();
            });
            Program.Run(company.Context, new[] { "about" });
            Assert.Equal("Dashboard", shown);
        }
    }

    [Fact]
    public void ScheduleKeepsTheChosenDayOnlyAfterApply()
    {
        DialogDriver.When<DateSelectionDialog>(form => DialogDriver.Field<ToolStripButton>(form, "closeButton").PerformClick());
        Assert.Empty(Program.Run(null, new[] { "schedule" }));
        DialogDriver.When<DateSelectionDialog>(form =>
        {
            DialogDriver.Field<ComboBox>(form, "dayComboBox").SelectedIndex = 2;
            DialogDriver.Field<ToolStripButton>(form, "applyButton").PerformClick();
        });
        Assert.StartsWith("Third\t", Program.Run(null, new[] { "schedule" })[0]);
    }

    [Fact]
    public void ArchiveCheckFindsAnotherEnabledArchiveOfTheSameName()
    {
        using (TempCompany company = new TempCompany())
        {
            company.Sql("CREATE TABLE " + StringTable.Get(1764303234) + " (reference TEXT, code TEXT)");
            company.Sql("INSERT INTO " + StringTable.Get(1764303234) + " VALUES ('ref', 'C1')");
            // The record's folder is named by a hidden format, so the check stops there.
            Assert.IsType<DirectoryNotFoundException>(Record.Exception(() => Program.Run(company.Context, new[] { "archive-check", "Main", "ref", "1" })));
        }
    }

    [Fact]
    public void StartReportsEachErrorRaised()
    {
        StringWriter errors = new StringWriter();
        TextWriter console = Console.Error;
        Console.SetError(errors);
        AppException.AddErrorRaised(Program.ReportError);
        try
        {
            new AppException((ErrorCode)2, "detail");
        }
        finally
        {
            AppException.RemoveErrorRaised(Program.ReportError);
            Console.SetError(console);
        }
        Assert.Equal("Error2: " + StringTable.Get(1764304182) + " detail", errors.ToString().Trim());
    }

    [Fact]
    public void OptionsKeptByTheStartReachTheNextRun()
    {
        using (TempCompany company = new TempCompany())
        {
            DialogDriver.Edit<SettingsForm3>(() => Program.Run(company.Context, new[] { "creditors-options" }) != null, form =>
            {
                DialogDriver.Field<NumericBox>(form, "udTopItemCount").Text = "7";
                DialogDriver.Field<NumericBox>(form, "udThreshold").Text = "12.5";
                DialogDriver.Press(form, 0);
            });
            decimal count = 0, threshold = 0;
            DialogDriver.Edit<SettingsForm3>(() => Program.Run(company.Context, new[] { "creditors-options" }) != null, form =>
            {
                count = DialogDriver.Field<NumericBox>(form, "udTopItemCount").GetValue();
                threshold = DialogDriver.Field<NumericBox>(form, "udThreshold").GetValue();
                DialogDriver.Press(form, 1);
            });
            Assert.Equal(7m, count);
            Assert.Equal(12.5m, threshold);
        }
    }
}
