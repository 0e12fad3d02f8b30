using System;
using System.Data;
using System.Text.RegularExpressions;

/// <summary>
/// Evaluates a line item's formula over the balance rows of one month. A formula is a DataColumn
/// expression in which each [mask] stands for the summed amount of the accounts matching the mask:
/// 'x' matches any character and a shorter mask matches by prefix, so "[6xxxxx] - [5xxxxx]" and
/// "[6] - [5]" both give revenues minus costs.
/// </summary>
internal sealed class LedgerSheet
{
    private readonly DataTable table;
    private readonly int kind;
    private decimal[] quantities = new decimal[] { 0m };

    /// <param name="kind">Only rows of this kind are summed; 0 is the posted accounts, without
    /// the total and group rows ProfitLossReport adds over them.</param>
    public LedgerSheet(AppContext context, DataTable table, int kind)
    {
        this.table = table;
        this.kind = kind;
    }

    /// <summary>
    /// The last applied formula's value, at [0].
    /// </summary>
    public decimal[] Quantities()
    {
        return quantities;
    }

    /// <summary>
    /// Evaluates the formula for the month row rowId; false, keeping the last value, when the formula
    /// is empty, malformed, names anything but masks, or divides by zero.
    /// </summary>
    public bool Apply(string formula, Guid rowId)
    {
        DataTable sheet = new DataTable();
        try {
            foreach (Match match in Regex.Matches(formula, @"\[([^\]]+)\]")) {
                string mask = match.Groups[1].Value;
                if (!sheet.Columns.Contains(mask)) sheet.Columns.Add(mask, typeof(decimal)).DefaultValue = Sum(mask, rowId);
            }
            sheet.Columns.Add("=", typeof(decimal), formula);
            object value = sheet.Rows.Add()["="];
            if (!(value is decimal)) return false;
            quantities = new decimal[] { (decimal)value };
            return true;
        }
        catch (InvalidExpressionException) {
            return false;
        }
        catch (ArithmeticException) {
            return false;
        }
    }

    private decimal Sum(string mask, Guid rowId)
    {
        decimal sum = 0m;
        foreach (DataRow row in table.Rows) {
            string account = row[StringTable.iv(1764300559)].ToString();
            if ((Guid)row[StringTable.iv(1764300659)] != rowId || (int)row[StringTable.iv(1764300309)] != kind || account.Length < mask.Length) continue;
            bool matches = true;
            for (int i = 0; i < mask.Length; i++) matches &= char.ToLowerInvariant(mask[i]) == 'x' || mask[i] == account[i];
            if (matches) sum += (decimal)row[StringTable.iv(1764298875)];
        }
        return sum;
    }
}
