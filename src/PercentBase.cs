/// <summary>
/// What a profit percentage is taken against.
/// </summary>
enum PercentBase
{
    Costs
}
