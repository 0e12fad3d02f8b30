using System;

/// <summary>
/// Splits an amount into net, tax and gross at a percentage rate and returns the requested part.
/// </summary>
internal static class AmountMath
{
    /// <summary>
    /// Fixes rounding at two decimal places.
    /// </summary>
    public static Decimal ComputeRounded(Decimal amount,
                                         Mode amountType,
                                         decimal rate,
                                         Mode outputType,
                                         Boolean isTvaSpecificCase)
    {
        return ComputeSplit(amount, amountType, rate, outputType, 2, isTvaSpecificCase);
    }
    public static Decimal ComputeSplit(Decimal amount,
                                       Mode amountType,
                                       decimal rate,
                                       Mode outputType,
                                       Int32 roundingPrecision,
                                       Boolean isTvaSpecificCase)
    {
        Decimal result = 0;
        Decimal rateFactor, netAmount, taxAmount, grossAmount;
        rateFactor = 0;
        netAmount = 0;
        taxAmount = 0;
        grossAmount = 0;
        if (amountType == Mode.GrossSpecial)
        {
            if (!isTvaSpecificCase)
            {
                // For this case the rate becomes the tax share of a gross amount, rounded to four
                // places: 20 gives 20/120 = 0.1667.
                rateFactor = rate / (rate + 100);
                rateFactor =
                    Math.Round(rateFactor, 4, MidpointRounding.AwayFromZero);
            }
            else
            {
                rateFactor = rate / 100;
            }
        }
        else
        {
            rateFactor = rate / 100;
        }
        switch (amountType)
        {
            case Mode.Net:
                netAmount = amount;
                taxAmount =
                    Math.Round(amount * rateFactor, roundingPrecision, MidpointRounding.AwayFromZero);
                grossAmount =
                    netAmount + taxAmount;
                break;
            case Mode.Gross:
            case Mode.GrossSpecial:
                // Tax is taken straight from gross with the rounded share: gross 120 at 20 gives
                // tax 20.00 (120 × 0.1667 = 20.004) and net 100.00.
                if ((amountType == Mode.GrossSpecial) && !isTvaSpecificCase)
                {
                    grossAmount = amount;
                    taxAmount = Math.Round(amount * rateFactor, roundingPrecision, MidpointRounding.AwayFromZero);
                    netAmount = grossAmount - taxAmount;
                }
                else
                {
                    grossAmount = amount;
                    // Net is gross divided by one plus the rate, and tax is the remainder, so net
                    // plus tax always equals gross exactly: 121 at 21 gives net 100.00, tax 21.00.
                    netAmount = Math.Round(amount / (rateFactor + 1), roundingPrecision, MidpointRounding.AwayFromZero);
                    taxAmount = grossAmount - netAmount;
                }
                break;
            case Mode.Tax:
                // From a tax amount alone, net and gross stay zero, so asking for them returns 0.
                taxAmount = amount;
                break;
            case Mode.Exempt:
                netAmount = amount;
                taxAmount = 0;
                grossAmount = amount;
                break;
        }
        switch (outputType)
        {
            case Mode.Net:
            // Exempt output returns net, which for exempt input equals gross.
            case Mode.Exempt:
                result = netAmount;
                break;
            case Mode.Gross:
            case Mode.GrossSpecial:
                result = grossAmount;
                break;
            case Mode.Tax:
                result = taxAmount;
                break;
        }
        return result;
    }
    public static String DescribeMode(Mode type)
    {
        switch (type)
        {
            case Mode.Net:
                return StringTable.iv(1764309796);
            case Mode.Gross:
            case Mode.GrossSpecial:
                return StringTable.iv(1764309873);
            case Mode.Tax:
                return StringTable.iv(1764309842);
            case Mode.Exempt:
                return StringTable.iv(1764309824);
        }
        return string.Empty;
    }
}
