using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

/// <summary>
/// The start: reads the settings, runs the licence check, sets up the tool strip colours and the
/// error report, then runs one command and prints its result as plain text lines.
/// </summary>
internal static class Program
{
    [STAThread]
    public static int Main(string[] args)
    {
        AppContext context = new AppContext(ConfigurationManager.AppSettings);
        if (!CheckLicense(context))
            return 2;
        ToolStripManager.Renderer = new ToolStripProfessionalRenderer(new BlueColorTable());
        AppException.AddErrorRaised(ReportError);
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; context.Cancel(); };
        try
        {
            foreach (string line in Run(context, args))
                Console.WriteLine(line);
            return 0;
        }
        catch (Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
            return 1;
        }
    }

    /// <summary>The licence and update check; the program stops when it answers false.</summary>
    internal static bool CheckLicense(AppContext context)
    {
        DateTime licenceDate;
        DateTime.TryParseExact(context.GetSetting("LicenseDate"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out licenceDate);
        return new UpdateChecker(context.GetProductName(), context.GetVersion(), licenceDate, context.GetSetting("LicenseStateFile"), context.GetVersion(), false, null).CheckLicense();
    }

    /// <summary>Reports each error the program raises on the error output.</summary>
    internal static void ReportError(object sender, EventArgs e)
    {
        AppException error = (AppException)sender;
        Console.Error.WriteLine(error.Code + ": " + error.Message + " " + error.Detail);
    }

    /// <summary>Runs one command and returns the lines of its result.</summary>
    internal static List<string> Run(AppContext context, string[] args)
    {
        List<string> lines = new List<string>();
        string command = args.Length > 0 ? args[0] : string.Empty;
        switch (command)
        {
            case "periods":
                Connection connection = context.GetDatabase().GetConnection();
                List<PeriodRecord> periods = new List<PeriodRecord>();
                int number;
                if (args.Length < 2)
                    periods = RecordQueries.FilterByDate(connection, true, DateTime.Today);
                else if (int.TryParse(args[1], out number))
                    periods.Add(RecordQueries.FindById(connection, number));
                else
                    periods.Add(RecordQueries.FindByName(connection, args[1]));
                foreach (PeriodRecord period in periods)
                    lines.Add(period is null ? "No such period." : string.Format(CultureInfo.InvariantCulture, "{0}\t{1:yyyy-MM-dd}\t{2:yyyy-MM-dd}\t{3}", period.Number, period.StartDate, period.EndDate, period.Label));
                break;
            case "turnover":
            case "turnover-options":
                ReportSettings turnover = new ReportSettings(context, LoadText(context, "turnover"));
                if (command.EndsWith("-options"))
                {
                    if (turnover.EditSettings())
                        SaveText(context, "turnover", turnover.GetIniPath());
                    break;
                }
                turnover.LoadSettings();
                DateTime from, to;
                turnover.GetPeriodRange(out from, out to);
                List<InvoiceItem> invoices;
                List<CustomerItem> customers;
                if (!context.GetDatabase().BuildFirstReport(from, to, turnover.GetIncludeDetails(), turnover.GetShowSummary()) || !turnover.BuildReport(context.GetDatabase(), out invoices, out customers))
                    return Failed(lines, context.GetDatabase().GetErrorText());
                lines.Add(turnover.BuildHeaderText());
                foreach (CustomerItem item in customers)
                    lines.Add(Row(item.ID, item.Nazev, item.DatumOd, item.DatumDo, item.Celkem_DM, item.NejvyssiCastka_DM, item.PoznamkaNaKonci));
                foreach (InvoiceItem item in invoices)
                    lines.Add(Row(item.ParentID, item.Poradi, item.Nazev, item.Castka_DM));
                break;
            case "debtors":
            case "debtors-options":
                RecordArchive debtorsArchive = Archive(context, "debtors", 1);
                AgingReport2 debtors = new AgingReport2(context, LoadText(context, "debtors"), debtorsArchive);
                if (command.EndsWith("-options"))
                {
                    if (debtors.EditSettings())
                        SaveText(context, "debtors", debtors.GetConfigPath(), debtorsArchive);
                    break;
                }
                debtors.LoadSettings();
                List<DocumentGroup> debtorLines;
                List<ReportSection> debtorSections;
                if (!context.GetDatabase().BuildSecondReport(debtors.GetExportFlag(), debtors.GetReportDate(), debtors.GetMinimumBalance()) || !debtors.BuildAgingBuckets(context.GetDatabase(), out debtorLines, out debtorSections))
                    return Failed(lines, context.GetDatabase().GetErrorText());
                lines.Add(debtors.BuildSummaryText());
                AddAging(lines, debtorLines, debtorSections);
                break;
            case "creditors":
            case "creditors-options":
                RecordArchive creditorsArchive = Archive(context, "creditors", 2);
                AgingReport creditors = new AgingReport(context, LoadText(context, "creditors"), creditorsArchive);
                if (command.EndsWith("-options"))
                {
                    if (creditors.EditSettings())
                        SaveText(context, "creditors", creditors.GetConfigPath(), creditorsArchive);
                    break;
                }
                creditors.LoadSettings();
                List<DocumentGroup> creditorLines;
                List<ReportSection> creditorSections;
                if (!context.GetDatabase().BuildThirdReport(creditors.GetIncludeTotals(), creditors.GetReportDate(), creditors.GetThreshold()) || !creditors.BuildAgingReport(context.GetDatabase(), out creditorLines, out creditorSections))
                    return Failed(lines, context.GetDatabase().GetErrorText());
                lines.Add(creditors.GetReportDateText());
                AddAging(lines, creditorLines, creditorSections);
                break;
            case "due":
            case "due-options":
                RecordArchive dueArchive = Archive(context, "due", 3);
                PaymentSettings due = new PaymentSettings(context, LoadText(context, "due"), dueArchive);
                if (command.EndsWith("-options"))
                {
                    if (due.EditSettings())
                        SaveText(context, "due", due.GetSettingsPath(), dueArchive);
                    break;
                }
                due.LoadSettings();
                List<PaymentItem> payments;
                DashboardSettings dashboard = new DashboardSettings();
                if (!context.GetDatabase().BuildThirdReport(due.GetMarkAsPaid(), due.GetPaymentDate(), due.GetPaymentAmount()) || !due.CollectDueItems(context.GetDatabase(), out payments, dashboard))
                    return Failed(lines, context.GetDatabase().GetErrorText());
                foreach (PaymentItem item in payments)
                    lines.Add(Row(item.Poradi, item.NazevFirmy, item.PopisDokladu, item.Splatno, item.VS, item.CisloUctu, item.Castka, item.Mena));
                lines.Add(dashboard.SplatnaFakturaPoznamkaNaKonci);
                lines.Add(due.BuildFooter());
                break;
            case "cash":
            case "cash-options":
                CashBalanceReport cash = new CashBalanceReport(context, LoadText(context, "cash"));
                if (command.EndsWith("-options"))
                {
                    if (cash.EditSettings())
                        SaveText(context, "cash", cash.GetConfigPath());
                    break;
                }
                cash.LoadSettings();
                List<CashBankRecord> balances;
                List<CurrencyAmounts> totals;
                if (!cash.BuildSummary(args.Length > 1 ? DateTime.ParseExact(args[1], "yyyy-MM-dd", CultureInfo.InvariantCulture) : DateTime.Today, out balances, out totals))
                    return Failed(lines, cash.GetErrorText());
                foreach (CashBankRecord item in balances)
                    lines.Add(Row(item.Zkratka, item.Popis, item.Castka, item.Mena));
                foreach (CurrencyAmounts item in totals)
                    lines.Add(Row(item.Mena, item.CastkaUcet, item.CastkaHotovost, item.CastkaCelkem));
                break;
            case "profit":
            case "profit-options":
                ProfitLossReport profit = new ProfitLossReport(context, LoadText(context, "profit"));
                if (command.EndsWith("-options"))
                {
                    if (profit.EditSettings())
                        SaveText(context, "profit", profit.GetSettingsPath());
                    break;
                }
                profit.LoadSettings();
                List<LineItem> lineItems;
                List<ReportRow> results;
                List<CashBankItem> sections;
                if (!profit.BuildReport(out lineItems, out results, out sections))
                    return Failed(lines, "profit and loss");
                foreach (CashBankItem section in sections)
                {
                    lines.Add(Row(section.ID, section.Nazev, section.DatumOd, section.DatumDo, section.TypSestavyID, section.NejvyssiAbsolutniZisk, section.VerticalGraphData));
                    foreach (ReportRow result in results.FindAll(result => result.ParentID == section.ID))
                    {
                        lines.Add(Row(string.Empty, result.Poradi, result.Nazev, result.Naklady, result.Vynosy, result.Zisk));
                        foreach (LineItem item in lineItems.FindAll(item => item.ParentID == result.ID))
                            lines.Add(Row(string.Empty, string.Empty, item.Poradi, item.Nazev, item.Castka));
                    }
                }
                break;
            case "settings":
                new AppSettings(context).ShowSettingsDialog();
                break;
            case "about":
                new ReportPresenter(context).ShowAboutDialog();
                break;
            case "export-options":
                ExportOptions export = new ExportOptions(context, context.GetProductName());
                if (export.EditOptions())
                    lines.Add(Row(export.GetTitle(), export.GetDescription(), export.GetShortName()));
                break;
            case "toolbar-options":
                DueInvoiceSync toolbar = new DueInvoiceSync(context);
                toolbar.FolderPath(context.GetDataFolder());
                using (SettingsForm4 form = new SettingsForm4())
                {
                    form.CurrentSettings(toolbar);
                    if (form.ShowDialog() == DialogResult.OK)
                        lines.Add(Row(toolbar.MenuBarItem0(), toolbar.MenuBarItem1(), toolbar.MenuBarItem2(), toolbar.MenuBarItem3(), toolbar.MenuBarItem4(), toolbar.MenuBarItem5(), toolbar.MenuBarItem6(), toolbar.MenuBarItem7(),
                            toolbar.ToolBarItem0(), toolbar.ToolBarItem1(), toolbar.ToolBarItem2(), toolbar.ToolBarItem3(), toolbar.ToolBarItem4(), toolbar.ToolBarItem5(), toolbar.NumberSetting()));
                }
                break;
            case "schedule":
                SelectionModel schedule = new SelectionModel();
                using (DateSelectionDialog form = new DateSelectionDialog())
                {
                    form.SetSelection(schedule);
                    if (form.ShowDialog() == DialogResult.OK)
                        lines.Add(Row(schedule.Day(), schedule.Time().ToString("HH:mm", CultureInfo.InvariantCulture)));
                }
                break;
            case "archive-check":
                FileSearcher searcher = new FileSearcher(context);
                lines.Add(searcher.FindMatch(args[1], args[2], int.Parse(args[3], CultureInfo.InvariantCulture)) ? "Unique." : searcher.GetStatusText());
                break;
            case "encrypt":
                lines.Add(AesCipher.Encrypt(args[1]));
                break;
            case "decrypt":
                lines.Add(AesCipher.Decrypt(args[1]));
                break;
            case "login":
            case "change-password":
            case "agendas":
            case "function":
            case "page":
            case "status":
            case "ftp-test":
                ApiClient client = new ApiClient(context, context.GetSetting("LoginName"), context.GetSetting("Password"), context.GetSetting("CompanyCode"), context.GetSetting("AgendaIco"));
                string data = null;
                bool done = command == "login" ? client.ValidateLogin(context.GetSetting("Password"))
                    : command == "change-password" ? client.ChangePassword(args[1])
                    : command == "status" ? client.GetStatusData(out data)
                    : command == "ftp-test" ? client.TestFtpConnection(args[1])
                    : (data = (command == "agendas" ? client.LoadAgendas() : command == "function" ? client.GetFunctionData(args[1]) : client.LoadDataPage(args[1], int.Parse(args[2], CultureInfo.InvariantCulture)))?.Data) != null;
                lines.Add(done ? data ?? "OK" : Row(client.GetErrorStatus(), client.GetLastErrorMessage()));
                break;
            default:
                lines.Add("Commands: periods [NAME or NUMBER], encrypt TEXT, decrypt TEXT, turnover, debtors, creditors, due, cash [yyyy-MM-dd], profit, "
                    + "turnover-options, debtors-options, creditors-options, due-options, cash-options, profit-options, export-options, toolbar-options, "
                    + "settings, about, schedule, archive-check NAME REFERENCE INDEX, login, change-password NEW, agendas, function NAME, page NAME N, status, ftp-test DESCRIPTION");
                break;
        }
        return lines;
    }

    private static List<string> Failed(List<string> lines, string error)
    {
        lines.Add("Failed: " + error);
        return lines;
    }

    private static string Row(params object[] values)
    {
        return string.Join("\t", Array.ConvertAll(values, value => value is DateTime date ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture)));
    }

    private static void AddAging(List<string> lines, List<DocumentGroup> groups, List<ReportSection> sections)
    {
        foreach (ReportSection item in sections)
            lines.Add(Row(item.ID, item.Nazev, item.ZbyvaUhraditCelkem_DM, item.NejvyssiCastkaZbyvaUhraditCelkem_DM, item.PoznamkaNaKonci));
        foreach (DocumentGroup item in groups)
            lines.Add(Row(item.ParentID, item.Poradi, item.Nazev, item.PocetDokladu, item.DnuPoSplatMax, item.ZbyvaUhraditCelkem_DM));
    }

    /// <summary>A report's settings text, kept in a file named after the report in the data folder.</summary>
    private static string LoadText(AppContext context, string report)
    {
        string path = Path.Combine(context.GetDataFolder(), report + ".xml");
        return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
    }

    private static void SaveText(AppContext context, string report, string text, RecordArchive archive = null)
    {
        File.WriteAllText(Path.Combine(context.GetDataFolder(), report + ".xml"), text);
        if (archive != null)
            archive.Save();
    }

    private static RecordArchive Archive(AppContext context, string report, int index)
    {
        RecordArchive archive = new RecordArchive(context, report);
        archive.TryLoadIndexed(index, context.GetDataFolder());
        return archive;
    }
}
