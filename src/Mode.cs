/// <summary>
/// How an amount is priced for AmountMath; ReportGenerator casts a stored code to it.
/// </summary>
internal enum Mode
{
    Net,
    Gross,
    GrossSpecial,
    Tax,
    Exempt
}
