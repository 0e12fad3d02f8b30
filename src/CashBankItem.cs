using System;

/// <summary>
/// Header of one section of the profit and loss report (year summary, chart or month list).
/// </summary>
internal sealed class CashBankItem
{
    private int fccID;
    private int fccPoradi;
    private string fccNazev;
    private bool fccZobrazitNazev;
    private bool fccPridatObdobiDoNazvu;
    private DateTime fccDatumOd;
    private DateTime fccDatumDo;
    private decimal fccNejvyssiAbsolutniZisk;
    private int fccTypSestavyID;
    private string fccVerticalGraphData;

    public int ID { get { return this.fccID; } set { this.fccID = value; } }
    public int Poradi { get { return this.fccPoradi; } set { this.fccPoradi = value; } }
    public string Nazev { get { return this.fccNazev; } set { this.fccNazev = value; } }
    public bool ZobrazitNazev { get { return this.fccZobrazitNazev; } set { this.fccZobrazitNazev = value; } }
    public bool PridatObdobiDoNazvu { get { return this.fccPridatObdobiDoNazvu; } set { this.fccPridatObdobiDoNazvu = value; } }
    public DateTime DatumOd { get { return this.fccDatumOd; } set { this.fccDatumOd = value; } }
    public DateTime DatumDo { get { return this.fccDatumDo; } set { this.fccDatumDo = value; } }
    public decimal NejvyssiAbsolutniZisk { get { return this.fccNejvyssiAbsolutniZisk; } set { this.fccNejvyssiAbsolutniZisk = value; } }
    public int TypSestavyID { get { return this.fccTypSestavyID; } set { this.fccTypSestavyID = value; } }
    public string VerticalGraphData { get { return this.fccVerticalGraphData; } set { this.fccVerticalGraphData = value; } }
}
