using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Color table that gives tool strips and menus flat blue highlights.
/// </summary>
internal sealed class BlueColorTable : ProfessionalColorTable
{
    /// <summary>
    /// Begin, middle and end share one color, so selected buttons show no visible gradient.
    /// </summary>
    public override Color ButtonSelectedGradientBegin
    {
        get
        {
            return Color.FromArgb(109, 158, 199);
        }
    }
    public override Color ButtonSelectedGradientMiddle
    {
        get
        {
            return Color.FromArgb(109, 158, 199);
        }
    }
    public override Color ButtonSelectedGradientEnd
    {
        get
        {
            return Color.FromArgb(109, 158, 199);
        }
    }
    public override Color ButtonSelectedBorder
    {
        get
        {
            return Color.FromArgb(109, 158, 199);
        }
    }
    public override Color ButtonPressedGradientBegin
    {
        get
        {
            return Color.FromArgb(158, 191, 218);
        }
    }
    public override Color ButtonPressedGradientEnd
    {
        get
        {
            return Color.FromArgb(158, 191, 218);
        }
    }
    public override Color ToolStripDropDownBackground
    {
        get
        {
            return Color.SteelBlue;
        }
    }
    /// <summary>
    /// Menu selection and border reuse ButtonSelectedBorder, so changing that override also changes
    /// menu highlighting.
    /// </summary>
    public override Color MenuItemSelected
    {
        get
        {
            return this.ButtonSelectedBorder;
        }
    }
    public override Color MenuItemBorder
    {
        get
        {
            return this.ButtonSelectedBorder;
        }
    }
    public override Color MenuItemPressedGradientBegin
    {
        get
        {
            return System.Drawing.Color.SteelBlue;
        }
    }
    public override Color MenuItemPressedGradientMiddle
    {
        get
        {
            return System.Drawing.Color.SteelBlue;
        }
    }
    public override Color MenuItemPressedGradientEnd
    {
        get
        {
            return System.Drawing.Color.SteelBlue;
        }
    }
    /// <summary>
    /// Dark and light separators use the same near-white color, which makes separators almost
    /// invisible.
    /// </summary>
    public override Color SeparatorDark
    {
        get
        {
            return Color.FromArgb(248, 248, 248);
        }
    }
    public override Color SeparatorLight
    {
        get
        {
            return Color.FromArgb(248, 248, 248);
        }
    }
}
