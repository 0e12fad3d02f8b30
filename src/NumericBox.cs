using System;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// Text box holding a decimal value. Typed text is parsed when the box is left or the value is
/// read; text that does not parse, lies outside the minimum/maximum or is negative when that is
/// not allowed is refused, and the previous value is shown again. Empty text means the default
/// value. The designer code sets the value before the limits, so setting a value checks nothing.
/// </summary>
internal sealed class NumericBox : TextBox
{
    private decimal value;
    private decimal defaultValue;
    private int decimalPlaces;
    private bool allowNegative = true;
    private bool allowEmpty;
    private bool selectOnEnter;
    private string displayFormat;
    private string editFormat;
    private string minimumText;
    private string maximumText;
    // The text the box wrote itself; any other text was typed and is still to be parsed.
    private string shownText;
    private readonly NumberFormatInfo numberFormat = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();

    public decimal GetValue()
    {
        if (Text != shownText)
            Commit();
        return value;
    }

    public void SetValue(decimal newValue)
    {
        value = newValue;
        ShowValue(Focused ? editFormat : displayFormat, false);
    }

    public void SetDefaultValue(decimal newValue) { defaultValue = newValue; }
    public void SetDecimalPlaces(int places) { decimalPlaces = places; }
    public void SetAllowNegative(bool allow) { allowNegative = allow; }
    public void SetAllowEmpty(bool allow) { allowEmpty = allow; }
    public void SetSelectOnEnter(bool select) { selectOnEnter = select; }
    public void SetDisplayFormat(string format) { displayFormat = format; }
    public void SetEditFormat(string format) { editFormat = format; }
    public void SetDecimalSeparator(string separator) { numberFormat.NumberDecimalSeparator = separator; }
    // Limits are given as invariant text; text that does not parse sets no limit.
    public void SetMinimum(string text) { minimumText = text; }
    public void SetMaximum(string text) { maximumText = text; }

    protected override void OnEnter(EventArgs e)
    {
        base.OnEnter(e);
        if (Text == shownText)
            ShowValue(editFormat, Text.Length == 0);
        if (selectOnEnter)
            SelectAll();
    }

    protected override void OnLeave(EventArgs e)
    {
        Commit();
        base.OnLeave(e);
    }

    private void Commit()
    {
        string text = Text.Trim();
        decimal parsed;
        if (text.Length == 0)
            value = defaultValue;
        else if (decimal.TryParse(text, NumberStyles.Number, numberFormat, out parsed)
            && (allowNegative || parsed >= 0) && !Beyond(minimumText, parsed, -1) && !Beyond(maximumText, parsed, 1))
            value = Math.Round(parsed, decimalPlaces);
        ShowValue(displayFormat, text.Length == 0 && allowEmpty);
    }

    // True when limitText parses and number lies beyond it on the given side (-1 below, 1 above).
    private static bool Beyond(string limitText, decimal number, int side)
    {
        decimal limit;
        return decimal.TryParse(limitText, NumberStyles.Number, CultureInfo.InvariantCulture, out limit)
            && Math.Sign(decimal.Compare(number, limit)) == side;
    }

    private void ShowValue(string format, bool empty)
    {
        Text = empty ? string.Empty : value.ToString(string.IsNullOrEmpty(format) ? "F" + decimalPlaces : format, numberFormat);
        shownText = Text;
    }
}
