/// <summary>
/// Mutable data holder with four get/set properties, ParentID, Poradi, Nazev and Castka_DM. Each
/// property is backed by its own private field and does no validation or conversion.
/// </summary>
internal sealed class InvoiceItem
{
    private int parentId;
    private int poradi;
    private string nazev;
    private decimal castka;
    public int ParentID
    {
        get
        {
            return this.parentId;
        }
        set
        {
            this.parentId = value;
        }
    }
    public int Poradi
    {
        get
        {
            return this.poradi;
        }
        set
        {
            this.poradi = value;
        }
    }
    public string Nazev
    {
        get
        {
            return this.nazev;
        }
        set
        {
            this.nazev = value;
        }
    }
    public decimal Castka_DM
    {
        get
        {
            return this.castka;
        }
        set
        {
            this.castka = value;
        }
    }
}
