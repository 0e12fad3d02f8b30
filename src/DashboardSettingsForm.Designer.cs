using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

partial class DashboardSettingsForm
{
	private System.Windows.Forms.ToolStrip _ToolStrip;
	private System.Windows.Forms.ToolStripButton _btPrevOk;
	private System.Windows.Forms.ToolStripButton _btPrevCancel;
	private PageTabs _tabDef;
	private System.Windows.Forms.TabPage _tpMain;
	private System.Windows.Forms.GroupBox _gbDetails;
	private System.Windows.Forms.CheckBox _cbTurnoverCustomers;
	private System.Windows.Forms.CheckBox _cbGlobalActions;
	private System.Windows.Forms.Panel _pnlHowToUseInfoDetails;
	private System.Windows.Forms.Label lblRovnomernaMzda;
	private System.Windows.Forms.Label _lbHowToUseInfoDetailsText;
	private System.Windows.Forms.GroupBox _gbWarnings;
	private System.Windows.Forms.CheckBox _cbDebtors;
	private System.Windows.Forms.ComboBox _cmbWhoInQuerySource;
	private System.Windows.Forms.Label _lbUseWhichPricesinQuery;
	private System.Windows.Forms.CheckBox lblDmV;
  private NumericBox _nuDaysForGlobalActionIcon;
  private Label _lblDaysForGlobalActionIconInfo;
  private Label label1;
  private IContainer components;
  private CheckBox _cbSalesReport;

  private void InitializeComponent()
	{
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashboardSettingsForm));
    this._ToolStrip = new System.Windows.Forms.ToolStrip();
    this._btPrevOk = new System.Windows.Forms.ToolStripButton();
    this._btPrevCancel = new System.Windows.Forms.ToolStripButton();
    this._tabDef = new PageTabs();
    this._tpMain = new System.Windows.Forms.TabPage();
    this._gbWarnings = new System.Windows.Forms.GroupBox();
    this._lblDaysForGlobalActionIconInfo = new System.Windows.Forms.Label();
    this._nuDaysForGlobalActionIcon = new NumericBox();
    this._cbDebtors = new System.Windows.Forms.CheckBox();
    this._cbSalesReport = new System.Windows.Forms.CheckBox();
    this._pnlHowToUseInfoDetails = new System.Windows.Forms.Panel();
    this._lbHowToUseInfoDetailsText = new System.Windows.Forms.Label();
    this.lblRovnomernaMzda = new System.Windows.Forms.Label();
    this._gbDetails = new System.Windows.Forms.GroupBox();
    this.label1 = new System.Windows.Forms.Label();
    this._lbUseWhichPricesinQuery = new System.Windows.Forms.Label();
    this._cmbWhoInQuerySource = new System.Windows.Forms.ComboBox();
    this._cbGlobalActions = new System.Windows.Forms.CheckBox();
    this.lblDmV = new System.Windows.Forms.CheckBox();
    this._cbTurnoverCustomers = new System.Windows.Forms.CheckBox();
    this._ToolStrip.SuspendLayout();
    this._tabDef.SuspendLayout();
    this._tpMain.SuspendLayout();
    this._gbWarnings.SuspendLayout();
    this._pnlHowToUseInfoDetails.SuspendLayout();
    this._gbDetails.SuspendLayout();
    this.SuspendLayout();
    // 
    // _ToolStrip
    // 
    this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
          this._btPrevOk,
          this._btPrevCancel});
    this._ToolStrip.Location = new System.Drawing.Point(0, 0);
    this._ToolStrip.Name = "_ToolStrip";
    this._ToolStrip.Size = new System.Drawing.Size(537, 25);
    this._ToolStrip.TabIndex = 4;
    this._ToolStrip.Text = "toolStrip1";
    // 
    // _btPrevOk
    // 
    this._btPrevOk.AutoToolTip = false;
    this._btPrevOk.Image = ((System.Drawing.Image)(resources.GetObject("_btPrevOk.Image")));
    this._btPrevOk.ImageTransparentColor = System.Drawing.Color.Magenta;
    this._btPrevOk.Name = "_btPrevOk";
    this._btPrevOk.Size = new System.Drawing.Size(57, 22);
    this._btPrevOk.Text = "&Ok";
    this._btPrevOk.Click += new System.EventHandler(this._btOk_Click);
    // 
    // _btPrevCancel
    // 
    this._btPrevCancel.AutoToolTip = false;
    this._btPrevCancel.Image = ((System.Drawing.Image)(resources.GetObject("_btPrevCancel.Image")));
    this._btPrevCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
    this._btPrevCancel.Name = "_btPrevCancel";
    this._btPrevCancel.Size = new System.Drawing.Size(62, 22);
    this._btPrevCancel.Text = "&Zrušit";
    this._btPrevCancel.Click += new System.EventHandler(this._btCancel_Click);
    // 
    // _tabDef
    // 
    this._tabDef.Controls.Add(this._tpMain);
    this._tabDef.Dock = System.Windows.Forms.DockStyle.Fill;
    this._tabDef.ItemSize = new System.Drawing.Size(65, 1);
    this._tabDef.Location = new System.Drawing.Point(0, 25);
    this._tabDef.Name = "_tabDef";
    this._tabDef.SetSelectedIndex(0);
    this._tabDef.SetTabStop(false);
    this._tabDef.Size = new System.Drawing.Size(537, 275);
    this._tabDef.TabIndex = 5;
    // 
    // _tpMain
    // 
    this._tpMain.BackColor = System.Drawing.SystemColors.Control;
    this._tpMain.Controls.Add(this._gbWarnings);
    this._tpMain.Controls.Add(this._pnlHowToUseInfoDetails);
    this._tpMain.Controls.Add(this._gbDetails);
    this._tpMain.Location = new System.Drawing.Point(4, 5);
    this._tpMain.Name = "_tpMain";
    this._tpMain.Padding = new System.Windows.Forms.Padding(3);
    this._tpMain.Size = new System.Drawing.Size(529, 266);
    this._tpMain.TabIndex = 0;
    this._tpMain.Text = "_tpMain";
    // 
    // _gbWarnings
    // 
    this._gbWarnings.Controls.Add(this._nuDaysForGlobalActionIcon);
    this._gbWarnings.Controls.Add(this._lblDaysForGlobalActionIconInfo);
    this._gbWarnings.Controls.Add(this._cbDebtors);
    this._gbWarnings.Controls.Add(this._cbSalesReport);
    this._gbWarnings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
    this._gbWarnings.Location = new System.Drawing.Point(8, 95);
    this._gbWarnings.Name = "_gbWarnings";
    this._gbWarnings.Size = new System.Drawing.Size(514, 100);
    this._gbWarnings.TabIndex = 30;
    this._gbWarnings.TabStop = false;
    this._gbWarnings.Text = "Co upozorňovat";
    // 
    // _lblDaysForGlobalActionIconInfo
    // 
    this._lblDaysForGlobalActionIconInfo.AutoSize = true;
    this._lblDaysForGlobalActionIconInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
    this._lblDaysForGlobalActionIconInfo.Location = new System.Drawing.Point(12, 24);
    this._lblDaysForGlobalActionIconInfo.Name = "_lblDaysForGlobalActionIconInfo";
    this._lblDaysForGlobalActionIconInfo.Size = new System.Drawing.Size(226, 15);
    this._lblDaysForGlobalActionIconInfo.TabIndex = 18;
    this._lblDaysForGlobalActionIconInfo.Text = "Počet dnů pro zobrazení ikony promoakce";
    // 
    // _nuDaysForGlobalActionIcon
    // 
    this._nuDaysForGlobalActionIcon.SetSelectOnEnter(true);
    this._nuDaysForGlobalActionIcon.SetDecimalPlaces(0);
    this._nuDaysForGlobalActionIcon.SetDisplayFormat(StringTable.Get(1764303869));
    this._nuDaysForGlobalActionIcon.SetEditFormat(StringTable.Get(1764303861));
    this._nuDaysForGlobalActionIcon.SetValue(new decimal(new int[] {
          1,
          0,
          0,
          0}));
    this._nuDaysForGlobalActionIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
    this._nuDaysForGlobalActionIcon.Location = new System.Drawing.Point(148, 20);
    this._nuDaysForGlobalActionIcon.SetMaximum(StringTable.Get(1764320673));
    this._nuDaysForGlobalActionIcon.SetMinimum(StringTable.Get(1764303628));
    this._nuDaysForGlobalActionIcon.Name = "_nuDaysForGlobalActionIcon";
    this._nuDaysForGlobalActionIcon.SetDefaultValue(new decimal(new int[] {
          1,
          0,
          0,
          0}));
    this._nuDaysForGlobalActionIcon.Size = new System.Drawing.Size(25, 23);
    this._nuDaysForGlobalActionIcon.TabIndex = 17;
    this._nuDaysForGlobalActionIcon.Text = StringTable.Get(1764303628);
    this._nuDaysForGlobalActionIcon.TextAlign = HorizontalAlignment.Right;
    // 
    // _cbDebtors
    // 
    this._cbDebtors.AutoSize = true;
    this._cbDebtors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
    this._cbDebtors.Location = new System.Drawing.Point(12, 72);
    this._cbDebtors.Name = "_cbDebtors";
    this._cbDebtors.Size = new System.Drawing.Size(134, 19);
    this._cbDebtors.TabIndex = 3;
    this._cbDebtors.Text = "Moji neplatiči";
    this._cbDebtors.UseVisualStyleBackColor = true;
    // 
    // _cbSalesReport
    // 
    this._cbSalesReport.AutoSize = true;
    this._cbSalesReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
    this._cbSalesReport.Location = new System.Drawing.Point(12, 48);
    this._cbSalesReport.Name = "_cbSalesReport";
    this._cbSalesReport.Size = new System.Drawing.Size(125, 19);
    this._cbSalesReport.TabIndex = 1;
    this._cbSalesReport.Text = "Tržby za den";
    this._cbSalesReport.UseVisualStyleBackColor = true;
    // 
    // _pnlHowToUseInfoDetails
    // 
    this._pnlHowToUseInfoDetails.BackColor = System.Drawing.Color.Wheat;
    this._pnlHowToUseInfoDetails.Controls.Add(this._lbHowToUseInfoDetailsText);
    this._pnlHowToUseInfoDetails.Controls.Add(this.lblRovnomernaMzda);
    this._pnlHowToUseInfoDetails.Dock = System.Windows.Forms.DockStyle.Bottom;
    this._pnlHowToUseInfoDetails.Location = new System.Drawing.Point(3, 204);
    this._pnlHowToUseInfoDetails.Name = "_pnlHowToUseInfoDetails";
    this._pnlHowToUseInfoDetails.Size = new System.Drawing.Size(523, 59);
    this._pnlHowToUseInfoDetails.TabIndex = 29;
    // 
    // _lbHowToUseInfoDetailsText
    // 
    this._lbHowToUseInfoDetailsText.Dock = System.Windows.Forms.DockStyle.Fill;
    this._lbHowToUseInfoDetailsText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
    this._lbHowToUseInfoDetailsText.Location = new System.Drawing.Point(40, 0);
    this._lbHowToUseInfoDetailsText.Name = "_lbHowToUseInfoDetailsText";
    this._lbHowToUseInfoDetailsText.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
    this._lbHowToUseInfoDetailsText.Size = new System.Drawing.Size(483, 59);
    this._lbHowToUseInfoDetailsText.TabIndex = 0;
    this._lbHowToUseInfoDetailsText.Text = "Vyplňuje se tak, že na filtrační kartě v seznamu Hodnoty zaškrtnete výrazy, které m" +
  "ají let v tabulce prvky.";
    // 
    // lblRovnomernaMzda
    // 
    this.lblRovnomernaMzda.AutoSize = true;
    this.lblRovnomernaMzda.Dock = System.Windows.Forms.DockStyle.Left;
    this.lblRovnomernaMzda.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
    this.lblRovnomernaMzda.ForeColor = System.Drawing.Color.SteelBlue;
    this.lblRovnomernaMzda.Location = new System.Drawing.Point(0, 0);
    this.lblRovnomernaMzda.Name = "lblRovnomernaMzda";
    this.lblRovnomernaMzda.Padding = new System.Windows.Forms.Padding(3, 5, 0, 0);
    this.lblRovnomernaMzda.Size = new System.Drawing.Size(40, 20);
    this.lblRovnomernaMzda.TabIndex = 15;
    this.lblRovnomernaMzda.Text = "Info:";
    // 
    // _gbDetails
    // 
    this._gbDetails.Controls.Add(this.label1);
    this._gbDetails.Controls.Add(this._cmbWhoInQuerySource);
    this._gbDetails.Controls.Add(this._lbUseWhichPricesinQuery);
    this._gbDetails.Controls.Add(this._cbGlobalActions);
    this._gbDetails.Controls.Add(this._cbTurnoverCustomers);
    this._gbDetails.Controls.Add(this.lblDmV);
    this._gbDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
    this._gbDetails.Location = new System.Drawing.Point(8, 12);
    this._gbDetails.Name = "_gbDetails";
    this._gbDetails.Size = new System.Drawing.Size(514, 77);
    this._gbDetails.TabIndex = 1;
    this._gbDetails.TabStop = false;
    this._gbDetails.Text = "Která upozornění zobrazovat";
    // 
    // label1
    // 
    this.label1.AutoSize = true;
    this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
    this.label1.Location = new System.Drawing.Point(177, 24);
    this.label1.Name = "label1";
    this.label1.Size = new System.Drawing.Size(52, 15);
    this.label1.TabIndex = 5;
    this.label1.Text = "s daní ode";
    // 
    // _lbUseWhichPricesinQuery
    // 
    this._lbUseWhichPricesinQuery.AutoSize = true;
    this._lbUseWhichPricesinQuery.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
    this._lbUseWhichPricesinQuery.Location = new System.Drawing.Point(12, 24);
    this._lbUseWhichPricesinQuery.Name = "_lbUseWhichPricesinQuery";
    this._lbUseWhichPricesinQuery.Size = new System.Drawing.Size(63, 15);
    this._lbUseWhichPricesinQuery.TabIndex = 3;
    this._lbUseWhichPricesinQuery.Text = "Ve prodeji";
    // 
    // _cmbWhoInQuerySource
    // 
    this._cmbWhoInQuerySource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this._cmbWhoInQuerySource.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
    this._cmbWhoInQuerySource.FormattingEnabled = true;
    this._cmbWhoInQuerySource.Items.AddRange(new object[] {
          "s daní",
          "bez daně"});
    this._cmbWhoInQuerySource.Location = new System.Drawing.Point(78, 20);
    this._cmbWhoInQuerySource.Name = "_cmbWhoInQuerySource";
    this._cmbWhoInQuerySource.Size = new System.Drawing.Size(91, 23);
    this._cmbWhoInQuerySource.TabIndex = 4;
    // 
    // _cbGlobalActions
    // 
    this._cbGlobalActions.AutoSize = true;
    this._cbGlobalActions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
    this._cbGlobalActions.Location = new System.Drawing.Point(381, 24);
    this._cbGlobalActions.Name = "_cbGlobalActions";
    this._cbGlobalActions.Size = new System.Drawing.Size(130, 19);
    this._cbGlobalActions.TabIndex = 2;
    this._cbGlobalActions.Text = "Celofiremní akce";
    this._cbGlobalActions.UseVisualStyleBackColor = true;
    // 
    // lblDmV
    // 
    this.lblDmV.AutoSize = true;
    this.lblDmV.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
    this.lblDmV.Location = new System.Drawing.Point(238, 24);
    this.lblDmV.Name = "lblDmV";
    this.lblDmV.Size = new System.Drawing.Size(125, 19);
    this.lblDmV.TabIndex = 0;
    this.lblDmV.Text = "Detail má faktur (DMV)";
    this.lblDmV.UseVisualStyleBackColor = true;
    // 
    // _cbTurnoverCustomers
    // 
    this._cbTurnoverCustomers.AutoSize = true;
    this._cbTurnoverCustomers.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
    this._cbTurnoverCustomers.Location = new System.Drawing.Point(238, 48);
    this._cbTurnoverCustomers.Name = "_cbTurnoverCustomers";
    this._cbTurnoverCustomers.Size = new System.Drawing.Size(134, 19);
    this._cbTurnoverCustomers.TabIndex = 1;
    this._cbTurnoverCustomers.Text = "Obrat odběratele";
    this._cbTurnoverCustomers.UseVisualStyleBackColor = true;
    // 
    // DashboardSettingsForm
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(537, 300);
    this.Controls.Add(this._tabDef);
    this.Controls.Add(this._ToolStrip);
    this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
    this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "GlobalActionsSettings";
    this.ShowInTaskbar = false;
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    this.Text = "MultiPriceBonus V2 - nastavení (17.08.2023)";
    this.Load += new System.EventHandler(this._GlobalActionsSettings_Load);
    this._ToolStrip.ResumeLayout(false);
    this._ToolStrip.PerformLayout();
    this._tabDef.ResumeLayout(false);
    this._tpMain.ResumeLayout(false);
    this._gbWarnings.ResumeLayout(false);
    this._gbWarnings.PerformLayout();
    this._pnlHowToUseInfoDetails.ResumeLayout(false);
    this._pnlHowToUseInfoDetails.PerformLayout();
    this._gbDetails.ResumeLayout(false);
    this._gbDetails.PerformLayout();
    this.ResumeLayout(false);
    this.PerformLayout();

	}
}
