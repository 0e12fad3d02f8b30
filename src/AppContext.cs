using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The program's context, handed to every class: its settings (database file, data folder,
/// settings file, service address, product name and version, licence date), the company data
/// (GetDatabase()), the user's messages and questions, and the cancel flag.
/// </summary>
internal sealed class AppContext
{
    private readonly NameValueCollection settings;
    private ReportGenerator company;
    private bool cancelled;

    public AppContext(NameValueCollection settings)
    {
        this.settings = new NameValueCollection(settings);
    }

    public string GetSetting(string key)
    {
        return this.settings[key] ?? string.Empty;
    }

    public string GetDatabaseFile() => GetSetting("DatabaseFile");

    public string GetDataFolder() => GetSetting("DataFolder");

    /// <summary>The encrypted program settings file.</summary>
    public string GetSettingsFile() => GetSetting("SettingsFile");

    /// <summary>The application server's address.</summary>
    public string GetServiceAddress() => GetSetting("ServiceAddress");

    public string GetProductName() => GetSetting("ProductName");

    public string GetVersion() => GetSetting("ProductVersion");

    public ReportGenerator GetDatabase()
    {
        if (this.company is null)
            this.company = new ReportGenerator(this);
        return this.company;
    }

    /// <summary>Whether the company's fifth kind of documents is taken in full.</summary>
    public bool IncludesAllDocuments()
    {
        return GetSetting("IncludeAllDocuments") == "true";
    }

    /// <summary>The name of the company database, as the user knows it.</summary>
    public string GetDatabaseName()
    {
        return Path.GetFileNameWithoutExtension(GetDatabaseFile());
    }

    /// <summary>Denied for a right listed in the DeniedRights setting, otherwise Allowed.</summary>
    public ResultCode Check(string right)
    {
        return Array.IndexOf(GetSetting("DeniedRights").Split(','), right) >= 0 ? ResultCode.Denied : ResultCode.Allowed;
    }

    /// <summary>Shows a message to the user as a line of the program's output.</summary>
    public void ShowMessage(string message, bool flag)
    {
        Console.WriteLine(message);
    }

    public void ShowSaveError(string profileName, bool flag) => ShowMessage("Cannot save the settings " + profileName, flag);

    public void ShowSettingsError(string profileName, bool flag) => ShowMessage("Cannot read the settings " + profileName, flag);

    /// <summary>
    /// Asks the user on the program's input; a line y or yes answers Yes, anything else No.
    /// </summary>
    public DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool flag)
    {
        Console.WriteLine(caption + ": " + text);
        string answer = (Console.ReadLine() ?? string.Empty).Trim().ToLowerInvariant();
        return answer == "y" || answer == "yes" ? DialogResult.Yes : DialogResult.No;
    }

    public bool IsCancelled() => this.cancelled;

    public void Cancel()
    {
        this.cancelled = true;
    }

    /// <summary>Moves the data folder to the given path, which becomes the data folder.</summary>
    public void MoveFolder(string path, bool flag)
    {
        if (string.IsNullOrEmpty(path) || Path.GetFullPath(path) == Path.GetFullPath(GetDataFolder()))
            return;
        if (Directory.Exists(GetDataFolder()))
            Directory.Move(GetDataFolder(), path);
        this.settings["DataFolder"] = path;
    }
}
