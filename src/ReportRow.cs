/// <summary>
/// One row of the profit and loss report: a year's totals or one month's costs, revenues and profit.
/// </summary>
internal sealed class ReportRow
{
    private int fccID;
    private int fccParentID;
    private int fccPoradi;
    private string fccNazev;
    private decimal fccNaklady;
    private decimal fccVynosy;
    private decimal fccZisk;

    public int ID { get { return this.fccID; } set { this.fccID = value; } }
    public int ParentID { get { return this.fccParentID; } set { this.fccParentID = value; } }
    public int Poradi { get { return this.fccPoradi; } set { this.fccPoradi = value; } }
    public string Nazev { get { return this.fccNazev; } set { this.fccNazev = value; } }
    public decimal Naklady { get { return this.fccNaklady; } set { this.fccNaklady = value; } }
    public decimal Vynosy { get { return this.fccVynosy; } set { this.fccVynosy = value; } }
    public decimal Zisk { get { return this.fccZisk; } set { this.fccZisk = value; } }
}
