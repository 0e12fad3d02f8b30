/// <summary>
/// Implementuje položku s částkou.
/// </summary>
internal sealed class LineItem
{
    /// <summary>
    /// Systémové ID rodiče.
    /// </summary>
    private int parentId;
    /// <summary>
    /// Pořadí v seznamu.
    /// </summary>
    private int order;
    /// <summary>
    /// Název položky.
    /// </summary>
    private string name;
    /// <summary>
    /// Částka.
    /// </summary>
    private decimal amount;

    /// <summary>
    /// Systémové ID rodiče
    /// </summary>
    public int ParentID
    {
        get
        {
            return parentId;
        }
        set
        {
            parentId = value;
        }
    }

    /// <summary>
    /// Pořadí v seznamu.
    /// </summary>
    public int Poradi
    {
        get
        {
            // The order is not checked for uniqueness and defaults to 0.
            return order;
        }
        set
        {
            order = value;
        }
    }


    /// <summary>
    /// Název položky.
    /// </summary>
    public string Nazev
    {
        get { return name; }
        set { name = value; }
    }


    /// <summary>
    /// Částka.
    /// </summary>
    public decimal Castka
    {
        // The amount is stored as given, with no rounding or sign check.
        get { return amount; }
        set { amount = value; }
    }
}
