using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Tab control whose page headers are hidden (flat one-pixel headers) until SetTabsVisible(true);
/// the forms switch its pages from code. Several setter names mean the same operation.
/// </summary>
internal sealed class PageTabs : TabControl
{
    public PageTabs()
    {
        SetTabsVisible(false);
    }

    public void SetSelectedIndex(int index) { SelectedIndex = index; }

    public void SetTabsVisible(bool visible)
    {
        Appearance = visible ? TabAppearance.Normal : TabAppearance.FlatButtons;
        SizeMode = visible ? TabSizeMode.Normal : TabSizeMode.Fixed;
        ItemSize = visible ? Size.Empty : new Size(0, 1);
    }

    public void SetTabStop(bool value) { TabStop = value; }
    public void SetShowToolTips(bool value) { ShowToolTips = value; }
}
