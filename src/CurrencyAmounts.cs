/// <summary>
/// Holds a currency code and three decimal amounts. Each property reads or writes its own backing
/// field with no checks, and no setter derives CastkaCelkem from CastkaUcet and CastkaHotovost.
/// </summary>
internal sealed class CurrencyAmounts
{
    private string fccMena;
    private decimal ficCastkaUcet;
    private decimal fccCastkaHotovost;
    private decimal fccCastkaCelkem;

    public string Mena { get { return this.fccMena; } set { this.fccMena = value; } }
    public decimal CastkaUcet { get { return this.ficCastkaUcet; } set { this.ficCastkaUcet = value; } }
    public decimal CastkaHotovost { get { return this.fccCastkaHotovost; } set { this.fccCastkaHotovost = value; } }
    public decimal CastkaCelkem { get { return this.fccCastkaCelkem; } set { this.fccCastkaCelkem = value; } }


}
