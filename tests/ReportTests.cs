using System;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

public class ReportTests
{
    private static string S(int id) => StringTable.iv(id);

    private static QueryResult Row(TempCompany company, string date, Mode mode, int flag, decimal zero, decimal primary, decimal secondary)
    {
        SqliteCommand command = company.Context.GetDatabase().GetConnection().Command("SELECT @p0 AS Date, @p1 AS Mode, @p2 AS \"" + S(1764309905) + "\", @p3 AS Amount0, @p4 AS Amount1, @p5 AS Amount2", new object[] { date, (int)mode, flag, zero, primary, secondary });
        QueryResult row = new QueryResult(command);
        Assert.True(row.Read());
        return row;
    }

    private static PriceSchedule Rates(PeriodKind kind)
    {
        PriceSchedule schedule = new PriceSchedule(null, string.Empty);
        Period period = new Period(1, new DateTime(2024, 1, 1), DateTime.MaxValue, kind);
        period.GetPostings().Add(new Posting(0, "zero", Category2.None, 0));
        period.GetPostings().Add(new Posting(21, "primary", Category2.Primary, 1));
        period.GetPostings().Add(new Posting(12, "secondary", Category2.Secondary, 2));
        schedule.GetPeriods().Add(period);
        return schedule;
    }

    [Fact]
    public void FindPeriodDropsTheTimeOfDay()
    {
        PriceSchedule schedule = new PriceSchedule(null, string.Empty);
        schedule.GetPeriods().Add(new Period(1, new DateTime(2019, 1, 1), new DateTime(2023, 12, 31), PeriodKind.Special));
        schedule.GetPeriods().Add(new Period(2, new DateTime(2024, 1, 1), DateTime.MaxValue, PeriodKind.Normal));
        Assert.Equal(PeriodKind.Special, schedule.FindPeriod(new DateTime(2023, 12, 31, 23, 30, 0)).Kind());
        Assert.Equal(PeriodKind.Normal, schedule.FindPeriod(new DateTime(2024, 1, 1)).Kind());
        Assert.Null(schedule.FindPeriod(new DateTime(2018, 12, 31, 12, 0, 0)));
    }

    [Fact]
    public void WriterSplitsEachAmountAtItsPeriodRate()
    {
        using (TempCompany company = new TempCompany())
        {
            RecordWriter writer = new RecordWriter(Rates(PeriodKind.Normal));
            writer.ComputeTotals(Row(company, "2024-03-05", Mode.Net, 0, 10m, 100m, 50m), RecordKind.Normal);
            Assert.Equal(160m, writer.GetNet());
            Assert.Equal(10m + 121m + 56m, writer.GetGross());
            // A summary document's amounts include VAT.
            writer.ComputeTotals(Row(company, "2024-03-05", Mode.Net, 0, 0m, 121m, 0m), RecordKind.Summary);
            Assert.Equal(100m, writer.GetNet());
            Assert.Equal(121m, writer.GetGross());
            // Before the first period nothing is counted.
            writer.ComputeTotals(Row(company, "2023-12-31", Mode.Net, 0, 10m, 100m, 50m), RecordKind.Normal);
            Assert.Equal(0m, writer.GetNet());
            Assert.Equal(0m, writer.GetGross());
        }
    }

    [Fact]
    public void WriterTaxesNothingInAnExemptPeriod()
    {
        using (TempCompany company = new TempCompany())
        {
            RecordWriter writer = new RecordWriter(Rates(PeriodKind.Exempt));
            writer.ComputeTotals(Row(company, "2024-03-05", Mode.Net, 0, 10m, 100m, 50m), RecordKind.Normal);
            Assert.Equal(160m, writer.GetNet());
            Assert.Equal(160m, writer.GetGross());
        }
    }

    [Theory]
    [InlineData(0, 99.99)]   // coefficient 21/121 rounded to 0.1736
    [InlineData(1, 100.00)]  // the row's flag: net is gross / 1.21
    public void WriterPassesTheRowFlagToTheGrossSplit(int flag, decimal net)
    {
        using (TempCompany company = new TempCompany())
        {
            RecordWriter writer = new RecordWriter(Rates(PeriodKind.Normal));
            writer.ComputeTotals(Row(company, "2024-03-05", Mode.GrossSpecial, flag, 0m, 121m, 0m), RecordKind.Normal);
            Assert.Equal(net, writer.GetNet());
            Assert.Equal(121m, writer.GetGross());
        }
    }

    [Fact]
    public void ArchiveKeepsTheReportValuesAndIsFoundByItsFileIndex()
    {
        using (TempCompany company = new TempCompany())
        {
            RecordArchive archive = new RecordArchive(company.Context, "creditors");
            Assert.False(archive.TryLoadIndexed(2, company.Folder));
            AgingReport report = new AgingReport(company.Context, string.Empty, archive);
            report.SetIncludeTotals(true);
            report.SetReportDate(new DateTime(2024, 5, 6));
            report.SetThreshold(1234.5m);
            Assert.True(report.SaveSettings());
            archive.Save();

            string file = Directory.GetFiles(company.Folder, RecordArchive.GetOpenTag() + "*" + RecordArchive.GetCloseTag())[0];
            int index = RecordArchive.ParseFileIndex(file);
            RecordArchive found = new RecordArchive(company.Context, null);
            Assert.True(found.TryLoadIndexed(index, company.Folder));
            Assert.Equal(2, found.GetFileIndex());
            Assert.Equal("creditors", found.GetArchiveName());
            Assert.True(found.GetIsEnabled());
            AgingReport again = new AgingReport(company.Context, report.GetConfigPath(), found);
            Assert.True(again.LoadSettings());
            Assert.True(again.GetIncludeTotals());
            Assert.Equal(new DateTime(2024, 5, 6), again.GetReportDate());
            Assert.Equal(1234.5m, again.GetThreshold());
        }
    }

    [Fact]
    public void ArchiveSkipsFilesItCannotRead()
    {
        using (TempCompany company = new TempCompany())
        {
            File.WriteAllText(Path.Combine(company.Folder, RecordArchive.GetOpenTag() + "7" + RecordArchive.GetCloseTag()), "not xml");
            Assert.False(new RecordArchive(company.Context, null).TryLoadIndexed(7, company.Folder));
            Assert.Equal(0, RecordArchive.ParseFileIndex(Path.Combine(company.Folder, RecordArchive.GetOpenTag() + "x" + RecordArchive.GetCloseTag())));
        }
    }

    [Fact]
    public void TurnoverSettingsReadBackWhatTheySaved()
    {
        ReportSettings settings = new ReportSettings(null, string.Empty);
        settings.SetUseTaxBase(true);
        settings.SetTopCount(7);
        Assert.True(settings.SaveSettings());
        ReportSettings again = new ReportSettings(null, settings.GetIniPath());
        Assert.True(again.LoadSettings());
        Assert.True(again.GetUseTaxBase());
        Assert.Equal(7, again.GetTopCount());
    }

    /// <summary>
    /// A document flagged cancelled is skipped under the default skip setting and one flagged on
    /// hold is counted under the default exclude setting. A counted document reaches the hidden
    /// counterparty filter and fails there; a skipped one does not.
    /// </summary>
    [Fact]
    public void DebtorBucketsApplyTheFlagSettingsAsNamed()
    {
        using (TempCompany company = new TempCompany())
        {
            ReportGenerator generator = company.Context.GetDatabase();
            AgingReport2 report = new AgingReport2(company.Context, string.Empty, null);
            foreach (bool cancelled in new[] { true, false })
            {
                generator.GetAdjustmentTable().Rows.Clear();
                generator.GetAdjustmentTable().Rows.Add(Guid.NewGuid(), "1", "name", DateTime.Today.AddDays(-40), 100m, 1, 40, cancelled, !cancelled);
                Exception error = Record.Exception(() => report.BuildAgingBuckets(generator, out _, out _));
                Assert.Equal(cancelled, !(error is System.Data.EvaluateException));
            }
        }
    }
}
