/// <summary>
/// One cash register or bank account line of the cash and bank balance summary.
/// </summary>
internal sealed class CashBankRecord
{
    private string fccZkratka;
    private string fccPopis;
    private decimal fccCastka;
    private string fccMena;

    public string Zkratka { get { return this.fccZkratka; } set { this.fccZkratka = value; } }
    public string Popis { get { return this.fccPopis; } set { this.fccPopis = value; } }
    public decimal Castka { get { return this.fccCastka; } set { this.fccCastka = value; } }
    public string Mena { get { return this.fccMena; } set { this.fccMena = value; } }
}
