using System;
using System.Data;
using System.Windows.Forms;

/// <summary>
/// Options of the profit and loss report: which years it covers and its line items (name and
/// formula), edited in the dialog's own grid rows that OK writes back to the report.
/// </summary>
internal sealed class ReportOptionsDialog : Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton btnOK;
    private System.Windows.Forms.ToolStripButton btnCancel;
    private System.Windows.Forms.CheckBox chkCurrentYear;
    private System.Windows.Forms.CheckBox chkPreviousYear;
    private System.Windows.Forms.DataGridView gridItems;
    private ProfitLossReport report;

    public ReportOptionsDialog()
    {
        InitializeComponent();
    }

    public void SetReport(ProfitLossReport report)
    {
        this.report = report;
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
        // Moving focus and ending the edit commits a cell still being typed.
        toolStrip1.Select();
        gridItems.EndEdit();
        WriteBack();
        DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
    }

    private void ReportOptionsDialog_Load(object sender, EventArgs e)
    {
        Text = report.GetReportTitle();
        chkCurrentYear.Checked = report.GetIncludeCurrentYear();
        chkPreviousYear.Checked = report.GetIncludePreviousYear();
        // Each grid row keeps its item's id in Tag; rows the user adds have none.
        foreach (DataRow row in report.GetResultTable().Rows)
            gridItems.Rows[gridItems.Rows.Add(row[StringTable.iv(1764299397)], row[StringTable.iv(1764299424)])].Tag = row[StringTable.iv(1764310478)];
    }

    /// <summary>
    /// Writes the flags and the grid's items back, numbering the items in their order from 1.
    /// </summary>
    private void WriteBack()
    {
        report.SetIncludeCurrentYear(chkCurrentYear.Checked);
        report.SetIncludePreviousYear(chkPreviousYear.Checked);
        DataTable target = report.GetResultTable();
        target.Rows.Clear();
        int order = 0;
        foreach (DataGridViewRow line in gridItems.Rows) {
            if (line.IsNewRow) continue;
            DataRow row = target.NewRow();
            row[StringTable.iv(1764310478)] = line.Tag ?? Guid.NewGuid();
            row[StringTable.iv(1764299400)] = ++order;
            row[StringTable.iv(1764299397)] = Convert.ToString(line.Cells[0].Value);
            row[StringTable.iv(1764299424)] = Convert.ToString(line.Cells[1].Value);
            target.Rows.Add(row);
        }
        target.AcceptChanges();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null)) this.components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.toolStrip1 = new System.Windows.Forms.ToolStrip();
        this.btnOK = new System.Windows.Forms.ToolStripButton();
        this.btnCancel = new System.Windows.Forms.ToolStripButton();
        this.chkCurrentYear = new System.Windows.Forms.CheckBox();
        this.chkPreviousYear = new System.Windows.Forms.CheckBox();
        this.gridItems = new System.Windows.Forms.DataGridView();
        this.toolStrip1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridItems)).BeginInit();
        this.SuspendLayout();
        // 
        // toolStrip1
        // 
        this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.btnOK, this.btnCancel });
        this.toolStrip1.Name = "toolStrip1";
        this.toolStrip1.TabIndex = 5;
        // 
        // btnOK
        // 
        this.btnOK.AutoToolTip = false;
        this.btnOK.Name = "btnOK";
        this.btnOK.Text = "    OK    ";
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.AutoToolTip = false;
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Text = "Cancel";
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // chkCurrentYear
        // 
        this.chkCurrentYear.AutoSize = true;
        this.chkCurrentYear.Location = new System.Drawing.Point(12, 36);
        this.chkCurrentYear.Name = "chkCurrentYear";
        this.chkCurrentYear.TabIndex = 0;
        this.chkCurrentYear.Text = "Current year";
        this.chkCurrentYear.UseVisualStyleBackColor = true;
        // 
        // chkPreviousYear
        // 
        this.chkPreviousYear.AutoSize = true;
        this.chkPreviousYear.Location = new System.Drawing.Point(200, 36);
        this.chkPreviousYear.Name = "chkPreviousYear";
        this.chkPreviousYear.TabIndex = 1;
        this.chkPreviousYear.Text = "Previous year";
        this.chkPreviousYear.UseVisualStyleBackColor = true;
        // 
        // gridItems: the name and the formula of each item, in order
        // 
        this.gridItems.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.gridItems.Columns.Add(new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Name", Width = 200, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable });
        this.gridItems.Columns.Add(new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Formula", AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable });
        this.gridItems.Location = new System.Drawing.Point(12, 66);
        this.gridItems.Name = "gridItems";
        this.gridItems.Size = new System.Drawing.Size(513, 246);
        this.gridItems.TabIndex = 2;
        // 
        // ReportOptionsDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(537, 324);
        this.Controls.Add(this.gridItems);
        this.Controls.Add(this.chkPreviousYear);
        this.Controls.Add(this.chkCurrentYear);
        this.Controls.Add(this.toolStrip1);
        this.Font = new System.Drawing.Font("Tahoma", 9F);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ReportOptionsDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Load += new System.EventHandler(this.ReportOptionsDialog_Load);
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridItems)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
