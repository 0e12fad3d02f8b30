/*
 * Carries dashboard settings as a plain mutable property bag with no logic or validation: a
 * DateTime, several free-text strings and boolean flags, most of which switch individual dashboard
 * sections on or off.
 */
using System;

public sealed class DashboardSettings
{
    /// <summary>
    /// Holds DateTime.MinValue until set, because DateTime is a value type.
    /// </summary>
    public DateTime SyncDateTime { get; set; }
    public string NazevAgendy { get; set; }
    public string SymbolDomaciMeny { get; set; }
    public string TrzbaInfoText { get; set; }
    public string ObratOdberateleInfoText { get; set; }
    public bool TurnoverCustomers_UseCenyVcetneDPH { get; set; }
    public string DluznikInfoText { get; set; }
    public string VeritelInfoText { get; set; }
    public string SplatnaFakturaInfoText { get; set; }
    public string SplatnaFakturaPoznamkaNaKonci { get; set; }
    public string ZiskFirmyInfoText { get; set; }
    public bool CashBankStateEnabled { get; set; }
    public bool SalesReportEnabled { get; set; }
    public bool GlobalActionEnabled { get; set; }
    public bool TurnoverCustomersEnabled { get; set; }
    public bool DebtorsEnabled { get; set; }
    public bool CreditorsEnabled { get; set; }
    public bool InvoicesDueEnabled { get; set; }
    public bool CompanyProfitEnabled { get; set; }
}
