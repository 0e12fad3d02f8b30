using System;

/// <summary>
/// Header of one customer-turnover period: its dates, its total and largest customer amount, and a
/// note on customers left out.
/// </summary>
internal sealed class CustomerItem
{
    private int id;
    private int poradi;
    private string nazev;
    private bool pridatObdobiDoNazvu;
    private DateTime datumOd;
    private DateTime datumDo;
    private decimal celkem;
    private decimal nejvyssiCastka;
    private string poznamkaNaKonci;

    public int ID { get { return this.id; } set { this.id = value; } }
    public int Poradi { get { return this.poradi; } set { this.poradi = value; } }
    public string Nazev { get { return this.nazev; } set { this.nazev = value; } }
    public bool PridatObdobiDoNazvu { get { return this.pridatObdobiDoNazvu; } set { this.pridatObdobiDoNazvu = value; } }
    public DateTime DatumOd { get { return this.datumOd; } set { this.datumOd = value; } }
    public DateTime DatumDo { get { return this.datumDo; } set { this.datumDo = value; } }
    public decimal Celkem_DM { get { return this.celkem; } set { this.celkem = value; } }
    public decimal NejvyssiCastka_DM { get { return this.nejvyssiCastka; } set { this.nejvyssiCastka = value; } }
    public string PoznamkaNaKonci { get { return this.poznamkaNaKonci; } set { this.poznamkaNaKonci = value; } }
}
