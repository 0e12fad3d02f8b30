using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A context over a new temporary folder with its own database file, and a way to run SQL on it.
/// </summary>
internal sealed class TempCompany : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
    public readonly AppContext Context;

    public TempCompany(params string[] settings)
    {
        Directory.CreateDirectory(Folder);
        NameValueCollection values = new NameValueCollection();
        values["DatabaseFile"] = Path.Combine(Folder, "company.db");
        values["DataFolder"] = Folder;
        values["SettingsFile"] = Path.Combine(Folder, "settings.dat");
        for (int i = 0; i + 1 < settings.Length; i += 2)
            values[settings[i]] = settings[i + 1];
        Context = new AppContext(values);
    }

    public void Sql(string sql, params object[] values)
    {
        using (SqliteCommand command = Context.GetDatabase().GetConnection().Command(sql, values))
            command.ExecuteNonQuery();
    }

    public void Dispose()
    {
        Context.GetDatabase().Close();
        Directory.Delete(Folder, true);
    }
}

/// <summary>
/// Drives a modal dialog from a timer that runs inside its message loop, so no test waits for a
/// user.
/// </summary>
internal static class DialogDriver
{
    public static void When<T>(Action<T> act) where T : Form
    {
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is T shown && shown.Visible)
                {
                    timer.Stop();
                    timer.Dispose();
                    act(shown);
                    return;
                }
            }
        };
        timer.Start();
    }

    /// <summary>
    /// Runs edit (which shows a T modally) while act works the dialog. A failure inside act closes
    /// the dialog with Cancel and is thrown here, so a test never hangs on an open window.
    /// </summary>
    public static bool Edit<T>(Func<bool> edit, Action<T> act) where T : Form
    {
        Exception error = null;
        When<T>(form =>
        {
            try { act(form); }
            catch (Exception e) { error = e; form.DialogResult = DialogResult.Cancel; }
        });
        bool result = edit();
        if (error != null)
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        return result;
    }

    /// <summary>Presses a button of the form's first tool strip: 0 accepts, 1 cancels.</summary>
    public static void Press(Form form, int button)
    {
        foreach (Control child in form.Controls)
        {
            if (child is ToolStrip strip)
            {
                strip.Items[button].PerformClick();
                return;
            }
        }
    }

    /// <summary>A form's private field, such as a designer control.</summary>
    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
    }

    public static TControl Find<TControl>(Form form, string name) where TControl : Control
    {
        return (TControl)form.Controls.Find(name, true)[0];
    }
}
