/*
 * Shows an about box whose name and version labels are filled on Load from the context of the
 * presenter passed to SetModel. The close button, or Escape through KeyPreview, sets a Cancel
 * result to end the modal dialog. The homepage link and the banner picture open a fixed target
 * through the shell. The contact link opens a target built from its own text, the product name and
 * the version.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

/// <summary>
/// About box; the product name and version come from the model's context, so SetModel must
/// be called before the form loads.
/// </summary>
internal sealed class AboutDialog : Form
{
    
    private IContainer components;

    
    private ToolStrip toolStrip;

    
    private ToolStripButton closeButton;

    
    private LinkLabel homepageLink;

    
    private Label copyrightLabel;

    
    private PictureBox bannerPicture;

    
    private Label infoLabel;

    
    private BevelPanel topLine;

    
    private Label versionLabel;

    
    private Label nameLabel;

    
    private PictureBox logoPicture;

    
    private BevelPanel bannerFrame;

    
    private LinkLabel contactLink;

    
    /// <summary>
    /// Source of the context for the labels and the contact target; it stays null until SetModel
    /// runs.
    /// </summary>
    private ReportPresenter model;

    public AboutDialog()
    {
        InitializeComponent();
    }

    [DebuggerNonUserCode]
    public ReportPresenter GetModel()
    {
        return model;
    }

    [DebuggerNonUserCode]
    public void SetModel(ReportPresenter value)
    {
        model = value;
    }

    private void AboutDialog_Load(object sender, EventArgs e)
    {
        ShowProductInfo();
    }

    
    /// <summary>
    /// The name is shown as is, while the version is inserted into a format template from the
    /// string table.
    /// </summary>
    private void ShowProductInfo()
    {
        nameLabel.Text = GetModel().Context().GetProductName();
        versionLabel.Text = string.Format(StringTable.Get(1764310278), GetModel().Context().GetVersion());
    }

    private void closeButton_Click(object sender, EventArgs e)
    {
        CloseDialog();
    }

    
    /// <summary>
    /// Setting DialogResult on a form shown with ShowDialog closes it, and the caller receives
    /// Cancel.
    /// </summary>
    private void CloseDialog()
    {
        base.DialogResult = DialogResult.Cancel;
    }

    private void AboutDialog_KeyDown(object sender, KeyEventArgs e)
    {
        // Escape is routed through the close button, so it closes the dialog the same way a click
        // does.
        if (e.KeyValue == (int)Keys.Escape)
        {
            closeButton.PerformClick();
        }
    }

    private void homepageLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        OpenHomepage();
    }

    
    /// <summary>
    /// The wait cursor is shown only while Process.Start runs. UseShellExecute lets the shell
    /// choose the program that opens the target.
    /// </summary>
    private void OpenHomepage()
    {
        Cursor = Cursors.WaitCursor;
        ProcessStartInfo startInfo = new ProcessStartInfo
        {
            UseShellExecute = true,
            FileName = StringTable.Get(1764310326)
        };
        Process.Start(startInfo);
        Cursor = Cursors.Default;
    }

    private void bannerPicture_Click(object sender, EventArgs e)
    {
        OpenHomepage();
    }

    private void contactLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        OpenContactLink();
    }

    
    /// <summary>
    /// The link text, product name and version fill the template's three arguments in that order.
    /// </summary>
    private void OpenContactLink()
    {
        ProcessStartInfo startInfo = new ProcessStartInfo
        {
            UseShellExecute = true,
            FileName = string.Format(StringTable.Get(1764310399), contactLink.Text, GetModel().Context().GetProductName(), GetModel().Context().GetVersion())
        };
        Process.Start(startInfo);
    }

    [DebuggerNonUserCode]
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    [System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
        toolStrip = new System.Windows.Forms.ToolStrip();
        closeButton = new System.Windows.Forms.ToolStripButton();
        homepageLink = new System.Windows.Forms.LinkLabel();
        copyrightLabel = new System.Windows.Forms.Label();
        bannerPicture = new System.Windows.Forms.PictureBox();
        infoLabel = new System.Windows.Forms.Label();
        topLine = new BevelPanel();
        versionLabel = new System.Windows.Forms.Label();
        nameLabel = new System.Windows.Forms.Label();
        logoPicture = new System.Windows.Forms.PictureBox();
        bannerFrame = new BevelPanel();
        contactLink = new System.Windows.Forms.LinkLabel();
        toolStrip.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(bannerPicture)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(logoPicture)).BeginInit();
        this.SuspendLayout();
        toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { closeButton });
        toolStrip.Location = new System.Drawing.Point(0, 0);
        toolStrip.Name = StringTable.Get(1764310160);
        toolStrip.ShowItemToolTips = false;
        toolStrip.Size = new System.Drawing.Size(392, 25);
        toolStrip.TabIndex = 5;
        closeButton.AutoToolTip = false;
        closeButton.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(1764310157))));
        closeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        closeButton.Name = StringTable.Get(1764310195);
        closeButton.Size = new System.Drawing.Size(57, 22);
        closeButton.Text = StringTable.Get(1764310179);
        closeButton.Click += new System.EventHandler(this.closeButton_Click);
        homepageLink.AutoSize = true;
        homepageLink.Location = new System.Drawing.Point(272, 430);
        homepageLink.Name = StringTable.Get(1764310230);
        homepageLink.Size = new System.Drawing.Size(75, 15);
        homepageLink.TabIndex = 24;
        homepageLink.TabStop = true;
        homepageLink.Text = StringTable.Get(1764310266);
        homepageLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.homepageLink_LinkClicked);
        copyrightLabel.AutoSize = true;
        copyrightLabel.Location = new System.Drawing.Point(16, 430);
        copyrightLabel.Name = StringTable.Get(1764310253);
        copyrightLabel.Size = new System.Drawing.Size(259, 15);
        copyrightLabel.TabIndex = 23;
        copyrightLabel.Text = StringTable.Get(1764310042);
        bannerPicture.Cursor = Cursors.Hand;
        this.bannerPicture.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(1764310139))));
        bannerPicture.Location = new System.Drawing.Point(18, 183);
        bannerPicture.Name = StringTable.Get(1764310127);
        bannerPicture.Size = new System.Drawing.Size(356, 234);
        bannerPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        bannerPicture.TabIndex = 22;
        bannerPicture.TabStop = false;
        bannerPicture.Click += new System.EventHandler(this.bannerPicture_Click);
        infoLabel.AutoSize = true;
        infoLabel.Location = new System.Drawing.Point(70, 68);
        infoLabel.Name = StringTable.Get(1764295581);
        infoLabel.Size = new System.Drawing.Size(150, 15);
        infoLabel.TabIndex = 20;
        infoLabel.Text = StringTable.Get(1764295552);
        topLine.EdgeStyle = BevelStyle.Lowered;
        topLine.EdgeSides = BevelType.Box;
        topLine.HighlightColor = System.Drawing.SystemColors.ButtonHighlight;
        topLine.Location = new System.Drawing.Point(16, 92);
        topLine.Name = StringTable.Get(1764295588);
        topLine.ShadowColor = System.Drawing.SystemColors.ButtonShadow;
        topLine.Size = new System.Drawing.Size(358, 3);
        topLine.TabIndex = 19;
        topLine.Text = StringTable.Get(1764295588);
        versionLabel.AutoSize = true;
        versionLabel.Location = new System.Drawing.Point(70, 52);
        versionLabel.Name = StringTable.Get(1764295624);
        versionLabel.Size = new System.Drawing.Size(25, 15);
        versionLabel.TabIndex = 18;
        versionLabel.Text = StringTable.Get(1764295664);
        nameLabel.AutoSize = true;
        nameLabel.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F, System.Drawing.FontStyle.Bold);
        nameLabel.Location = new System.Drawing.Point(70, 36);
        nameLabel.Name = StringTable.Get(1764295658);
        nameLabel.Size = new System.Drawing.Size(28, 15);
        nameLabel.TabIndex = 17;
        nameLabel.Text = StringTable.Get(1764295664);
        logoPicture.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(1764295455))));
        logoPicture.Location = new System.Drawing.Point(16, 36);
        logoPicture.Name = StringTable.Get(1764295426);
        logoPicture.Size = new System.Drawing.Size(48, 48);
        logoPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        logoPicture.TabIndex = 16;
        logoPicture.TabStop = false;
        bannerFrame.EdgeStyle = BevelStyle.Lowered;
        bannerFrame.EdgeSides = BevelType.Box;
        bannerFrame.HighlightColor = System.Drawing.SystemColors.ButtonHighlight;
        bannerFrame.Location = new System.Drawing.Point(16, 181);
        bannerFrame.Name = StringTable.Get(1764295487);
        bannerFrame.ShadowColor = System.Drawing.SystemColors.ButtonShadow;
        bannerFrame.Size = new System.Drawing.Size(360, 238);
        bannerFrame.TabIndex = 27;
        bannerFrame.Text = StringTable.Get(1764295487);
        contactLink.AutoSize = true;
        contactLink.Location = new System.Drawing.Point(252, 68);
        contactLink.Name = StringTable.Get(1764295459);
        contactLink.Size = new System.Drawing.Size(124, 15);
        contactLink.TabIndex = 28;
        contactLink.TabStop = true;
        contactLink.Text = StringTable.Get(1764308651);
        contactLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.contactLink_LinkClicked);
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(392, 458);
        this.Controls.Add(contactLink);
        this.Controls.Add(bannerPicture);
        this.Controls.Add(bannerFrame);
        this.Controls.Add(homepageLink);
        this.Controls.Add(copyrightLabel);
        this.Controls.Add(infoLabel);
        this.Controls.Add(topLine);
        this.Controls.Add(versionLabel);
        this.Controls.Add(nameLabel);
        this.Controls.Add(logoPicture);
        this.Controls.Add(toolStrip);
        this.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.Get(1764308382))));
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.Get(1764295497);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = StringTable.Get(1764295545);
        this.Load += new System.EventHandler(this.AboutDialog_Load);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AboutDialog_KeyDown);
        toolStrip.ResumeLayout(false);
        toolStrip.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(bannerPicture)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(logoPicture)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
