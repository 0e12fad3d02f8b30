/// <summary>
/// Three accounting categories, numbered 0, 1 and 2 by declaration order.
/// </summary>
enum AccountingCategory
{
  Cost, Revenue, HospodarskyVysledek
}
