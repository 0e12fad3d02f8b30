/*
 * A fixed dialog that edits a CashBalanceReport handed in through Settings(report) before it is
 * shown. Load copies the report's values into two radio-button pairs and two browse text boxes,
 * and the radio choices enable or disable the text boxes. The browse buttons open an item editor
 * on the report's session, and OK writes the values back and saves the report. The loading flag
 * keeps the radio handlers quiet while Load fills the controls.
 */
using System;
using System.Windows.Forms;

internal sealed class OptionsForm : System.Windows.Forms.Form
{
    /// <summary>
    /// True only while OptionsForm_Load runs LoadControls, so the CheckedChanged handlers skip
    /// their work during that time.
    /// </summary>
    private bool loading;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolStrip toolStrip;
    private System.Windows.Forms.ToolStripButton btnOk;
    private System.Windows.Forms.ToolStripButton btnCancel;
    private PageTabs tabControl;
    private System.Windows.Forms.TabPage tabGeneral;
    private System.Windows.Forms.GroupBox gbxAccounts;
    private BrowseTextBox txtAccountFilter;
    private System.Windows.Forms.RadioButton rbFilterAccounts;
    private System.Windows.Forms.RadioButton rbShowZeroBalances;
    private System.Windows.Forms.GroupBox gbxTitle;
    private BrowseTextBox txtReportTitle;
    private System.Windows.Forms.RadioButton rbCustomTitle;
    private System.Windows.Forms.RadioButton rbHideSettled;
    private System.Windows.Forms.Panel pnlRemarks;
    private System.Windows.Forms.Label lblRemarks;
    private System.Windows.Forms.Label lblRemarksTitle;
    private CashBalanceReport settings;

    public OptionsForm() : base()
    {
        this.InitializeComponent();
    }

    public CashBalanceReport Settings()
    {
        return settings;
    }

    public void Settings(CashBalanceReport report)
    {
        settings = report;
    }

    private void txtAccountFilter_Browse(object sender, System.EventArgs e)
    {
        BrowseAccountFilter();
    }

    private void BrowseAccountFilter()
    {
        string value;
        value = txtAccountFilter.GetText();
        if (EditItems(ItemKind.Accounts, ref value) == true)
            txtAccountFilter.SetText(value);
    }

    private void txtReportTitle_Browse(object sender, System.EventArgs e)
    {
        BrowseReportTitle();
    }

    private void BrowseReportTitle()
    {
        string value;
        value = txtReportTitle.GetText();
        if (EditItems(ItemKind.Titles, ref value) == true)
            txtReportTitle.SetText(value);
    }

    /// <summary>
    /// Opens the editor on the report's session with the current text as its filter. Only when the
    /// editor's dialog returns true is the edited filter written back through value and true
    /// returned; otherwise value is left as it was.
    /// </summary>
    private bool EditItems(ItemKind kind, ref string value)
    {
        bool result = false;
        Cursor = System.Windows.Forms.Cursors.WaitCursor;
        var editor = new ChangeRequestHandler(this.Settings().GetSession(), kind, false);
        editor.Filter(value);
        if (editor.ShowEditDialog() == true)
        {
            value = editor.Filter();
            result = true;
        }

        Cursor = System.Windows.Forms.Cursors.Default;
        return result;
    }

    private void btnOk_Click(object sender, System.EventArgs e)
    {
        Accept();
    }

    private void Accept()
    {
        // Moves focus to the tool strip before the controls are read, so the control that had
        // focus loses it first.
        toolStrip.Select();
        if (SaveControls() == false)
            return;
        DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    private void btnCancel_Click(object sender, System.EventArgs e)
    {
        CancelDialog();
    }

    private void CancelDialog()
    {
        DialogResult = System.Windows.Forms.DialogResult.Cancel;
    }

    private void OptionsForm_Load(object sender, System.EventArgs e)
    {
        loading = true;
        LoadControls();
        loading = false;
    }

    private bool LoadControls()
    {
        rbShowZeroBalances.Checked = Settings().GetShowZeroBalances();
        // Each pair gets opposite values from one setting, so exactly one radio button of the pair
        // is checked.
        rbFilterAccounts.Checked = !Settings().GetShowZeroBalances();
        txtAccountFilter.SetText(Settings().GetAccountFilter());
        rbHideSettled.Checked = Settings().GetHideSettled();
        rbCustomTitle.Checked = !Settings().GetHideSettled();
        txtReportTitle.SetText(Settings().GetReportTitle());
        UpdateEnabledState();
        return true;
    }

    /// <summary>
    /// Always returns true: a failed save shows the report's error text through the session, and
    /// Accept still closes the dialog with OK.
    /// </summary>
    private bool SaveControls()
    {
        Settings().SetShowZeroBalances(rbShowZeroBalances.Checked);
        Settings().SetAccountFilter(txtAccountFilter.GetText());
        Settings().SetHideSettled(rbHideSettled.Checked);
        Settings().SetReportTitle(txtReportTitle.GetText());
        if (Settings().SaveSettings() == false)
        {
            Settings().GetSession().ShowMessage(Settings().GetErrorText(), false);
        }

        return true;
    }

    private void UpdateEnabledState()
    {
        // A text box is enabled only while the radio button beside it is checked; for example,
        // choosing zero balances disables the account filter.
        txtAccountFilter.Enabled = rbFilterAccounts.Checked;
        txtReportTitle.Enabled = rbCustomTitle.Checked;
    }

    private void rbShowZeroBalances_CheckedChanged(object sender, System.EventArgs e)
    {
        if (!loading)
            UpdateEnabledState();
    }

    private void rbFilterAccounts_CheckedChanged(object sender, System.EventArgs e)
    {
        if (!loading)
            UpdateEnabledState();
    }

    private void rbHideSettled_CheckedChanged(object sender, System.EventArgs e)
    {
        if (!loading)
            UpdateEnabledState();
    }

    private void rbCustomTitle_CheckedChanged(object sender, System.EventArgs e)
    {
        if (!loading)
            UpdateEnabledState();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components is object)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the control tree: two group boxes, each with a radio pair and a browse text box, a
    /// docked remarks panel, and the OK and Cancel buttons. Names, texts, fonts and resource keys
    /// come from StringTable by number, and the button, browse, radio and Load handlers are wired
    /// here.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources;
        resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
        toolStrip = new System.Windows.Forms.ToolStrip();
        btnOk = new System.Windows.Forms.ToolStripButton();
        btnCancel = new System.Windows.Forms.ToolStripButton();
        tabControl = new PageTabs();
        tabGeneral = new System.Windows.Forms.TabPage();
        pnlRemarks = new System.Windows.Forms.Panel();
        lblRemarks = new System.Windows.Forms.Label();
        lblRemarksTitle = new System.Windows.Forms.Label();
        gbxTitle = new System.Windows.Forms.GroupBox();
        txtReportTitle = new BrowseTextBox();
        rbCustomTitle = new System.Windows.Forms.RadioButton();
        rbHideSettled = new System.Windows.Forms.RadioButton();
        gbxAccounts = new System.Windows.Forms.GroupBox();
        txtAccountFilter = new BrowseTextBox();
        rbFilterAccounts = new System.Windows.Forms.RadioButton();
        rbShowZeroBalances = new System.Windows.Forms.RadioButton();
        toolStrip.SuspendLayout();
        tabControl.SuspendLayout();
        tabGeneral.SuspendLayout();
        pnlRemarks.SuspendLayout();
        gbxTitle.SuspendLayout();
        gbxAccounts.SuspendLayout();
        SuspendLayout();
        toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {btnOk, btnCancel});
        toolStrip.Location = new System.Drawing.Point(0, 0);
        toolStrip.Name = StringTable.Get(1764310160);
        toolStrip.Size = new System.Drawing.Size(750, 25);
        toolStrip.TabIndex = 2;
        toolStrip.Text = StringTable.Get(1764296698);
        btnOk.AutoToolTip = false;
        btnOk.Image = (System.Drawing.Image)(resources.GetObject(StringTable.Get(1764296683)));
        btnOk.ImageTransparentColor = System.Drawing.Color.Magenta;
        btnOk.Name = StringTable.Get(1764296477);
        btnOk.Size = new System.Drawing.Size(57, 22);
        btnOk.Text = StringTable.Get(1764296457);
        btnOk.Click += new System.EventHandler(btnOk_Click);
        btnCancel.AutoToolTip = false;
        btnCancel.Image = (System.Drawing.Image)(resources.GetObject(StringTable.Get(1764310157)));
        btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
        btnCancel.Name = StringTable.Get(1764310195);
        btnCancel.Size = new System.Drawing.Size(62, 22);
        btnCancel.Text = StringTable.Get(1764296508);
        btnCancel.Click += new System.EventHandler(btnCancel_Click);
        tabControl.Controls.Add(tabGeneral);
        tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        tabControl.ItemSize = new System.Drawing.Size(65, 1);
        tabControl.Location = new System.Drawing.Point(0, 25);
        tabControl.Name = StringTable.Get(1764296489);
        tabControl.SetSelectedIndex(0);
        tabControl.SetShowToolTips(false);
        tabControl.Size = new System.Drawing.Size(750, 268);
        tabControl.TabIndex = 3;
        tabGeneral.BackColor = System.Drawing.SystemColors.Control;
        tabGeneral.Controls.Add(pnlRemarks);
        tabGeneral.Controls.Add(gbxTitle);
        tabGeneral.Controls.Add(gbxAccounts);
        tabGeneral.Location = new System.Drawing.Point(4, 5);
        tabGeneral.Name = StringTable.Get(1764296487);
        tabGeneral.Padding = new System.Windows.Forms.Padding(3);
        tabGeneral.Size = new System.Drawing.Size(742, 259);
        tabGeneral.TabIndex = 0;
        tabGeneral.Text = StringTable.Get(1764296487);
        pnlRemarks.BackColor = System.Drawing.Color.Wheat;
        pnlRemarks.Controls.Add(lblRemarks);
        pnlRemarks.Controls.Add(lblRemarksTitle);
        pnlRemarks.Dock = System.Windows.Forms.DockStyle.Bottom;
        pnlRemarks.Location = new System.Drawing.Point(3, 197);
        pnlRemarks.Name = StringTable.Get(1764296520);
        pnlRemarks.Size = new System.Drawing.Size(736, 59);
        pnlRemarks.TabIndex = 29;
        lblRemarks.Dock = System.Windows.Forms.DockStyle.Fill;
        lblRemarks.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9.0f);
        lblRemarks.Location = new System.Drawing.Point(40, 0);
        lblRemarks.Name = StringTable.Get(1764296519);
        lblRemarks.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
        lblRemarks.Size = new System.Drawing.Size(696, 59);
        lblRemarks.TabIndex = 0;
        lblRemarks.Text = resources.GetString(StringTable.Get(1764296566));
        lblRemarksTitle.AutoSize = true;
        lblRemarksTitle.Dock = System.Windows.Forms.DockStyle.Left;
        lblRemarksTitle.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9.0f, System.Drawing.FontStyle.Bold);
        lblRemarksTitle.ForeColor = System.Drawing.Color.SteelBlue;
        lblRemarksTitle.Location = new System.Drawing.Point(0, 0);
        lblRemarksTitle.Name = StringTable.Get(1764296346);
        lblRemarksTitle.Padding = new System.Windows.Forms.Padding(3, 5, 0, 0);
        lblRemarksTitle.Size = new System.Drawing.Size(40, 20);
        lblRemarksTitle.TabIndex = 15;
        lblRemarksTitle.Text = StringTable.Get(1764296320);
        gbxTitle.Controls.Add(txtReportTitle);
        gbxTitle.Controls.Add(rbCustomTitle);
        gbxTitle.Controls.Add(rbHideSettled);
        gbxTitle.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9.0f, System.Drawing.FontStyle.Bold);
        gbxTitle.Location = new System.Drawing.Point(8, 99);
        gbxTitle.Name = StringTable.Get(1764296381);
        gbxTitle.Size = new System.Drawing.Size(727, 81);
        gbxTitle.TabIndex = 2;
        gbxTitle.TabStop = false;
        gbxTitle.Text = StringTable.Get(1764296367);
        txtReportTitle.SetText(string.Empty);
        txtReportTitle.SetAllowBrowse(true);
        txtReportTitle.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9.0f);
        txtReportTitle.Location = new System.Drawing.Point(255, 47);
        txtReportTitle.MaximumSize = new System.Drawing.Size(2333, 23);
        txtReportTitle.SetMaxLength(32767);
        txtReportTitle.Name = StringTable.Get(1764296414);
        txtReportTitle.SetClearButton(true);
        txtReportTitle.SetButtonImage((System.Drawing.Image)(resources.GetObject(StringTable.Get(1764296390))));
        txtReportTitle.Size = new System.Drawing.Size(463, 23);
        txtReportTitle.TabIndex = 2;
        txtReportTitle.SetDialogFilter(null);
        txtReportTitle.AddBrowseHandler(new System.EventHandler(txtReportTitle_Browse));
        rbCustomTitle.AutoSize = true;
        rbCustomTitle.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9.0f);
        rbCustomTitle.Location = new System.Drawing.Point(12, 48);
        rbCustomTitle.Name = StringTable.Get(1764296208);
        rbCustomTitle.Size = new System.Drawing.Size(214, 19);
        rbCustomTitle.TabIndex = 1;
        rbCustomTitle.TabStop = true;
        rbCustomTitle.Text = StringTable.Get(1764296240);
        rbCustomTitle.UseVisualStyleBackColor = true;
        rbCustomTitle.CheckedChanged += new System.EventHandler(rbCustomTitle_CheckedChanged);
        rbHideSettled.AutoSize = true;
        rbHideSettled.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9.0f);
        rbHideSettled.Location = new System.Drawing.Point(12, 24);
        rbHideSettled.Name = StringTable.Get(1764296264);
        rbHideSettled.Size = new System.Drawing.Size(180, 19);
        rbHideSettled.TabIndex = 0;
        rbHideSettled.TabStop = true;
        rbHideSettled.Text = StringTable.Get(1764296308);
        rbHideSettled.UseVisualStyleBackColor = true;
        rbHideSettled.CheckedChanged += new System.EventHandler(rbHideSettled_CheckedChanged);
        gbxAccounts.Controls.Add(txtAccountFilter);
        gbxAccounts.Controls.Add(rbFilterAccounts);
        gbxAccounts.Controls.Add(rbShowZeroBalances);
        gbxAccounts.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9.0f, System.Drawing.FontStyle.Bold);
        gbxAccounts.Location = new System.Drawing.Point(8, 12);
        gbxAccounts.Name = StringTable.Get(1764296113);
        gbxAccounts.Size = new System.Drawing.Size(727, 81);
        gbxAccounts.TabIndex = 1;
        gbxAccounts.TabStop = false;
        gbxAccounts.Text = StringTable.Get(1764296099);
        txtAccountFilter.SetText(string.Empty);
        txtAccountFilter.SetAllowBrowse(true);
        txtAccountFilter.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9.0f);
        txtAccountFilter.Location = new System.Drawing.Point(255, 47);
        txtAccountFilter.MaximumSize = new System.Drawing.Size(2333, 23);
        txtAccountFilter.SetMaxLength(32767);
        txtAccountFilter.Name = StringTable.Get(1764296132);
        txtAccountFilter.SetClearButton(true);
        txtAccountFilter.SetButtonImage((System.Drawing.Image)(resources.GetObject(StringTable.Get(1764296172))));
        txtAccountFilter.Size = new System.Drawing.Size(463, 23);
        txtAccountFilter.TabIndex = 2;
        txtAccountFilter.SetDialogFilter(null);
        txtAccountFilter.AddBrowseHandler(new System.EventHandler(txtAccountFilter_Browse));
        rbFilterAccounts.AutoSize = true;
        rbFilterAccounts.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9.0f);
        rbFilterAccounts.Location = new System.Drawing.Point(12, 48);
        rbFilterAccounts.Name = StringTable.Get(1764295942);
        rbFilterAccounts.Size = new System.Drawing.Size(240, 19);
        rbFilterAccounts.TabIndex = 1;
        rbFilterAccounts.TabStop = true;
        rbFilterAccounts.Text = StringTable.Get(1764295974);
        rbFilterAccounts.UseVisualStyleBackColor = true;
        rbFilterAccounts.CheckedChanged += new System.EventHandler(rbFilterAccounts_CheckedChanged);
        rbShowZeroBalances.AutoSize = true;
        rbShowZeroBalances.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9.0f);
        rbShowZeroBalances.Location = new System.Drawing.Point(12, 24);
        rbShowZeroBalances.Name = StringTable.Get(1764295817);
        rbShowZeroBalances.Size = new System.Drawing.Size(206, 19);
        rbShowZeroBalances.TabIndex = 0;
        rbShowZeroBalances.TabStop = true;
        rbShowZeroBalances.Text = StringTable.Get(1764295861);
        rbShowZeroBalances.UseVisualStyleBackColor = true;
        rbShowZeroBalances.CheckedChanged += new System.EventHandler(rbShowZeroBalances_CheckedChanged);
        AutoScaleDimensions = new System.Drawing.SizeF(7.0f, 15.0f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(750, 293);
        Controls.Add(tabControl);
        Controls.Add(toolStrip);
        Font = new System.Drawing.Font(StringTable.Get(1764303772), 9.0f);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        Icon = (System.Drawing.Icon)(resources.GetObject(StringTable.Get(1764308382)));
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringTable.Get(1764295916);
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = StringTable.Get(1764295700);
        Load += new System.EventHandler(OptionsForm_Load);
        toolStrip.ResumeLayout(false);
        toolStrip.PerformLayout();
        tabControl.ResumeLayout(false);
        tabGeneral.ResumeLayout(false);
        pnlRemarks.ResumeLayout(false);
        pnlRemarks.PerformLayout();
        gbxTitle.ResumeLayout(false);
        gbxTitle.PerformLayout();
        gbxAccounts.ResumeLayout(false);
        gbxAccounts.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
