using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

/// <summary>
/// Picker opened by ChangeRequestHandler.ShowEditDialog: lists the rows of the handler's Table()
/// with check boxes (code from its Caption() column, text from its DefaultCaption() column). Codes
/// in the handler's Filter() start checked; OK hands the checked codes back as Filter(), joined by
/// ';', and the checked rows as Rows(). Cancel changes nothing.
/// </summary>
internal sealed class SettingsDialog3 : Form
{
    private const char Separator = ';';
    private ToolStripButton btnOK;
    private ListView lvItems;
    private ChangeRequestHandler handler;

    public SettingsDialog3()
    {
        InitializeComponent();
    }

    public void SetHandler(ChangeRequestHandler value)
    {
        handler = value;
    }

    private void SettingsDialog3_Load(object sender, EventArgs e)
    {
        lvItems.Columns.Add(handler.Description(), 120);
        lvItems.Columns.Add(handler.DefaultDescription(), 320);
        // Codes are matched whole and case-insensitively, as CashBalanceReport matches its filter.
        string chosen = Separator + (handler.Filter() ?? string.Empty).ToUpper() + Separator;
        foreach (DataRow row in handler.Table().Rows)
        {
            string code = row[handler.Caption()].ToString();
            ListViewItem item = new ListViewItem(new string[] { code, row[handler.DefaultCaption()].ToString() });
            item.Tag = row;
            item.Checked = chosen.Contains(Separator + code.ToUpper() + Separator);
            lvItems.Items.Add(item);
        }
        btnOK.Enabled = !handler.IsReadOnly();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
        List<string> codes = new List<string>();
        List<DataRow> rows = new List<DataRow>();
        foreach (ListViewItem item in lvItems.CheckedItems)
        {
            codes.Add(item.Text);
            rows.Add((DataRow)item.Tag);
        }
        handler.Filter(string.Join(Separator.ToString(), codes));
        handler.Rows(rows.ToArray());
        DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
    }

    private void InitializeComponent()
    {
        lvItems = new ListView();
        SuspendLayout();
        lvItems.CheckBoxes = true;
        lvItems.Dock = DockStyle.Fill;
        lvItems.FullRowSelect = true;
        lvItems.HideSelection = false;
        lvItems.Name = "lvItems";
        lvItems.TabIndex = 0;
        lvItems.View = View.Details;
        ClientSize = new System.Drawing.Size(480, 360);
        Controls.Add(lvItems);
        btnOK = (ToolStripButton)OptionsLayout.ToolBar(this, btnOK_Click, btnCancel_Click).Items[0];
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "SettingsDialog3";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Choose";
        Load += new EventHandler(SettingsDialog3_Load);
        ResumeLayout(false);
        PerformLayout();
    }
}
