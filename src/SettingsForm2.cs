using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Options of the invoices-to-pay report (PaymentSettings), laid out like SettingsDialog. Its
/// captions are hidden strings, so the controls carry no text; only OK and Cancel are named.
/// </summary>
internal sealed class SettingsForm2 : Form {
	private PaymentSettings settings;
	private CheckBox chkMarkAsPaid;
	private NullableDatePicker dtPaymentDate;
	private NumericBox udPaymentAmount;
	private Label lblCurrency;
	private CheckBox chkFilterByDate;
	private NumericBox udDueDays;
	private CheckBox chkIgnoreUnpaid;
	private CheckBox chkIgnoreCredited;
	private CheckBox chkShowSymbols;

	public SettingsForm2() {
		InitializeComponent();
	}

	public void SetSettings(PaymentSettings value) {
		settings = value;
	}

	private void SettingsForm2_Load(object sender, EventArgs e) {
		chkMarkAsPaid.Checked = settings.GetMarkAsPaid();
		dtPaymentDate.SetDateValue(settings.GetPaymentDate());
		udPaymentAmount.SetValue(settings.GetPaymentAmount());
		lblCurrency.Text = settings.GetCompany().GetDatabase().GetCurrency();
		chkFilterByDate.Checked = settings.GetFilterByDate();
		udDueDays.SetValue(settings.GetDueDays());
		chkIgnoreUnpaid.Checked = settings.GetIgnoreUnpaid();
		chkIgnoreCredited.Checked = settings.GetIgnoreCredited();
		chkShowSymbols.Checked = settings.GetShowSymbols();
	}

	private void btnOK_Click(object sender, EventArgs e) {
		settings.SetMarkAsPaid(chkMarkAsPaid.Checked);
		settings.SetPaymentDate(dtPaymentDate.GetDateValue());
		settings.SetPaymentAmount(udPaymentAmount.GetValue());
		settings.SetFilterByDate(chkFilterByDate.Checked);
		settings.SetDueDays((int)udDueDays.GetValue());
		settings.SetIgnoreUnpaid(chkIgnoreUnpaid.Checked);
		settings.SetIgnoreCredited(chkIgnoreCredited.Checked);
		settings.SetShowSymbols(chkShowSymbols.Checked);
		DialogResult = DialogResult.OK;
	}

	private void btnCancel_Click(object sender, EventArgs e) {
		DialogResult = DialogResult.Cancel;
	}

	private void InitializeComponent() {
		var page = OptionsLayout.Page(this, 236, btnOK_Click, btnCancel_Click);
		var group1 = OptionsLayout.Add(page, new GroupBox(), 8, 12, 514, 53);
		var group2 = OptionsLayout.Add(page, new GroupBox(), 8, 71, 514, 124);
		chkMarkAsPaid = OptionsLayout.Add(group1, new CheckBox(), 12, 24, 20, 19);
		dtPaymentDate = OptionsLayout.Add(group1, new NullableDatePicker { Format = DateTimePickerFormat.Short }, 171, 21, 93, 23);
		udPaymentAmount = OptionsLayout.Add(group1, OptionsLayout.Number(2), 330, 20, 80, 23);
		lblCurrency = OptionsLayout.Add(group1, new Label { AutoSize = true }, 414, 24, 40, 15);
		chkFilterByDate = OptionsLayout.Add(group2, new CheckBox(), 12, 24, 20, 19);
		udDueDays = OptionsLayout.Add(group2, OptionsLayout.Number(0), 246, 21, 49, 23);
		chkIgnoreUnpaid = OptionsLayout.Add(group2, new CheckBox(), 12, 48, 20, 19);
		chkIgnoreCredited = OptionsLayout.Add(group2, new CheckBox(), 12, 72, 20, 19);
		chkShowSymbols = OptionsLayout.Add(group2, new CheckBox(), 12, 96, 20, 19);
		Load += SettingsForm2_Load;
	}
}
