internal sealed class Posting
{
    private decimal amount;
    private string description;
    private Category2 category;
    private int quantity;
    public Posting(decimal castka, string kod, Category2 idCinnosti, int lzeAltTeplota)
    {
        this.Amount(castka);
        this.Description(kod);
        this.Category(idCinnosti);
        this.Quantity(lzeAltTeplota);
    }

    public decimal Amount()
    {
        return this.amount;
    }
    private void Amount(decimal value)
    {
        this.amount = value;
    }
    public string Description()
    {
        return this.description;
    }
    private void Description(string value)
    {
        this.description = value;
    }
    public Category2 Category()
    {
        return this.category;
    }
    private void Category(Category2 value)
    {
        this.category = value;
    }
    public int Quantity()
    {
        return this.quantity;
    }
    private void Quantity(int value)
    {
        this.quantity = value;
    }
}
