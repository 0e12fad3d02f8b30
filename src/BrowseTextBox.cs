using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Text box with a browse button and an optional clear button. The browse button runs the added
/// handlers, or, when a dialog filter is set, lets the user pick a file whose path becomes the text.
/// </summary>
internal sealed class BrowseTextBox : UserControl
{
    private readonly TextBox textBox = new TextBox { Dock = DockStyle.Fill };
    private readonly Button browseButton = new Button { Dock = DockStyle.Right, Width = 23, Text = "..." };
    private readonly Button clearButton = new Button { Dock = DockStyle.Right, Width = 23, Text = "x", Visible = false };
    private string dialogFilter;
    private EventHandler browse;

    public BrowseTextBox()
    {
        browseButton.Click += BrowseButton_Click;
        clearButton.Click += (sender, e) => textBox.Text = string.Empty;
        // The text box is added first so that it takes the room the docked buttons leave.
        Controls.Add(textBox);
        Controls.Add(clearButton);
        Controls.Add(browseButton);
    }

    public string GetText() { return textBox.Text; }
    public void SetText(string text) { textBox.Text = text; }
    public void SetAllowBrowse(bool allow) { browseButton.Visible = allow; }
    public void SetMaxLength(int length) { textBox.MaxLength = length; }
    public void SetClearButton(bool show) { clearButton.Visible = show; }
    public void SetDialogFilter(string filter) { dialogFilter = filter; }
    public void AddBrowseHandler(EventHandler handler) { browse += handler; }

    public void SetButtonImage(Image image)
    {
        browseButton.Image = image;
        browseButton.Text = image == null ? "..." : string.Empty;
    }

    private void BrowseButton_Click(object sender, EventArgs e)
    {
        if (dialogFilter == null)
        {
            browse?.Invoke(this, e);
            return;
        }
        using (var dialog = new OpenFileDialog { Filter = dialogFilter, FileName = textBox.Text })
            if (dialog.ShowDialog(this) == DialogResult.OK)
                textBox.Text = dialog.FileName;
    }
}
