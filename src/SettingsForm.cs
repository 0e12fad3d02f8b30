using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

/// <summary>
/// Dialog that edits an AppSettings instance; the caller must call SetSettings before the form
/// loads, since every handler reads through GetSettings.
/// </summary>
internal sealed class SettingsForm : Form
{
    private Boolean loading;


    public SettingsForm()
    {
        this.InitializeComponent();
    }


    public AppSettings GetSettings()
    {
        return this.settings;
    }
    public void SetSettings(AppSettings value)
    {
        settings = value;
    }
    private void SettingsForm_Load(object sender, EventArgs e)
    {
        // The flag suppresses RefreshState from the checkbox handler while controls are filled, so
        // RefreshState runs once at the end instead of mid-load.
        this.loading = true;
        this.LoadControls();
        this.loading = false;
    }
    private void LoadControls()
    {
        // The advanced tab starts hidden on every load and only comes back through the typed key
        // sequence in SettingsForm_KeyPress.
        tabControl.TabPages.Remove(advancedPage);
        timeoutBox.SetValue(GetSettings().GetTimeout());
        timeoutCheckBox.Checked = GetSettings().GetReadOnly();
        maxAgeBox.SetValue(GetSettings().GetMaxAge());
        enabledCheckBox.Checked = GetSettings().GetEnabled();
        autoSaveCheckBox.Checked = GetSettings().GetAutoSave();
        RefreshState();
    }


    private Boolean SaveControls()
    {
        // With revision 0 nothing is written and false is returned, so Accept keeps the dialog
        // open after showing the message.
        if (GetSettings().GetRevision() == 0)
        {
            GetSettings().GetHost().ShowMessage(StringTable.iv(1764314074), false);
            return false;
        }
        GetSettings().SetTimeout((Int32)timeoutBox.GetValue());
        GetSettings().SetReadOnly(timeoutCheckBox.Checked);
        GetSettings().SetMaxAge((Int32)maxAgeBox.GetValue());
        GetSettings().SetEnabled(enabledCheckBox.Checked);
        GetSettings().SetAutoSave(autoSaveCheckBox.Checked);
        // A failed Save only reports the error; the method still returns true and the dialog
        // closes with OK.
        if (!GetSettings().Save())
        {
            GetSettings().GetHost().ShowMessage(GetSettings().GetErrorMessage(), false);
        }
        return true;
    }
    private void RefreshState()
    {
        // Shows the author when a revision exists, otherwise a fixed text.
        sourceLabel.Text = GetSettings().GetRevision() != 0 ? GetSettings().GetAuthor() : StringTable.iv(1764313981);
        timeoutBox.Enabled = timeoutCheckBox.Checked;
        // When the checkbox is cleared the box is disabled and reset to the default, so
        // SaveControls stores the default timeout.
        if (!timeoutCheckBox.Checked)
        {
            timeoutBox.SetValue(GetSettings().DefaultTimeout());
        }
    }
    private void OkButton_Click(object sender, EventArgs e)
    {
        Accept();
    }
    private void Accept()
    {
        // Moving focus to the tool bar first makes a control being edited give up focus before its
        // value is read.
        toolBar.Select();
        if (!SaveControls()) return;
        DialogResult = DialogResult.OK;
    }
    private void CancelButton_Click(object sender, EventArgs e)
    {
        CancelDialog();
    }
    private void CancelDialog()
    {
        DialogResult = DialogResult.Cancel;
    }
    private void PurgeButton_Click(object sender, EventArgs e)
    {
        this.ConfirmPurge();
    }
    private void ConfirmPurge()
    {
        // Purging happens only on an explicit Yes; any other answer leaves the data untouched.
        if (GetSettings().GetHost().ShowMessageBox(string.Format(StringTable.iv(1764313959),
                                         GetSettings().GetHost().GetDatabaseName()), StringTable.iv(1764297297), MessageBoxButtons.YesNo, MessageBoxIcon.Question, false) != System.Windows.Forms.DialogResult.Yes)
        {
            return;
        }
        PurgeData();
    }
    private void PurgeData()
    {
        // The settings are re-copied from the host between the two host calls, then the label is
        // refreshed to match.
        GetSettings().GetHost().GetDatabase().Close();
        GetSettings().CopyFromHost();
        GetSettings().GetHost().GetDatabase().Reopen();
        RefreshState();
    }

    /// <summary>
    /// Keys typed on this form instance accumulate here; the string is never cleared, so the match
    /// may span any earlier keystrokes.
    /// </summary>
    private string typedKeys = string.Empty;
    private void SettingsForm_KeyPress(object sender, KeyPressEventArgs e)
    {
        // KeyPreview is set, so keys typed in any child control also reach this handler; typing
        // stops being collected once the tab is shown.
        if (!this.tabControl.TabPages.Contains(this.advancedPage))
        {
            this.typedKeys += e.KeyChar;
            // Lower-casing makes the sequence match regardless of case.
            if (this.typedKeys.ToLower().Contains(StringTable.iv(1764313720)))
            {
                tabControl.TabPages.Add(this.advancedPage);
            }
        }
    }


    private void TimeoutCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        if (!this.loading)
        {
            this.RefreshState();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsForm));
        this.toolBar = new System.Windows.Forms.ToolStrip();
        this.okButton = new System.Windows.Forms.ToolStripButton();
        this.cancelButton = new System.Windows.Forms.ToolStripButton();
        this.tabControl = new System.Windows.Forms.TabControl();
        this.generalPage = new System.Windows.Forms.TabPage();
        this.sourceGroup = new System.Windows.Forms.GroupBox();
        this.infoPanel = new System.Windows.Forms.Panel();
        this.infoTextLabel = new System.Windows.Forms.Label();
        this.infoTitleLabel = new System.Windows.Forms.Label();
        this.purgeButton = new System.Windows.Forms.Button();
        this.sourceLabel = new System.Windows.Forms.Label();
        this.advancedPage = new System.Windows.Forms.TabPage();
        this.enabledCheckBox = new CheckBox();
        this.maxAgeUnitLabel = new System.Windows.Forms.Label();
        this.maxAgeBox = new NumericBox();
        this.maxAgeLabel = new System.Windows.Forms.Label();
        this.timeoutCheckBox = new System.Windows.Forms.CheckBox();
        this.hintLabel = new System.Windows.Forms.Label();
        this.timeoutUnitLabel = new System.Windows.Forms.Label();
        this.timeoutBox = new NumericBox();
        this.timeoutLabel = new System.Windows.Forms.Label();
        this.removeGapsButton = new System.Windows.Forms.Button();
        this.advancedInfoPanel = new System.Windows.Forms.Panel();
        this.advancedInfoTextLabel = new System.Windows.Forms.Label();
        this.advancedInfoTitleLabel = new System.Windows.Forms.Label();
        this.autoSaveCheckBox = new System.Windows.Forms.CheckBox();
        toolBar.SuspendLayout();
        tabControl.SuspendLayout();
        generalPage.SuspendLayout();
        sourceGroup.SuspendLayout();
        infoPanel.SuspendLayout();
        advancedPage.SuspendLayout();
        advancedInfoPanel.SuspendLayout();
        SuspendLayout();
        // 
        // toolBar
        // 
        toolBar.Items.AddRange(new ToolStripItem[] { okButton, cancelButton });
        toolBar.Location = new Point(0, 0);
        toolBar.Name = StringTable.iv(1764310160);
        toolBar.Size = new Size(548, 25);
        toolBar.TabIndex = 0;
        toolBar.Text = StringTable.iv(1764296698);
        // 
        // okButton
        // 
        okButton.AutoToolTip = false;
        okButton.Image = ((Image)(resources.GetObject(StringTable.iv(1764296683))));
        okButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        okButton.Name = StringTable.iv(1764296477);
        okButton.Size = new Size(57, 22);
        okButton.Text = StringTable.iv(1764296457);
        okButton.Click += new System.EventHandler(this.OkButton_Click);
        // 
        // cancelButton
        // 
        cancelButton.AutoToolTip = false;
        cancelButton.Image = ((Image)(resources.GetObject(StringTable.iv(1764310157))));
        cancelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        cancelButton.Name = StringTable.iv(1764310195);
        cancelButton.Size = new Size(62, 22);
        cancelButton.Text = StringTable.iv(1764296508);
        cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
        // 
        // tabControl
        // 
        tabControl.Controls.Add(generalPage);
        tabControl.Controls.Add(advancedPage);
        tabControl.Dock = DockStyle.Fill;
        tabControl.Location = new Point(0, 25);
        tabControl.Name = StringTable.iv(1764313709);
        tabControl.SelectedIndex = 0;
        tabControl.Size = new Size(548, 183);
        tabControl.TabIndex = 1;
        // 
        // generalPage
        // 
        generalPage.BackColor = SystemColors.Control;
        generalPage.Controls.Add(sourceGroup);
        generalPage.Location = new Point(4, 24);
        generalPage.Name = StringTable.iv(1764313498);
        generalPage.Padding = new Padding(3);
        generalPage.Size = new Size(540, 155);
        generalPage.TabIndex = 0;
        generalPage.Text = StringTable.iv(1764313482);
        // 
        // sourceGroup
        // 
        sourceGroup.Controls.Add(infoPanel);
        sourceGroup.Controls.Add(purgeButton);
        sourceGroup.Controls.Add(sourceLabel);
        sourceGroup.Font = new Font(StringTable.iv(1764303772), 9F, FontStyle.Bold);
        sourceGroup.Location = new Point(8, 12);
        sourceGroup.Name = StringTable.iv(1764313479);
        sourceGroup.Size = new Size(521, 132);
        sourceGroup.TabIndex = 1;
        sourceGroup.TabStop = false;
        sourceGroup.Text = StringTable.iv(1764313510);
        // 
        // infoPanel
        // 
        infoPanel.BackColor = System.Drawing.Color.Wheat;
        infoPanel.Controls.Add(infoTextLabel);
        infoPanel.Controls.Add(infoTitleLabel);
        infoPanel.Dock = DockStyle.Bottom;
        infoPanel.Location = new Point(3, 57);
        infoPanel.Name = StringTable.iv(1764298522);
        infoPanel.Size = new Size(515, 72);
        infoPanel.TabIndex = 28;
        // 
        // infoTextLabel
        // 
        infoTextLabel.Dock = DockStyle.Fill;
        infoTextLabel.Font = new Font(StringTable.iv(1764303772), 9F);
        infoTextLabel.Location = new Point(40, 0);
        infoTextLabel.Name = StringTable.iv(1764298505);
        infoTextLabel.Padding = new Padding(0, 5, 0, 0);
        infoTextLabel.Size = new Size(475, 72);
        infoTextLabel.TabIndex = 0;
        infoTextLabel.Text = resources.GetString(StringTable.iv(1764298552));
        // 
        // infoTitleLabel
        // 
        infoTitleLabel.AutoSize = true;
        infoTitleLabel.Dock = DockStyle.Left;
        infoTitleLabel.Font = new Font(StringTable.iv(1764303772), 9F, FontStyle.Bold);
        infoTitleLabel.ForeColor = System.Drawing.Color.SteelBlue;
        infoTitleLabel.Location = new Point(0, 0);
        infoTitleLabel.Name = StringTable.iv(1764298540);
        infoTitleLabel.Padding = new Padding(3, 5, 0, 0);
        infoTitleLabel.Size = new Size(40, 20);
        infoTitleLabel.TabIndex = 15;
        infoTitleLabel.Text = StringTable.iv(1764296320);
        // 
        // purgeButton
        // 
        purgeButton.Font = new Font(StringTable.iv(1764303772), 9F);
        purgeButton.Location = new Point(396, 22);
        purgeButton.Name = StringTable.iv(1764313399);
        purgeButton.Size = new Size(117, 23);
        purgeButton.TabIndex = 1;
        purgeButton.Text = StringTable.iv(1764313423);
        purgeButton.UseVisualStyleBackColor = true;
        purgeButton.Click += new System.EventHandler(this.PurgeButton_Click);
        // 
        // sourceLabel
        // 
        sourceLabel.AutoSize = true;
        sourceLabel.ForeColor = System.Drawing.Color.Green;
        sourceLabel.Location = new Point(8, 24);
        sourceLabel.Name = StringTable.iv(1764313449);
        sourceLabel.Size = new Size(15, 15);
        sourceLabel.TabIndex = 0;
        sourceLabel.Text = StringTable.iv(1764308482);
        // 
        // advancedPage
        // 
        advancedPage.BackColor = SystemColors.Control;
        advancedPage.Controls.Add(autoSaveCheckBox);
        advancedPage.Controls.Add(enabledCheckBox);
        advancedPage.Controls.Add(maxAgeUnitLabel);
        advancedPage.Controls.Add(maxAgeBox);
        advancedPage.Controls.Add(maxAgeLabel);
        advancedPage.Controls.Add(timeoutCheckBox);
        advancedPage.Controls.Add(hintLabel);
        advancedPage.Controls.Add(timeoutUnitLabel);
        advancedPage.Controls.Add(timeoutBox);
        advancedPage.Controls.Add(timeoutLabel);
        advancedPage.Location = new Point(4, 24);
        advancedPage.Name = StringTable.iv(1764313227);
        advancedPage.Padding = new Padding(3);
        advancedPage.Size = new Size(540, 155);
        advancedPage.TabIndex = 1;
        advancedPage.Text = StringTable.iv(1764319426);
        // 
        // enabledCheckBox
        // 
        enabledCheckBox.AutoSize = true;
        enabledCheckBox.Location = new Point(8, 60);
        enabledCheckBox.Name = StringTable.iv(1764313275);
        enabledCheckBox.Size = new Size(537, 19);
        enabledCheckBox.TabIndex = 14;
        enabledCheckBox.Text = StringTable.iv(1764313298);
        enabledCheckBox.UseVisualStyleBackColor = true;
        // 
        // maxAgeUnitLabel
        // 
        maxAgeUnitLabel.AutoSize = true;
        maxAgeUnitLabel.Font = new Font(StringTable.iv(1764303772), 9F);
        maxAgeUnitLabel.Location = new Point(294, 36);
        maxAgeUnitLabel.Name = StringTable.iv(1764315039);
        maxAgeUnitLabel.Size = new Size(45, 15);
        maxAgeUnitLabel.TabIndex = 13;
        maxAgeUnitLabel.Text = StringTable.iv(1764315020);
        // 
        // maxAgeBox
        // 
        maxAgeBox.SetAllowNegative(true);
        maxAgeBox.SetDecimalPlaces(0);
        maxAgeBox.SetDecimalSeparator(StringTable.iv(1764303869));
        maxAgeBox.SetDisplayFormat(StringTable.iv(1764303861));
        maxAgeBox.SetValue(new Decimal(new Int32[] { 0, 0, 0, 0 }));
        maxAgeBox.Font = new Font(StringTable.iv(1764303772), 9F);
        maxAgeBox.Location = new Point(243, 32);
        maxAgeBox.SetMaximum(StringTable.iv(1764321046));
        maxAgeBox.SetMinimum(StringTable.iv(1764303845));
        maxAgeBox.Name = StringTable.iv(1764315059);
        maxAgeBox.SetDefaultValue(new Decimal(new Int32[] { 0, 0, 0, 0 }));
        maxAgeBox.Size = new Size(49, 23);
        maxAgeBox.TabIndex = 12;
        maxAgeBox.Text = StringTable.iv(1764303845);
        maxAgeBox.TextAlign = HorizontalAlignment.Right;
        // 
        // maxAgeLabel
        // 
        maxAgeLabel.AutoSize = true;
        maxAgeLabel.Font = new Font(StringTable.iv(1764303772), 9F);
        maxAgeLabel.Location = new Point(8, 36);
        maxAgeLabel.Name = StringTable.iv(1764315090);
        maxAgeLabel.Size = new Size(232, 15);
        maxAgeLabel.TabIndex = 11;
        maxAgeLabel.Text = StringTable.iv(1764315087);
        // 
        // timeoutCheckBox
        // 
        timeoutCheckBox.AutoSize = true;
        timeoutCheckBox.Location = new Point(345, 11);
        timeoutCheckBox.Name = StringTable.iv(1764314934);
        timeoutCheckBox.Size = new Size(145, 19);
        timeoutCheckBox.TabIndex = 10;
        timeoutCheckBox.Text = StringTable.iv(1764314955);
        timeoutCheckBox.UseVisualStyleBackColor = true;
        timeoutCheckBox.CheckedChanged += new System.EventHandler(this.TimeoutCheckBox_CheckedChanged);
        // 
        // hintLabel
        // 
        hintLabel.AutoSize = true;
        hintLabel.Font = new Font(StringTable.iv(1764303772), 9F);
        hintLabel.Location = new Point(8, 84);
        hintLabel.Name = StringTable.iv(1764298667);
        hintLabel.Size = new Size(313, 15);
        hintLabel.TabIndex = 9;
        hintLabel.Text = StringTable.iv(1764314782);
        // 
        // timeoutUnitLabel
        // 
        timeoutUnitLabel.AutoSize = true;
        timeoutUnitLabel.Font = new Font(StringTable.iv(1764303772), 9F);
        timeoutUnitLabel.Location = new Point(294, 12);
        timeoutUnitLabel.Name = StringTable.iv(1764298633);
        timeoutUnitLabel.Size = new Size(47, 15);
        timeoutUnitLabel.TabIndex = 8;
        timeoutUnitLabel.Text = StringTable.iv(1764314855);
        // 
        // timeoutBox
        // 
        timeoutBox.SetAllowNegative(true);
        timeoutBox.SetDecimalPlaces(0);
        timeoutBox.SetDecimalSeparator(StringTable.iv(1764303869));
        timeoutBox.SetDisplayFormat(StringTable.iv(1764303861));
        timeoutBox.SetValue(new Decimal(new Int32[] { 0, 0, 0, 0 }));
        timeoutBox.Font = new Font(StringTable.iv(1764303772), 9F);
        timeoutBox.Location = new Point(243, 8);
        timeoutBox.SetMaximum(StringTable.iv(1764321046));
        timeoutBox.SetMinimum(StringTable.iv(1764303845));
        timeoutBox.Name = StringTable.iv(1764314645);
        timeoutBox.SetDefaultValue(new Decimal(new Int32[] { 0, 0, 0, 0 }));
        timeoutBox.Size = new Size(49, 23);
        timeoutBox.TabIndex = 7;
        timeoutBox.Text = StringTable.iv(1764303845);
        timeoutBox.TextAlign = HorizontalAlignment.Right;
        // 
        // timeoutLabel
        // 
        timeoutLabel.AutoSize = true;
        timeoutLabel.Font = new Font(StringTable.iv(1764303772), 9F);
        timeoutLabel.Location = new Point(8, 12);
        timeoutLabel.Name = StringTable.iv(1764310253);
        timeoutLabel.Size = new Size(200, 15);
        timeoutLabel.TabIndex = 6;
        timeoutLabel.Text = StringTable.iv(1764314673);
        // 
        // removeGapsButton
        // 
        removeGapsButton.Font = new Font(StringTable.iv(1764303772), 9F);
        removeGapsButton.Location = new Point(343, 138);
        removeGapsButton.Name = StringTable.iv(1764314722);
        removeGapsButton.Size = new Size(131, 27);
        removeGapsButton.TabIndex = 30;
        removeGapsButton.Text = StringTable.iv(1764314515);
        removeGapsButton.UseVisualStyleBackColor = true;
        // 
        // advancedInfoPanel
        // 
        advancedInfoPanel.BackColor = System.Drawing.Color.Wheat;
        advancedInfoPanel.Controls.Add(advancedInfoTextLabel);
        advancedInfoPanel.Controls.Add(advancedInfoTitleLabel);
        advancedInfoPanel.Dock = DockStyle.Bottom;
        advancedInfoPanel.Location = new Point(3, 175);
        advancedInfoPanel.Name = StringTable.iv(1764314550);
        advancedInfoPanel.Size = new Size(515, 146);
        advancedInfoPanel.TabIndex = 29;
        // 
        // advancedInfoTextLabel
        // 
        advancedInfoTextLabel.Dock = DockStyle.Fill;
        advancedInfoTextLabel.Font = new Font(StringTable.iv(1764303772), 9F);
        advancedInfoTextLabel.Location = new Point(40, 0);
        advancedInfoTextLabel.Name = StringTable.iv(1764314533);
        advancedInfoTextLabel.Padding = new Padding(0, 5, 0, 0);
        advancedInfoTextLabel.Size = new Size(475, 146);
        advancedInfoTextLabel.TabIndex = 0;
        advancedInfoTextLabel.Text = resources.GetString(StringTable.iv(1764314580));
        // 
        // advancedInfoTitleLabel
        // 
        advancedInfoTitleLabel.AutoSize = true;
        advancedInfoTitleLabel.Dock = DockStyle.Left;
        advancedInfoTitleLabel.Font = new Font(StringTable.iv(1764303772), 9F, FontStyle.Bold);
        advancedInfoTitleLabel.ForeColor = System.Drawing.Color.SteelBlue;
        advancedInfoTitleLabel.Location = new Point(0, 0);
        advancedInfoTitleLabel.Name = StringTable.iv(1764314616);
        advancedInfoTitleLabel.Padding = new Padding(3, 5, 0, 0);
        advancedInfoTitleLabel.Size = new Size(40, 20);
        advancedInfoTitleLabel.TabIndex = 15;
        advancedInfoTitleLabel.Text = StringTable.iv(1764296320);
        // 
        // autoSaveCheckBox
        // 
        autoSaveCheckBox.AutoSize = true;
        autoSaveCheckBox.Location = new Point(8, 120);
        autoSaveCheckBox.Name = StringTable.iv(1764314606);
        autoSaveCheckBox.Size = new Size(160, 19);
        autoSaveCheckBox.TabIndex = 15;
        autoSaveCheckBox.Text = StringTable.iv(1764314389);
        autoSaveCheckBox.UseVisualStyleBackColor = true;
        // 
        // SettingsForm
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(548, 208);
        Controls.Add(tabControl);
        Controls.Add(toolBar);
        Font = new Font(StringTable.iv(1764303772), 9F);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        Icon = ((Icon)(resources.GetObject(StringTable.iv(1764308382))));
        KeyPreview = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringTable.iv(1764314421);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = StringTable.iv(1764314462);
        Load += new System.EventHandler(this.SettingsForm_Load);
        KeyPress += new KeyPressEventHandler(SettingsForm_KeyPress);
        toolBar.ResumeLayout(false);
        toolBar.PerformLayout();
        tabControl.ResumeLayout(false);
        generalPage.ResumeLayout(false);
        sourceGroup.ResumeLayout(false);
        sourceGroup.PerformLayout();
        infoPanel.ResumeLayout(false);
        infoPanel.PerformLayout();
        advancedPage.ResumeLayout(false);
        advancedPage.PerformLayout();
        advancedInfoPanel.ResumeLayout(false);
        advancedInfoPanel.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    private IContainer components;
    private ToolStrip toolBar;
    private ToolStripButton okButton;
    private ToolStripButton cancelButton;
    private TabControl tabControl;
    private TabPage generalPage;
    private GroupBox sourceGroup;
    private Button purgeButton;
    private Label sourceLabel;
    private Panel infoPanel;
    private Label infoTextLabel;
    private Label infoTitleLabel;
    private Panel advancedInfoPanel;
    private Label advancedInfoTextLabel;
    private Label advancedInfoTitleLabel;
    private Button removeGapsButton;
    private TabPage advancedPage;
    private Label hintLabel;
    private Label timeoutUnitLabel;
    private NumericBox timeoutBox;
    private Label timeoutLabel;
    private CheckBox timeoutCheckBox;
    private Label maxAgeUnitLabel;
    private NumericBox maxAgeBox;
    private Label maxAgeLabel;
    private CheckBox enabledCheckBox;
    private CheckBox autoSaveCheckBox;
    private AppSettings settings;
}
