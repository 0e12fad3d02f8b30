using System;
using System.Windows.Forms;

/// <summary>
/// Edits an ExportOptions' title, description and short name; OK writes them back, Cancel changes
/// nothing. The footnote is shown only.
/// </summary>
internal sealed class OptionsDialog : Form
{
    private TextBox txtTitle;
    private TextBox txtDescription;
    private TextBox txtShortName;
    private Label lblFootnote;
    private ExportOptions options;

    public OptionsDialog()
    {
        InitializeComponent();
    }

    public void SetOptions(ExportOptions value)
    {
        options = value;
    }

    private void OptionsDialog_Load(object sender, EventArgs e)
    {
        txtTitle.Text = options.GetTitle();
        txtDescription.Text = options.GetDescription();
        txtShortName.Text = options.GetShortName();
        lblFootnote.Text = options.GetFootnote();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
        options.SetTitle(txtTitle.Text);
        options.SetDescription(txtDescription.Text);
        options.SetShortName(txtShortName.Text);
        DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Adds a caption label and a text box on row y.
    /// </summary>
    private TextBox AddField(string caption, int y, int height)
    {
        Label label = new Label();
        label.AutoSize = true;
        label.Location = new System.Drawing.Point(12, y + 3);
        label.Text = caption;
        TextBox box = new TextBox();
        box.Location = new System.Drawing.Point(110, y);
        box.Size = new System.Drawing.Size(300, height);
        box.Multiline = height > 23;
        box.TabIndex = Controls.Count;
        Controls.Add(label);
        Controls.Add(box);
        return box;
    }

    private void InitializeComponent()
    {
        lblFootnote = new Label();
        SuspendLayout();
        txtTitle = AddField("Title", 36, 23);
        txtDescription = AddField("Description", 66, 60);
        txtShortName = AddField("Short name", 133, 23);
        lblFootnote.Location = new System.Drawing.Point(12, 166);
        lblFootnote.Size = new System.Drawing.Size(398, 30);
        ClientSize = new System.Drawing.Size(424, 200);
        Controls.Add(lblFootnote);
        OptionsLayout.ToolBar(this, btnOK_Click, btnCancel_Click);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "OptionsDialog";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Export options";
        Load += new EventHandler(OptionsDialog_Load);
        ResumeLayout(false);
        PerformLayout();
    }
}
