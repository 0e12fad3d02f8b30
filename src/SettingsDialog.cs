using System;
using System.Windows.Forms;
sealed partial class SettingsDialog : Form {
	private AgingReport2 fsParams;

	public SettingsDialog() {
		InitializeComponent();
	}

	public AgingReport2 GetSettings() {
		return fsParams;
	}

	public void SetSettings(AgingReport2 value) {
		fsParams = value;
	}

	private void btnOK_Click(object sender, EventArgs e) {
		Close_OK();
	}

	/// <summary>
	/// Moving focus to the tool strip first makes the focused editor commit its typed text, so the
	/// values read below are current.
	/// </summary>
	private void Close_OK() {
		toolStrip1.Select();
		// A false result keeps the dialog open; setting DialogResult on a modal form is what
		// closes it.
		if (fValidate() == false) return; // Save input value(s)
		DialogResult = DialogResult.OK; // close modal form
	}

	private void btnCancel_Click(object sender, EventArgs e) {
		Close_Cancel();
	}

	private void Close_Cancel() {
		DialogResult = DialogResult.Cancel; // close modal form
	}

	private void SettingsDialog_Load(object sender, EventArgs e) {
		fLoading();
	}

	/// <summary>
	///  Nacte data do prvku okna z promennych
	///  Load data into for form elements from variables 
	/// </summary>
	/// <returns>
	///  - <b>True</b>  : Nacteni bylo provedeno uspesne / Load process was successfuly
	///  - <b>False</b> : V prubehu volani doslo k chybe / An error occur during load
	/// </returns>
	private bool fLoading() {
		// Every value comes from the object given to SetSettings, so that must be called before
		// the form loads or this throws.
		chkUzivVyhledani.Checked = GetSettings().GetExportFlag();
		dtPocatekDataVeSpolecnychUdajich.SetDateValue(GetSettings().GetReportDate());
		chkSobotyANedele.Checked = GetSettings().GetIncludeCurrent();
		udPocetDni.SetValue(GetSettings().GetMaxDays());
		udOdDatumu.SetValue(GetSettings().GetMinimumBalance());
		// The label beside the balance box shows the session currency code, so the minimum balance
		// is read in that currency.
		Label3.Text = GetSettings().GetSession().GetDatabase().GetCurrency();
		chkUdalostzPoslVyhled.Checked = GetSettings().GetSkipFlagged();
		chkUdalostiOdBasepack.Checked = GetSettings().GetExcludeOnHold();
		udMaxPocetSkladoveUdalosti.SetValue(GetSettings().GetTopItemCount());
		return true;
	}

	/// <summary>
	///  Ulozi udaje z upravovanych prvku okna do promennych
	///  Save modified data into variables from form elements
	/// </summary>
	/// <returns>
	///  - <b>True</b>  : Operace byla provedena uspesne / Operation was successfuly
	///  - <b>False</b> : V prubehu volani doslo k chybe / An error occur during load
	/// </returns>
	private bool fValidate() {
		GetSettings().SetExportFlag(chkUzivVyhledani.Checked);
		GetSettings().SetReportDate(dtPocatekDataVeSpolecnychUdajich.GetDateValue());
		GetSettings().SetIncludeCurrent(chkSobotyANedele.Checked);
		// The cast drops any fraction; the box is set to zero decimals, so only whole days reach
		// the settings.
		GetSettings().SetMaxDays((int)udPocetDni.GetValue());
		GetSettings().SetMinimumBalance(udOdDatumu.GetValue());
		GetSettings().SetSkipFlagged(chkUdalostzPoslVyhled.Checked);
		GetSettings().SetExcludeOnHold(chkUdalostiOdBasepack.Checked);
		GetSettings().SetTopItemCount((int)udMaxPocetSkladoveUdalosti.GetValue());
		// A failed save is reported with the footer text but still returns true, so the dialog
		// closes anyway.
		if (!GetSettings().SaveSettings()) GetSettings().GetSession().ShowMessage(GetSettings().GetErrorText(), false);
		return true;
	}
}
