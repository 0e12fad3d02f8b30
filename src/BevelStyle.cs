/// <summary>
/// Whether a BevelPanel edge looks sunken (Lowered) or raised.
/// </summary>
public enum BevelStyle
{
    Lowered,
    Raised
}

/// <summary>
/// Which edges a BevelPanel draws; Spacer draws nothing at run time.
/// </summary>
public enum BevelType
{
    Box,
    Frame,
    TopLine,
    BottomLine,
    LeftLine,
    RightLine,
    Spacer
}
