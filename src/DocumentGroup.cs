/// <summary>
/// Mutable holder for one document group's summary values: parent and order numbers, a name, a
/// remaining decimal total, a day count and a document count. Each property maps directly onto one
/// backing field with no validation. Unset ints stay zero and Nazev stays null.
/// </summary>
internal sealed class DocumentGroup
{
    private int fccParentID;
    private int fccPoradi;
    private string fccNazev;
    private decimal fccZbyvaUhraditCelkem;
    private int fccDnuPoSplatMax;
    private int fccPocetDokladu;
    
    public int ParentID { get { return this.fccParentID; } set { this.fccParentID = value; } }
    public int Poradi { get { return this.fccPoradi; } set { this.fccPoradi = value; } }
    public string Nazev { get { return this.fccNazev; } set { this.fccNazev = value; } }
    public decimal ZbyvaUhraditCelkem_DM { get { return this.fccZbyvaUhraditCelkem; } set { this.fccZbyvaUhraditCelkem = value; } }
    public int DnuPoSplatMax { get { return this.fccDnuPoSplatMax; } set { this.fccDnuPoSplatMax = value; } }
    public int PocetDokladu { get { return this.fccPocetDokladu; } set { this.fccPocetDokladu = value; } }
}
