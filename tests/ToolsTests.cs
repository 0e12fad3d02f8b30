using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ToolsTests
{
    private static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "tools-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    private static List<T> All<T>(Control parent) where T : Control
    {
        List<T> found = new List<T>();
        foreach (Control child in parent.Controls)
        {
            if (child is T match)
                found.Add(match);
            found.AddRange(All<T>(child));
        }
        return found;
    }

    [Fact]
    public void SignatureRoundTripsAndTheCipherNeedsItsKey()
    {
        string value = "Příliš žluťoučký kůň {\"a\":1}";
        ApiClient client = new ApiClient(null, "novak", "heslo", "firma", "12345678");
        string encoded = client.EncodeValue(value);
        Assert.NotEqual(value, encoded);
        Assert.Equal(value, client.TryDecodeValue(encoded));
        Assert.Throws<System.Security.Cryptography.CryptographicException>(() => Cipher.Decrypt(Cipher.Encrypt(value, "key one"), "key two"));
    }

    [Fact]
    public void ConfigReaderWritesTheFileAtOnce()
    {
        string folder = NewFolder();
        try
        {
            string path = Path.Combine(folder, "state.xml");
            ConfigReader writer = new ConfigReader(path);
            Assert.Equal("none", writer.ReadValue("Licence", "Checked", "none"));
            writer.WriteValue("Licence", "Checked", "2024-05-01");
            writer.WriteValue("Licence", "Trial", "True");
            ConfigReader reader = new ConfigReader(path);
            Assert.Equal("2024-05-01", reader.ReadValue("Licence", "Checked", string.Empty));
            Assert.True(reader.ReadValue("Licence", "Trial", false));
            Assert.False(reader.ReadValue("Other", "Trial", false));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void CheckLicenseLetsTheProgramStartWithoutRecordingAnUnmadeCheck()
    {
        string folder = NewFolder();
        try
        {
            // A state file that records the marker as its status skips the check; one with an
            // older marker needs the update information, which cannot be reached, so nothing is
            // recorded either way.
            string section = StringTable.Get(1764306134);
            string skipped = Path.Combine(folder, "skipped.xml");
            new ConfigReader(skipped).WriteValue(section, StringTable.Get(1764305930), "1.0");
            string older = Path.Combine(folder, "older.xml");
            new ConfigReader(older).WriteValue(section, StringTable.Get(1764306170), "0.9");
            string missing = Path.Combine(folder, "missing.xml");
            foreach (string path in new[] { skipped, older, missing })
            {
                string before = File.Exists(path) ? File.ReadAllText(path) : null;
                Assert.True(new UpdateChecker("Program", "1.0", new DateTime(2024, 1, 1), path, "1.0", false, null).CheckLicense());
                Assert.Equal(before, File.Exists(path) ? File.ReadAllText(path) : null);
            }
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void OptionsDialogWritesBackOnlyOnOk()
    {
        ExportOptions options = new ExportOptions(null, "Title");
        options.SetDescription("Description");
        options.SetShortName("T");
        DialogDriver.When<OptionsDialog>(form => { All<TextBox>(form)[0].Text = "Cancelled"; DialogDriver.Press(form, 1); });
        Assert.False(options.EditOptions());
        Assert.Equal("Title", options.GetTitle());
        DialogDriver.When<OptionsDialog>(form =>
        {
            List<TextBox> boxes = All<TextBox>(form);
            Assert.Equal(new[] { "Title", "Description", "T" }, boxes.Select(b => b.Text));
            boxes[0].Text = "New title";
            boxes[2].Text = "NT";
            DialogDriver.Press(form, 0);
        });
        Assert.True(options.EditOptions());
        Assert.Equal("New title", options.GetTitle());
        Assert.Equal("Description", options.GetDescription());
        Assert.Equal("NT", options.GetShortName());
    }

    private static DialogResult ShowToolbarOptions(DueInvoiceSync model, Action<SettingsForm4> act)
    {
        DialogDriver.When(act);
        using (SettingsForm4 form = new SettingsForm4())
        {
            form.CurrentSettings(model);
            return form.ShowDialog();
        }
    }

    private static bool[] Items(DueInvoiceSync m)
    {
        return new[] { m.MenuBarItem0(), m.MenuBarItem1(), m.MenuBarItem2(), m.MenuBarItem3(), m.MenuBarItem4(), m.MenuBarItem5(), m.MenuBarItem6(), m.MenuBarItem7(),
            m.ToolBarItem0(), m.ToolBarItem1(), m.ToolBarItem2(), m.ToolBarItem3(), m.ToolBarItem4(), m.ToolBarItem5() };
    }

    [Fact]
    public void ToolbarOptionsKeepOneItemPerBarAndMoveAnUnfixedFolder()
    {
        string folder = NewFolder();
        try
        {
            NameValueCollection settings = new NameValueCollection();
            settings["DataFolder"] = Path.Combine(folder, "data");
            Directory.CreateDirectory(settings["DataFolder"]);
            AppContext context = new AppContext(settings);
            DueInvoiceSync model = new DueInvoiceSync(context);
            model.NumberSetting(7);
            model.FolderPath(Path.Combine(folder, "moved"));

            // Cancel writes nothing.
            Assert.Equal(DialogResult.Cancel, ShowToolbarOptions(model, form => { All<CheckBox>(form)[0].Checked = false; DialogDriver.Press(form, 1); }));
            Assert.All(Items(model), Assert.True);

            // With every item unchecked OK is refused and the dialog stays open.
            DialogResult refused = DialogResult.Ignore;
            Assert.Equal(DialogResult.Cancel, ShowToolbarOptions(model, form =>
            {
                All<CheckBox>(form).ForEach(box => box.Checked = false);
                DialogDriver.Press(form, 0);
                refused = form.DialogResult;
                DialogDriver.Press(form, 1);
            }));
            Assert.Equal(DialogResult.None, refused);
            Assert.All(Items(model), Assert.True);
            Assert.True(Directory.Exists(settings["DataFolder"]));

            Assert.Equal(DialogResult.OK, ShowToolbarOptions(model, form => { All<CheckBox>(form)[0].Checked = false; DialogDriver.Press(form, 0); }));
            Assert.Equal(1, Items(model).Count(shown => !shown));
            Assert.Equal(7, model.NumberSetting());
            Assert.Equal(model.FolderPath(), context.GetDataFolder());
            Assert.True(Directory.Exists(model.FolderPath()));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void PickerHandsBackTheCheckedCodes()
    {
        ChangeRequestHandler handler = new ChangeRequestHandler(null, ItemKind.Primary, false);
        DataTable table = new DataTable();
        table.Columns.Add(handler.Caption());
        table.Columns.Add(handler.DefaultCaption());
        foreach (string code in new[] { "BANK", "CASH", "EUR" })
            table.Rows.Add(code, "Account " + code);
        handler.Table(table);
        handler.Filter("eur");
        DialogDriver.When<SettingsDialog3>(form =>
        {
            ListView list = All<ListView>(form)[0];
            Assert.Equal(new[] { false, false, true }, list.Items.Cast<ListViewItem>().Select(i => i.Checked));
            list.Items[0].Checked = true;
            DialogDriver.Press(form, 0);
        });
        using (SettingsDialog3 dialog = new SettingsDialog3())
        {
            dialog.SetHandler(handler);
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());
        }
        Assert.Equal("BANK;EUR", handler.Filter());
        Assert.Equal(new[] { "BANK", "EUR" }, handler.Rows().Select(r => r[0]));
    }

    [Fact]
    public void FindLastActiveReturnsTheLastActiveEntry()
    {
        ProfileList list = new ProfileList();
        list.Add(new ColumnDescriptor("first", ColumnType.Active, 1));
        list.Add(new ColumnDescriptor("other", ColumnType.String, 1));
        list.Add(new ColumnDescriptor("last", ColumnType.Active, 1));
        list.Add(new ColumnDescriptor("tail", ColumnType.Integer, 1));
        Assert.Equal("last", list.FindLastActive().Name);
        list.RemoveAll(d => d.DataType == ColumnType.Active);
        Assert.Null(list.FindLastActive());
    }
}
