using System;

/// <summary>
/// One invoice due to be paid: the company, the document, due date, symbol, account, amount and
/// currency.
/// </summary>
internal sealed class PaymentItem
{
    private int poradi;
    private string nazevFirmy;
    private string popisDokladu;
    private DateTime splatno;
    private string vs;
    private string cisloUctu;
    private decimal castka;
    private string mena;

    public int Poradi { get { return this.poradi; } set { this.poradi = value; } }
    public string NazevFirmy { get { return this.nazevFirmy; } set { this.nazevFirmy = value; } }
    public string PopisDokladu { get { return this.popisDokladu; } set { this.popisDokladu = value; } }
    public DateTime Splatno { get { return this.splatno; } set { this.splatno = value; } }
    public string VS { get { return this.vs; } set { this.vs = value; } }
    public string CisloUctu { get { return this.cisloUctu; } set { this.cisloUctu = value; } }
    public decimal Castka { get { return this.castka; } set { this.castka = value; } }
    public string Mena { get { return this.mena; } set { this.mena = value; } }
}
