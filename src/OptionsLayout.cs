using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Layout shared by the options forms built in code: a page under hidden tabs, an OK and
/// Cancel tool strip, and controls placed at fixed bounds.
/// </summary>
internal static class OptionsLayout
{
	public static TabPage Page(Form form, int height, EventHandler ok, EventHandler cancel) {
		var page = new TabPage { BackColor = SystemColors.Control, Padding = new Padding(3) };
		var tab = new PageTabs { Dock = DockStyle.Fill, ItemSize = new Size(65, 1) };
		tab.Controls.Add(page);
		form.AutoScaleDimensions = new SizeF(7F, 15F);
		form.AutoScaleMode = AutoScaleMode.Font;
		form.ClientSize = new Size(537, height);
		form.Controls.Add(tab);
		ToolBar(form, ok, cancel);
		form.Font = new Font("Tahoma", 9F);
		form.FormBorderStyle = FormBorderStyle.FixedSingle;
		form.MaximizeBox = false;
		form.MinimizeBox = false;
		form.ShowInTaskbar = false;
		form.StartPosition = FormStartPosition.CenterParent;
		return page;
	}

	/// <summary>Adds the OK and Cancel tool strip; its first button accepts, the second cancels.</summary>
	public static ToolStrip ToolBar(Form form, EventHandler ok, EventHandler cancel) {
		var toolStrip = new ToolStrip();
		toolStrip.Items.AddRange(new ToolStripItem[] { new ToolStripButton("OK", null, ok), new ToolStripButton("Cancel", null, cancel) });
		form.Controls.Add(toolStrip);
		return toolStrip;
	}

	public static NumericBox Number(int decimals) {
		var box = new NumericBox { TextAlign = HorizontalAlignment.Right };
		box.SetDecimalPlaces(decimals);
		box.SetAllowNegative(false);
		return box;
	}

	public static T Add<T>(Control parent, T control, int x, int y, int width, int height) where T : Control {
		control.SetBounds(x, y, width, height);
		control.TabIndex = parent.Controls.Count;
		parent.Controls.Add(control);
		return control;
	}
}
