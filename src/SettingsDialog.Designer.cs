#pragma warning disable IDE0057, CC0105 // Prefer array/string slicing, Remove unnecessary 'const' modifier
sealed partial class SettingsDialog : System.Windows.Forms.Form {
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.ToolStrip toolStrip1;
	private System.Windows.Forms.ToolStripButton btnOK;
	private System.Windows.Forms.ToolStripButton btnCancel;
	private PageTabs tab;
	private System.Windows.Forms.TabPage TabPage1;
	private System.Windows.Forms.GroupBox GroupBox2;
	private System.Windows.Forms.Label Label3;
	private NumericBox udOdDatumu;
	private System.Windows.Forms.Label Label1;
	private NumericBox udPocetDni;
	private System.Windows.Forms.Label Label2;
	private System.Windows.Forms.CheckBox chkSobotyANedele;
	private System.Windows.Forms.Panel HhtPanel1;
	private System.Windows.Forms.Label Label4;
	private System.Windows.Forms.Label Label5;
	private System.Windows.Forms.GroupBox GroupBox1;
	private System.Windows.Forms.CheckBox chkUzivVyhledani;
	private NullableDatePicker dtPocatekDataVeSpolecnychUdajich;
	private System.Windows.Forms.CheckBox chkUdalostzPoslVyhled;
	private System.Windows.Forms.CheckBox chkUdalostiOdBasepack;
	private NumericBox udMaxPocetSkladoveUdalosti;
	private System.Windows.Forms.Label Label10;

	/// <summary>Clean up any resources being used.</summary>
	protected override void Dispose(bool disposing) {
		if (disposing && (this.components != null))	this.components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Metoda nevolat!!!
	/// </summary>
	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
		this.toolStrip1 = new System.Windows.Forms.ToolStrip();
		this.btnOK = new System.Windows.Forms.ToolStripButton();
		this.btnCancel = new System.Windows.Forms.ToolStripButton();
		this.tab = new PageTabs();
		this.TabPage1 = new System.Windows.Forms.TabPage();
		this.GroupBox2 = new System.Windows.Forms.GroupBox();
		this.chkUdalostiOdBasepack = new System.Windows.Forms.CheckBox();
		this.chkUdalostzPoslVyhled = new System.Windows.Forms.CheckBox();
		this.Label3 = new System.Windows.Forms.Label();
		this.udOdDatumu = new NumericBox();
		this.Label1 = new System.Windows.Forms.Label();
		this.udPocetDni = new NumericBox();
		this.Label2 = new System.Windows.Forms.Label();
		this.chkSobotyANedele = new System.Windows.Forms.CheckBox();
		this.HhtPanel1 = new System.Windows.Forms.Panel();
		this.Label4 = new System.Windows.Forms.Label();
		this.Label5 = new System.Windows.Forms.Label();
		this.GroupBox1 = new System.Windows.Forms.GroupBox();
		this.udMaxPocetSkladoveUdalosti = new NumericBox();
		this.Label10 = new System.Windows.Forms.Label();
		this.dtPocatekDataVeSpolecnychUdajich = new NullableDatePicker();
		this.chkUzivVyhledani = new System.Windows.Forms.CheckBox();
		this.toolStrip1.SuspendLayout();
		this.tab.SuspendLayout();
		this.TabPage1.SuspendLayout();
		this.GroupBox2.SuspendLayout();
		this.HhtPanel1.SuspendLayout();
		this.GroupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// toolStrip1
		// 
		this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
		this.btnOK,
		this.btnCancel});
		this.toolStrip1.Location = new System.Drawing.Point(0, 0);
		this.toolStrip1.Name = "toolStrip1";
		this.toolStrip1.Size = new System.Drawing.Size(537, 25);
		this.toolStrip1.TabIndex = 5;
		this.toolStrip1.Text = "toolStrip1";
		// 
		// btnOK
		// 
		this.btnOK.AutoToolTip = false;
		this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
		this.btnOK.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(57, 22);
		this.btnOK.Text = "    OK    ";
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		// 
		// btnCancel
		// 
		this.btnCancel.AutoToolTip = false;
		this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
		this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(62, 22);
		this.btnCancel.Text = "Storno";
		this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
		// 
		// tab
		// 
		this.tab.Controls.Add(this.TabPage1);
		this.tab.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tab.ItemSize = new System.Drawing.Size(65, 1);
		this.tab.Location = new System.Drawing.Point(0, 25);
		this.tab.Name = "tab";
		this.tab.SetSelectedIndex(0);
		this.tab.SetTabsVisible(false);
		this.tab.Size = new System.Drawing.Size(537, 299);
		this.tab.TabIndex = 6;
		// 
		// TabPage1
		// 
		this.TabPage1.BackColor = System.Drawing.SystemColors.Control;
		this.TabPage1.Controls.Add(this.GroupBox2);
		this.TabPage1.Controls.Add(this.HhtPanel1);
		this.TabPage1.Controls.Add(this.GroupBox1);
		this.TabPage1.Location = new System.Drawing.Point(4, 5);
		this.TabPage1.Name = "TabPage1";
		this.TabPage1.Padding = new System.Windows.Forms.Padding(3);
		this.TabPage1.Size = new System.Drawing.Size(529, 290);
		this.TabPage1.TabIndex = 0;
		this.TabPage1.Text = "TabPage1";
		// 
		// GroupBox2
		// 
		this.GroupBox2.Controls.Add(this.chkUdalostiOdBasepack);
		this.GroupBox2.Controls.Add(this.chkUdalostzPoslVyhled);
		this.GroupBox2.Controls.Add(this.Label3);
		this.GroupBox2.Controls.Add(this.udOdDatumu);
		this.GroupBox2.Controls.Add(this.Label1);
		this.GroupBox2.Controls.Add(this.udPocetDni);
		this.GroupBox2.Controls.Add(this.Label2);
		this.GroupBox2.Controls.Add(this.chkSobotyANedele);
		this.GroupBox2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
		this.GroupBox2.Location = new System.Drawing.Point(8, 71);
		this.GroupBox2.Name = "GroupBox2";
		this.GroupBox2.Size = new System.Drawing.Size(514, 148);
		this.GroupBox2.TabIndex = 30;
		this.GroupBox2.TabStop = false;
		this.GroupBox2.Text = "požadovaná data";
		// 
		// chkUdalostiOdBasepack
		// 
		this.chkUdalostiOdBasepack.AutoSize = true;
		this.chkUdalostiOdBasepack.Font = new System.Drawing.Font("Tahoma", 9F);
		this.chkUdalostiOdBasepack.Location = new System.Drawing.Point(12, 120);
		this.chkUdalostiOdBasepack.Name = "chkUdalostiOdBasepack";
		this.chkUdalostiOdBasepack.Size = new System.Drawing.Size(260, 19);
		this.chkUdalostiOdBasepack.TabIndex = 10;
		this.chkUdalostiOdBasepack.Text = "Události od TP (Basepack)";
		this.chkUdalostiOdBasepack.UseVisualStyleBackColor = true;
		// 
		// chkUdalostzPoslVyhled
		// 
		this.chkUdalostzPoslVyhled.AutoSize = true;
		this.chkUdalostzPoslVyhled.Font = new System.Drawing.Font("Tahoma", 9F);
		this.chkUdalostzPoslVyhled.Location = new System.Drawing.Point(12, 96);
		this.chkUdalostzPoslVyhled.Name = "chkUdalostzPoslVyhled";
		this.chkUdalostzPoslVyhled.Size = new System.Drawing.Size(219, 19);
		this.chkUdalostzPoslVyhled.TabIndex = 9;
		this.chkUdalostzPoslVyhled.Text = "Fulltext vyhledávaní";
		this.chkUdalostzPoslVyhled.UseVisualStyleBackColor = true;
		// 
		// Label3
		// 
		this.Label3.AutoSize = true;
		this.Label3.Font = new System.Drawing.Font("Tahoma", 9F);
		this.Label3.Location = new System.Drawing.Point(298, 72);
		this.Label3.Name = "Label3";
		this.Label3.Size = new System.Drawing.Size(15, 15);
		this.Label3.TabIndex = 8;
		this.Label3.Text = "...";
		// 
		// udOdDatumu
		// 
		this.udOdDatumu.SetAllowNegative(true);
		this.udOdDatumu.SetDecimalPlaces(2);
		this.udOdDatumu.SetDecimalSeparator(StringTable.Get(1764303869));
		this.udOdDatumu.SetDisplayFormat(StringTable.Get(1764303861));
		this.udOdDatumu.SetValue(new decimal(new int[] {
		0,
		0,
		0,
		131072}));
		this.udOdDatumu.Font = new System.Drawing.Font("Tahoma", 9F);
		this.udOdDatumu.Location = new System.Drawing.Point(246, 69);
		this.udOdDatumu.SetMaximum(StringTable.Get(1764321046));
		this.udOdDatumu.SetMinimum(StringTable.Get(1764303845));
		this.udOdDatumu.Name = "udOdDatumu";
		this.udOdDatumu.SetDefaultValue(new decimal(new int[] {
		0,
		0,
		0,
		131072}));
		this.udOdDatumu.Size = new System.Drawing.Size(49, 23);
		this.udOdDatumu.TabIndex = 7;
		this.udOdDatumu.Text = StringTable.Get(1764321114);
		this.udOdDatumu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		// 
		// Label1
		// 
		this.Label1.AutoSize = true;
		this.Label1.Font = new System.Drawing.Font("Tahoma", 9F);
		this.Label1.Location = new System.Drawing.Point(12, 72);
		this.Label1.Name = "Label1";
		this.Label1.Size = new System.Drawing.Size(225, 15);
		this.Label1.TabIndex = 6;
		this.Label1.Text = "maximalní počet údajů dokladů k načtení: ";
		// 
		// udPocetDni
		// 
		this.udPocetDni.SetAllowNegative(true);
		this.udPocetDni.SetDecimalPlaces(0);
		this.udPocetDni.SetDecimalSeparator(StringTable.Get(1764303869));
		this.udPocetDni.SetDisplayFormat(StringTable.Get(1764303861));
		this.udPocetDni.SetValue(new decimal(new int[] {
		0,
		0,
		0,
		0}));
		this.udPocetDni.Font = new System.Drawing.Font("Tahoma", 9F);
		this.udPocetDni.Location = new System.Drawing.Point(246, 45);
		this.udPocetDni.SetMaximum(StringTable.Get(1764321046));
		this.udPocetDni.SetMinimum(StringTable.Get(1764303845));
		this.udPocetDni.Name = "udPocetDni";
		this.udPocetDni.SetDefaultValue(new decimal(new int[] {
		0,
		0,
		0,
		0}));
		this.udPocetDni.Size = new System.Drawing.Size(49, 23);
		this.udPocetDni.TabIndex = 5;
		this.udPocetDni.Text = StringTable.Get(1764303845);
		this.udPocetDni.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		// 
		// Label2
		// 
		this.Label2.AutoSize = true;
		this.Label2.Font = new System.Drawing.Font("Tahoma", 9F);
		this.Label2.Location = new System.Drawing.Point(12, 48);
		this.Label2.Name = "Label2";
		this.Label2.Size = new System.Drawing.Size(231, 15);
		this.Label2.TabIndex = 4;
		this.Label2.Text = "načti úkoly v délce v pracovních dnech";
		// 
		// chkSobotyANedele
		// 
		this.chkSobotyANedele.AutoSize = true;
		this.chkSobotyANedele.Font = new System.Drawing.Font("Tahoma", 9F);
		this.chkSobotyANedele.Location = new System.Drawing.Point(12, 24);
		this.chkSobotyANedele.Name = "chkSobotyANedele";
		this.chkSobotyANedele.Size = new System.Drawing.Size(245, 19);
		this.chkSobotyANedele.TabIndex = 1;
		this.chkSobotyANedele.Text = "Počítat Soboty a Neděle";
		this.chkSobotyANedele.UseVisualStyleBackColor = true;
		// 
		// HhtPanel1
		// 
		this.HhtPanel1.BackColor = System.Drawing.Color.Wheat;
		this.HhtPanel1.Controls.Add(this.Label4);
		this.HhtPanel1.Controls.Add(this.Label5);
		this.HhtPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.HhtPanel1.Location = new System.Drawing.Point(3, 228);
		this.HhtPanel1.Name = "HhtPanel1";
		this.HhtPanel1.Size = new System.Drawing.Size(523, 59);
		this.HhtPanel1.TabIndex = 29;
		// 
		// Label4
		// 
		this.Label4.Dock = System.Windows.Forms.DockStyle.Fill;
		this.Label4.Font = new System.Drawing.Font("Tahoma", 9F);
		this.Label4.Location = new System.Drawing.Point(40, 0);
		this.Label4.Name = "Label4";
		this.Label4.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
		this.Label4.Size = new System.Drawing.Size(483, 59);
		this.Label4.TabIndex = 0;
		this.Label4.Text = "Nejdříve načti společné údaje";
		// 
		// Label5
		// 
		this.Label5.AutoSize = true;
		this.Label5.Dock = System.Windows.Forms.DockStyle.Left;
		this.Label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
		this.Label5.ForeColor = System.Drawing.Color.SteelBlue;
		this.Label5.Location = new System.Drawing.Point(0, 0);
		this.Label5.Name = "Label5";
		this.Label5.Padding = new System.Windows.Forms.Padding(3, 5, 0, 0);
		this.Label5.Size = new System.Drawing.Size(40, 20);
		this.Label5.TabIndex = 15;
		this.Label5.Text = StringTable.Get(1764296320);
		// 
		// GroupBox1
		// 
		this.GroupBox1.Controls.Add(this.udMaxPocetSkladoveUdalosti);
		this.GroupBox1.Controls.Add(this.Label10);
		this.GroupBox1.Controls.Add(this.dtPocatekDataVeSpolecnychUdajich);
		this.GroupBox1.Controls.Add(this.chkUzivVyhledani);
		this.GroupBox1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
		this.GroupBox1.Location = new System.Drawing.Point(8, 12);
		this.GroupBox1.Name = "GroupBox1";
		this.GroupBox1.Size = new System.Drawing.Size(514, 53);
		this.GroupBox1.TabIndex = 1;
		this.GroupBox1.TabStop = false;
		this.GroupBox1.Text = "Datum počátku načítaných společných údajů";
		// 
		// udMaxPocetSkladoveUdalosti
		// 
		this.udMaxPocetSkladoveUdalosti.SetAllowNegative(true);
		this.udMaxPocetSkladoveUdalosti.SetDecimalPlaces(0);
		this.udMaxPocetSkladoveUdalosti.SetDecimalSeparator(StringTable.Get(1764303869));
		this.udMaxPocetSkladoveUdalosti.SetDisplayFormat(StringTable.Get(1764303861));
		this.udMaxPocetSkladoveUdalosti.SetValue(new decimal(new int[] {
		1,
		0,
		0,
		0}));
		this.udMaxPocetSkladoveUdalosti.Font = new System.Drawing.Font("Tahoma", 9F);
		this.udMaxPocetSkladoveUdalosti.Location = new System.Drawing.Point(417, 20);
		this.udMaxPocetSkladoveUdalosti.SetMaximum(StringTable.Get(1764320673));
		this.udMaxPocetSkladoveUdalosti.SetMinimum(StringTable.Get(1764303628));
		this.udMaxPocetSkladoveUdalosti.Name = "udMaxPocetSkladoveUdalosti";
		this.udMaxPocetSkladoveUdalosti.SetDefaultValue(new decimal(new int[] {
		1,
		0,
		0,
		0}));
		this.udMaxPocetSkladoveUdalosti.Size = new System.Drawing.Size(25, 23);
		this.udMaxPocetSkladoveUdalosti.TabIndex = 19;
		this.udMaxPocetSkladoveUdalosti.Text = StringTable.Get(1764303628);
		this.udMaxPocetSkladoveUdalosti.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		// 
		// Label10
		// 
		this.Label10.AutoSize = true;
		this.Label10.Font = new System.Drawing.Font("Tahoma", 9F);
		this.Label10.Location = new System.Drawing.Point(281, 24);
		this.Label10.Name = "Label10";
		this.Label10.Size = new System.Drawing.Size(214, 15);
		this.Label10.TabIndex = 20;
		this.Label10.Text = "maximalní počet údajů skladů k načtení: ";
		// 
		// dtPocatekDataVeSpolecnychUdajich
		// 
		this.dtPocatekDataVeSpolecnychUdajich.Font = new System.Drawing.Font("Tahoma", 9F);
		this.dtPocatekDataVeSpolecnychUdajich.Format = System.Windows.Forms.DateTimePickerFormat.Short;
		this.dtPocatekDataVeSpolecnychUdajich.Location = new System.Drawing.Point(171, 21);
		this.dtPocatekDataVeSpolecnychUdajich.Name = "dtPocatekDataVeSpolecnychUdajich";
		this.dtPocatekDataVeSpolecnychUdajich.Size = new System.Drawing.Size(93, 23);
		this.dtPocatekDataVeSpolecnychUdajich.TabIndex = 1;
		this.dtPocatekDataVeSpolecnychUdajich.SetDateValue(new System.DateTime(2022, 6, 15, 12, 22, 32, 238));
		// 
		// chkUzivVyhledani
		// 
		this.chkUzivVyhledani.AutoSize = true;
		this.chkUzivVyhledani.Font = new System.Drawing.Font("Tahoma", 9F);
		this.chkUzivVyhledani.Location = new System.Drawing.Point(12, 24);
		this.chkUzivVyhledani.Name = "chkUzivVyhledani";
		this.chkUzivVyhledani.Size = new System.Drawing.Size(156, 19);
		this.chkUzivVyhledani.TabIndex = 0;
		this.chkUzivVyhledani.Text = "Užívat opakovane hledání";
		this.chkUzivVyhledani.UseVisualStyleBackColor = true;
		// 
		// SettingsDialog
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(537, 324);
		this.Controls.Add(this.tab);
		this.Controls.Add(this.toolStrip1);
		this.Font = new System.Drawing.Font("Tahoma", 9F);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("Icon")));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "SettingsDialog";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Průvodce načítání";
		this.Load += new System.EventHandler(this.SettingsDialog_Load);
		this.toolStrip1.ResumeLayout(false);
		this.toolStrip1.PerformLayout();
		this.tab.ResumeLayout(false);
		this.TabPage1.ResumeLayout(false);
		this.GroupBox2.ResumeLayout(false);
		this.GroupBox2.PerformLayout();
		this.HhtPanel1.ResumeLayout(false);
		this.HhtPanel1.PerformLayout();
		this.GroupBox1.ResumeLayout(false);
		this.GroupBox1.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
}
#pragma warning restore IDE0057, CC0105 // Prefer array/string slicing, Remove unnecessary 'const' modifier
