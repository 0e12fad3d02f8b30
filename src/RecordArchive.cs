using System;
using System.Globalization;
using System.IO;

/// <summary>
/// A report's own small settings file in a data folder, named open tag + file index + close tag:
/// the archive's name, enabled flag, use-filter flag, last run date and threshold.
/// </summary>
internal sealed class RecordArchive
{
    private const string Root = "RecordArchive";
    private const string Section = "Archive";

    private AppContext context;
    private string path;
    private int fileIndex;
    private string archiveName;
    private bool isEnabled = true;
    private bool useFilter;
    private DateTime lastRun = DateTime.Today;
    private decimal threshold;

    public RecordArchive(AppContext context, string archiveName)
    {
        this.context = context;
        this.archiveName = archiveName;
    }

    public static string GetOpenTag() { return "archive"; }

    public static string GetCloseTag() { return ".xml"; }

    /// <summary>
    /// The number between the tags of a file's name, or 0 when the name holds none.
    /// </summary>
    public static int ParseFileIndex(string fileName)
    {
        string name = Path.GetFileName(fileName);
        int index = 0;
        if (name.StartsWith(GetOpenTag(), StringComparison.OrdinalIgnoreCase) && name.EndsWith(GetCloseTag(), StringComparison.OrdinalIgnoreCase))
        {
            int.TryParse(name.Substring(GetOpenTag().Length, name.Length - GetOpenTag().Length - GetCloseTag().Length), NumberStyles.None, CultureInfo.InvariantCulture, out index);
        }
        return index;
    }

    /// <summary>
    /// Binds the archive to its file in the directory, which Save writes, and reads that file;
    /// false, with the values left as they were, when the file is missing or holds no archive.
    /// </summary>
    public bool TryLoadIndexed(int index, string directory)
    {
        this.fileIndex = index;
        this.path = Path.Combine(directory, GetOpenTag() + index.ToString(CultureInfo.InvariantCulture) + GetCloseTag());
        SettingsStore store = new SettingsStore(this.path, Root, false, true);
        string name = store.ReadString(Section, "Name", null);
        if (name != null)
        {
            this.archiveName = name;
            this.isEnabled = store.ReadBool(Section, "Enabled", true);
            this.useFilter = store.ReadBool(Section, "UseFilter", false);
            this.lastRun = DateTime.Parse(store.ReadString(Section, "LastRun", DateTime.Today.ToString("o")), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            this.threshold = decimal.Parse(store.ReadString(Section, "Threshold", "0"), CultureInfo.InvariantCulture);
        }
        store.Release();
        return name != null;
    }

    /// <summary>
    /// Writes the archive to the file TryLoadIndexed bound it to.
    /// </summary>
    public void Save()
    {
        SettingsStore store = new SettingsStore(this.path, Root, false, true);
        store.WriteString(Section, "Name", this.archiveName ?? string.Empty, false);
        store.WriteBool(Section, "Enabled", this.isEnabled, false);
        store.WriteBool(Section, "UseFilter", this.useFilter, false);
        store.WriteString(Section, "LastRun", this.lastRun.ToString("o", CultureInfo.InvariantCulture), false);
        store.WriteString(Section, "Threshold", this.threshold.ToString(CultureInfo.InvariantCulture), false);
        store.Save();
        store.Release();
    }

    public bool GetIsEnabled() { return this.isEnabled; }
    public string GetArchiveName() { return this.archiveName; }
    public int GetFileIndex() { return this.fileIndex; }
    public bool GetUseFilter() { return this.useFilter; }
    public void SetUseFilter(bool value) { this.useFilter = value; }
    public DateTime GetLastRun() { return this.lastRun; }
    public void SetLastRun(DateTime value) { this.lastRun = value; }
    public decimal GetThreshold() { return this.threshold; }
    public void SetThreshold(decimal value) { this.threshold = value; }
}
