/// <summary>
/// Holds a rate, a description, a Category2 value and an integer rate code. The constructor routes
/// each argument through a private setter method and only the getter methods are public, so the
/// values cannot be changed from outside the class after construction.
/// </summary>
internal sealed class Posting
{
    private decimal rate;
    private string description;
    private Category2 category;
    private int rateCode;
    public Posting(decimal rate, string description, Category2 category, int rateCode)
    {
        this.Rate(rate);
        this.Description(description);
        this.Category(category);
        this.RateCode(rateCode);
    }

    public decimal Rate()
    {
        return this.rate;
    }
    private void Rate(decimal value)
    {
        this.rate = value;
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
    public int RateCode()
    {
        return this.rateCode;
    }
    private void RateCode(int value)
    {
        this.rateCode = value;
    }
}
