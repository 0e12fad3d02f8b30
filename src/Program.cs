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
        AppException.AddErrorRaised((sender, e) => Console.Error.WriteLine(((AppException)sender).Code + ": " + ((AppException)sender).Message + " " + ((AppException)sender).Detail));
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

    internal static bool CheckLicense(AppContext context)
    {
        return true;
    }

    /// <summary>Runs one command and returns the lines of its result.</summary>
    internal static List<string> Run(AppContext context, string[] args)
    {
        List<string> lines = new List<string>();
        string command = args.Length > 0 ? args[0] : string.Empty;
        switch (command)
        {
            case "periods":
                Connection connection = context.cih().GetConnection();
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
            case "encrypt":
                lines.Add(AesCipher.Encrypt(args[1]));
                break;
            case "decrypt":
                lines.Add(AesCipher.Decrypt(args[1]));
                break;
            default:
                lines.Add("Commands: periods [NAME or NUMBER], encrypt TEXT, decrypt TEXT");
                break;
        }
        return lines;
    }
}
