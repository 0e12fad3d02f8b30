/// <summary>
/// Section/key values in an XML file (a SettingsStore file): UpdateChecker's licence state file and
/// the downloaded update information. A missing file reads as empty; each write saves the file.
/// </summary>
internal sealed class ConfigReader
{
    private SettingsStore store;

    public ConfigReader(string path)
    {
        store = new SettingsStore(path, null, false, true);
    }

    public string ReadValue(string section, string key, string defaultValue)
    {
        return store.ReadString(section, key, defaultValue);
    }

    public bool ReadValue(string section, string key, bool defaultValue)
    {
        return store.ReadBool(section, key, defaultValue);
    }

    public void WriteValue(string section, string key, string value)
    {
        store.WriteString(section, key, value, true);
    }
}
