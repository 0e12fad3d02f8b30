/// <summary>
/// Kind of a parent row ProfitLossReport adds over account rows; account rows themselves keep 0.
/// </summary>
enum AllocationKind
{
    Total = 1, Group = 2, Synthetic = 3
}
