/*
 * Holds the host, title, description, short name and footnote for an export. EditOptions hands the
 * whole object to an OptionsDialog and reports whether the user confirmed it.
 */
using System;
using System.Windows.Forms;

internal sealed class ExportOptions
{
    public ExportOptions(AppContext host, string title)
    {
        SetHost(host);
        SetTitle(title);
    }

    public AppContext GetHost()
    {
        return host;
    }

    public void SetHost(AppContext host)
    {
        this.host = host;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string title)
    {
        this.title = title;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string description)
    {
        this.description = description;
    }

    public string GetShortName()
    {
        return shortName;
    }

    public void SetShortName(string shortName)
    {
        this.shortName = shortName;
    }

    public string GetFootnote()
    {
        return footnote;
    }

    /// <summary>
    /// The dialog gets this instance and can change it. The method returns true only on OK. The
    /// finally block disposes the dialog even if SetOptions or ShowDialog throws.
    /// </summary>
    public bool EditOptions()
    {
        bool result = false;
        OptionsDialog dialog = new OptionsDialog();
        try
        {
            dialog.SetOptions(this);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                result = true;
            }
        }
        finally
        {
            dialog.Dispose();
        }
        return result;
    }

    private AppContext host;

    private string title;

    private string description;

    private string shortName;

    private string footnote;
}
