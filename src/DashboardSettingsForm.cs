/*
 * Edits a ReportSettings object handed in through SetOptions, which must be called before the form
 * loads because every transfer step dereferences it. On Load the options are copied into the
 * checkboxes, the combo box and the numeric box. Ok checks that each of two checkbox pairs has at
 * least one box ticked, writes all values back, saves, and closes with DialogResult.OK. Cancel
 * closes with DialogResult.Cancel and writes nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Summary description for DashboardSettingsForm.
/// </summary>
internal sealed partial class DashboardSettingsForm : System.Windows.Forms.Form
{
	private ReportSettings _ReportSettings;

	public DashboardSettingsForm()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
	}

	#region Accessors
	/// <summary>
	/// Vrátí referenci na ReportSettings objekt
	/// </summary>
	public ReportSettings GetOptions()
	{
		return _ReportSettings;
	}

	/// <summary>
	/// Umožní nastavit referenci na ReportSettings objekt
	/// </summary>
	public void SetOptions(ReportSettings options)
	{
		_ReportSettings = options;
	}

	#endregion

	#region Actions
	private void _btOk_Click(object sender, System.EventArgs e)
	{
		this._ToolStrip.Select();
		// If validation fails, DialogResult stays unset, so the dialog remains open for
		// correction.
		if (!_TransferDataToUserSettings())
			return;
		this.DialogResult=DialogResult.OK;
	}

	private void _btCancel_Click(object sender, System.EventArgs e)
	{
		_Close();
	}

	private void _Close()
	{
		this.DialogResult = DialogResult.Cancel;
	}

	private void _GlobalActionsSettings_Load(object sender, System.EventArgs e)
	{
	  bool isLoaded;
     // The result is ignored, and the transfer always returns true anyway.
     isLoaded = _TransferDataToWinForm();
	}

	private bool _TransferDataToWinForm()
	{
      // True selects index 1 and false selects index 0; saving reverses this, so only index 1
      // writes true.
      _cmbWhoInQuerySource.SelectedIndex = GetOptions().GetUseTaxBase() ? 1 : 0;
      lblDmV.Checked = GetOptions().GetIncludeDetails();
      _cbTurnoverCustomers.Checked = GetOptions().GetShowSummary();
      _cbGlobalActions.Checked = GetOptions().GetShowNames();
      _cbSalesReport.Checked = GetOptions().GetIncludeYearToDate();
      _cbDebtors.Checked = GetOptions().GetIncludePreviousYear();
      _nuDaysForGlobalActionIcon.SetValue(GetOptions().GetTopCount());
      _EnDisControlsOnLoad();
      return true;
    }

    private bool _TransferDataToUserSettings()
    {
      bool result = false;
      // Unless at least one box of this pair is ticked, a message is shown and nothing is written.
      if (lblDmV.Checked == false && _cbTurnoverCustomers.Checked == false)
      {
          GetOptions().GetHost().ShowMessage(StringTable.Get(1764339654), false);
          return result;
      }
      if (_cbSalesReport.Checked == false && _cbDebtors.Checked == false)
      {
          GetOptions().GetHost().ShowMessage(StringTable.Get(1764301815), false);
          return result;
      }

      GetOptions().SetUseTaxBase(_cmbWhoInQuerySource.SelectedIndex == 1);
      GetOptions().SetIncludeDetails(lblDmV.Checked);
      GetOptions().SetShowSummary(_cbTurnoverCustomers.Checked);
      GetOptions().SetShowNames(_cbGlobalActions.Checked);
      GetOptions().SetIncludeYearToDate(_cbSalesReport.Checked);
      GetOptions().SetIncludePreviousYear(_cbDebtors.Checked);
      GetOptions().SetTopCount((int)_nuDaysForGlobalActionIcon.GetValue());

      // A failed save only shows an error; the method still returns true, so the dialog closes
      // with OK.
      if (!GetOptions().SaveSettings())
          GetOptions().GetHost().ShowSaveError(GetOptions().GetProfileName(), false);


      result = true;
      return result;
    }

    private void _EnDisControlsOnLoad()
	{
	}
	#endregion

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
