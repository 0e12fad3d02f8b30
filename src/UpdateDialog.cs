using System;
using System.Windows.Forms;

/// <summary>
/// Tells the user about an update found by UpdateChecker and answers Yes or No. SetOptionText
/// renames the Yes button for the case where the choice is not plain installing.
/// </summary>
internal sealed class UpdateDialog : Form
{
    private Label lblMessage;
    private Button btnYes;
    private Button btnNo;

    public UpdateDialog()
    {
        InitializeComponent();
    }

    public void SetChecker(UpdateChecker checker)
    {
        Text = checker.ProductName();
    }

    public void SetMessage(string message)
    {
        lblMessage.Text = message;
    }

    public void SetOptionText(string text)
    {
        btnYes.Text = text;
    }

    private void InitializeComponent()
    {
        lblMessage = new Label();
        btnYes = new Button();
        btnNo = new Button();
        SuspendLayout();
        lblMessage.Location = new System.Drawing.Point(12, 12);
        lblMessage.Name = "lblMessage";
        lblMessage.Size = new System.Drawing.Size(416, 150);
        btnYes.AutoSize = true;
        btnYes.DialogResult = DialogResult.Yes;
        btnYes.Location = new System.Drawing.Point(226, 170);
        btnYes.Name = "btnYes";
        btnYes.Size = new System.Drawing.Size(98, 26);
        btnYes.TabIndex = 0;
        btnYes.Text = "Yes";
        btnNo.DialogResult = DialogResult.No;
        btnNo.Location = new System.Drawing.Point(330, 170);
        btnNo.Name = "btnNo";
        btnNo.Size = new System.Drawing.Size(98, 26);
        btnNo.TabIndex = 1;
        btnNo.Text = "No";
        AcceptButton = btnYes;
        CancelButton = btnNo;
        ClientSize = new System.Drawing.Size(440, 208);
        Controls.Add(lblMessage);
        Controls.Add(btnYes);
        Controls.Add(btnNo);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "UpdateDialog";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ResumeLayout(false);
        PerformLayout();
    }
}
