using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Options of the creditors report (AgingReport), laid out like SettingsDialog. Its captions are
/// hidden strings, so the controls carry no text; only the OK and Cancel buttons are named.
/// </summary>
internal sealed class SettingsForm3 : Form {
	private AgingReport report;
	private CheckBox chkIncludeTotals;
	private NullableDatePicker dtReportDate;
	private NumericBox udTopItemCount;
	private CheckBox chkIncludeNotDue;
	private NumericBox udDaysLimit;
	private NumericBox udThreshold;
	private Label lblCurrency;
	private CheckBox chkIncludeBlocked;
	private CheckBox chkIncludeAdvances;

	public SettingsForm3() {
		InitializeComponent();
	}

	public void Settings(AgingReport value) {
		report = value;
	}

	private void SettingsForm3_Load(object sender, EventArgs e) {
		chkIncludeTotals.Checked = report.GetIncludeTotals();
		dtReportDate.SetDateValue(report.GetReportDate());
		udTopItemCount.SetValue(report.GetTopItemCount());
		chkIncludeNotDue.Checked = report.GetIncludeNotDue();
		udDaysLimit.SetValue(report.GetDaysLimit());
		udThreshold.SetValue(report.GetThreshold());
		lblCurrency.Text = report.GetSession().GetDatabase().GetCurrency();
		chkIncludeBlocked.Checked = report.GetIncludeBlocked();
		chkIncludeAdvances.Checked = report.GetIncludeAdvances();
	}

	private void btnOK_Click(object sender, EventArgs e) {
		report.SetIncludeTotals(chkIncludeTotals.Checked);
		report.SetReportDate(dtReportDate.GetDateValue());
		report.SetTopItemCount((int)udTopItemCount.GetValue());
		report.SetIncludeNotDue(chkIncludeNotDue.Checked);
		report.SetDaysLimit((int)udDaysLimit.GetValue());
		report.SetThreshold(udThreshold.GetValue());
		report.SetIncludeBlocked(chkIncludeBlocked.Checked);
		report.SetIncludeAdvances(chkIncludeAdvances.Checked);
		DialogResult = DialogResult.OK;
	}

	private void btnCancel_Click(object sender, EventArgs e) {
		DialogResult = DialogResult.Cancel;
	}

	private void InitializeComponent() {
		var page = OptionsLayout.Page(this, 260, btnOK_Click, btnCancel_Click);
		var group1 = OptionsLayout.Add(page, new GroupBox(), 8, 12, 514, 53);
		var group2 = OptionsLayout.Add(page, new GroupBox(), 8, 71, 514, 148);
		chkIncludeTotals = OptionsLayout.Add(group1, new CheckBox(), 12, 24, 20, 19);
		dtReportDate = OptionsLayout.Add(group1, new NullableDatePicker { Format = DateTimePickerFormat.Short }, 171, 21, 93, 23);
		udTopItemCount = OptionsLayout.Add(group1, OptionsLayout.Number(0), 417, 20, 40, 23);
		chkIncludeNotDue = OptionsLayout.Add(group2, new CheckBox(), 12, 24, 20, 19);
		udDaysLimit = OptionsLayout.Add(group2, OptionsLayout.Number(0), 246, 45, 49, 23);
		udThreshold = OptionsLayout.Add(group2, OptionsLayout.Number(2), 246, 69, 80, 23);
		lblCurrency = OptionsLayout.Add(group2, new Label { AutoSize = true }, 330, 72, 40, 15);
		chkIncludeBlocked = OptionsLayout.Add(group2, new CheckBox(), 12, 96, 20, 19);
		chkIncludeAdvances = OptionsLayout.Add(group2, new CheckBox(), 12, 120, 20, 19);
		Load += SettingsForm3_Load;
	}
}
