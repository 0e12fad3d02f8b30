/*
 * Edits a DueInvoiceSync object in a fixed-size dialog with eight menu-bar check boxes, six
 * tool-bar check boxes and one numeric box. The caller hands the object in through
 * CurrentSettings(value) before showing the form, and the Load handler copies its flags and number
 * into the controls. The update button checks that each bar group keeps a checked item, writes
 * every control back, may ask the owner to move the folder, and sets DialogResult to OK. The close
 * button sets Cancel without writing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

/// <summary>
/// ツールオプション設定画面のフォームを表します。
/// </summary>
internal sealed class SettingsForm4 : Form
{

  #region C o n s t r u c t o r   &   D e c o n s t r u c t o r

	private System.ComponentModel.IContainer components = null;					// コンポーネント
	private System.Windows.Forms.ToolStrip toolStrip;							// ツールバー
	private System.Windows.Forms.ToolStripButton updateButton;					// ツールバー[更新]
	private System.Windows.Forms.ToolStripButton closeButton;					// ツールバー[閉じる]
	private PageTabs tabs;														// タブ
	private System.Windows.Forms.TabPage tabPage;								// ツールオプション設定
	private System.Windows.Forms.GroupBox toolBarGroup;							// ﾂｰﾙﾊﾞｰ
	private System.Windows.Forms.CheckBox toolBarCheck3;
	private System.Windows.Forms.CheckBox toolBarCheck2;
	private System.Windows.Forms.CheckBox toolBarCheck1;
	private System.Windows.Forms.CheckBox toolBarCheck0;
	private System.Windows.Forms.Panel infoPanel;								// パネル
	private System.Windows.Forms.Label infoLabel;								// 説明
	private System.Windows.Forms.Label infoTitleLabel;							// 説明
	private System.Windows.Forms.GroupBox menuBarGroup;							// ﾒﾆｭｰﾊﾞｰ
	private System.Windows.Forms.CheckBox menuBarCheck1;
	private System.Windows.Forms.CheckBox menuBarCheck0;
	private System.Windows.Forms.CheckBox menuBarCheck4;
	private System.Windows.Forms.CheckBox menuBarCheck3;
	private System.Windows.Forms.CheckBox menuBarCheck2;
	private System.Windows.Forms.CheckBox toolBarCheck5;
	private System.Windows.Forms.CheckBox toolBarCheck4;
	private System.Windows.Forms.CheckBox menuBarCheck7;
	private System.Windows.Forms.CheckBox menuBarCheck6;
	private System.Windows.Forms.CheckBox menuBarCheck5;
	private NumericBox numberBox;												// 数値入力
	private Label numberNoteLabel;												// 注記

  #endregion	// C o n s t r u c t o r   &   D e c o n s t r u c t o r
  #region P u b l i c   M e t h o d

  /// <summary>
  /// インスタンスを生成します。
  /// </summary>
  public SettingsForm4()
  {
	  // This only builds the controls; values are shown later by the Load handler. Settings must
	  // therefore be set before the form is displayed, or ShowSettings dereferences null.
	  InitializeComponent();
  }

  /// <summary>
  /// 入力データを表します。
  /// </summary>
  public DueInvoiceSync CurrentSettings()
  {
	  // StoreSettings writes its changes through the object returned here rather than replacing
	  // it.
	  return settings;
  }
  /// <summary>
  /// 入力データを表します。
  /// </summary>
  public void CurrentSettings(DueInvoiceSync value)
  {
	  settings = value;
  }

  #endregion	// P u b l i c   M e t h o d
  #region P r i v a t e   P r o p e r t y

  /// <summary>
  /// Stays null until CurrentSettings(value) is called.
  /// </summary>
  DueInvoiceSync settings;

  #endregion	// P r i v a t e   P r o p e r t y
  #region E v e n t _ P r i v a t e

  // 終了要求

  private void UpdateButton_Click(object sender, System.EventArgs e)
  {
	  Accept();
  }
  private void Accept()
  {

	  // Moving focus to the tool strip takes it off numberBox, so a value still being typed is
	  // committed before StoreSettings reads it.
	  toolStrip.Select();	// 編集項目を確定してから終了

	  // When a check fails, DialogResult stays unset, so the dialog remains open for correction.
	  if (StoreSettings() == false)		// 入力情報を用いて呼び出し元に戻り値を格納
	  {
		  return;
	  }

	  // Assigning DialogResult on a modal form closes it and returns this value to the caller.
	  DialogResult = DialogResult.OK;
  }

  // 中断要求

  private void CloseButton_Click(object sender, EventArgs e)
  {
	  Cancel();
  }

  private void Cancel()
  {
	  // Nothing is written back, so the settings object keeps the values it had on entry.
	  DialogResult = DialogResult.Cancel;
  }

  // 初期化処理

  private void SettingsForm4_Load(object sender, EventArgs e)
  {
	  // Load runs before the form is first shown, which is why the constructor needs no settings.
	  ShowSettings();		// 入力データを表示
  }

  // 入力データを表示

  private bool ShowSettings()
  {
	  // Each control is filled from the matching getter; StoreSettings writes them back through
	  // the same-named setters.
	  menuBarCheck0.Checked = CurrentSettings().MenuBarItem0();
	  menuBarCheck2.Checked = CurrentSettings().MenuBarItem2();
	  menuBarCheck3.Checked = CurrentSettings().MenuBarItem3();
	  menuBarCheck4.Checked = CurrentSettings().MenuBarItem4();
	  menuBarCheck1.Checked = CurrentSettings().MenuBarItem1();
	  menuBarCheck5.Checked = CurrentSettings().MenuBarItem5();
	  menuBarCheck6.Checked = CurrentSettings().MenuBarItem6();
	  menuBarCheck7.Checked = CurrentSettings().MenuBarItem7();
	  toolBarCheck0.Checked = CurrentSettings().ToolBarItem0();
	  toolBarCheck2.Checked = CurrentSettings().ToolBarItem2();
	  toolBarCheck4.Checked = CurrentSettings().ToolBarItem4();
	  toolBarCheck1.Checked = CurrentSettings().ToolBarItem1();
	  toolBarCheck3.Checked = CurrentSettings().ToolBarItem3();
	  toolBarCheck5.Checked = CurrentSettings().ToolBarItem5();
	  numberBox.SetValue(CurrentSettings().NumberSetting());

	  Initialize();

	  return true;
  }

  // 入力情報を呼び出し元に返戻

  private bool StoreSettings()
  {
	  // Returns false and writes nothing back when a bar would be left with no items, so the
	  // settings object is changed only after both checks pass.
	  // menuBarCheck7 is left out of this check, so it alone cannot satisfy the at-least-one rule
	  // for the menu bar.
	  if (menuBarCheck0.Checked == false && menuBarCheck2.Checked == false && menuBarCheck3.Checked == false && menuBarCheck4.Checked == false && menuBarCheck1.Checked == false && menuBarCheck5.Checked == false && menuBarCheck6.Checked == false)
	  {
		  // The menu check runs first, so when both groups are empty only the menu message is
		  // shown.
		  CurrentSettings().Owner().ShowMessage(StringTable.Get(1764312010), false);
		  return false;
	  }
	  if (toolBarCheck0.Checked == false && toolBarCheck2.Checked == false && toolBarCheck4.Checked == false && toolBarCheck1.Checked == false && toolBarCheck3.Checked == false && toolBarCheck5.Checked == false)
	  {
		  CurrentSettings().Owner().ShowMessage(StringTable.Get(1764311871), false);
		  return false;
	  }

	  CurrentSettings().MenuBarItem0(menuBarCheck0.Checked);
	  CurrentSettings().MenuBarItem2(menuBarCheck2.Checked);
	  CurrentSettings().MenuBarItem3(menuBarCheck3.Checked);
	  CurrentSettings().MenuBarItem4(menuBarCheck4.Checked);
	  CurrentSettings().MenuBarItem1(menuBarCheck1.Checked);
	  CurrentSettings().MenuBarItem5(menuBarCheck5.Checked);
	  CurrentSettings().MenuBarItem6(menuBarCheck6.Checked);
	  CurrentSettings().MenuBarItem7(menuBarCheck7.Checked);
	  CurrentSettings().ToolBarItem0(toolBarCheck0.Checked);
	  CurrentSettings().ToolBarItem2(toolBarCheck2.Checked);
	  CurrentSettings().ToolBarItem4(toolBarCheck4.Checked);
	  CurrentSettings().ToolBarItem1(toolBarCheck1.Checked);
	  CurrentSettings().ToolBarItem3(toolBarCheck3.Checked);
	  CurrentSettings().ToolBarItem5(toolBarCheck5.Checked);
	  // The cast relies on numberBox having zero decimal places, which is set in
	  // InitializeComponent.
	  CurrentSettings().NumberSetting((int)numberBox.GetValue());

	  // This runs after all values are stored, on every successful update while FolderFixed is
	  // false, and passes the current FolderPath.
	  if (CurrentSettings().FolderFixed() == false)
	  {
		  CurrentSettings().Owner().MoveFolder(CurrentSettings().FolderPath(), false);
	  }

	  return true;
  }

  #endregion	// E v e n t _ P r i v a t e
  #region S u b r o u t i n e

  // 初期処理

  private void Initialize()
  {
  }

  #endregion	// S u b r o u t i n e
  #region C o n s t r u c t o r   &   D e c o n s t r u c t o r

  /// <summary>
  /// 使用されているリソースに後処理を実行します。
  /// </summary>
  protected override void Dispose(bool disposing)
  {
	  // components may still be null here, hence the check before disposing it.
	  if (disposing && (components != null))
	  {
		  components.Dispose();
	  }
	  // The base call disposes the form and its child controls.
	  base.Dispose(disposing);
  }

  /// <summary>
  /// 初期化処理
  /// </summary>
  private void InitializeComponent()
  {
	  System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm4));
	  toolStrip = new ToolStrip();
	  updateButton = new ToolStripButton();
	  closeButton = new ToolStripButton();
	  tabs = new PageTabs();
	  tabPage = new TabPage();
	  toolBarGroup = new GroupBox();
	  toolBarCheck5 = new CheckBox();
	  toolBarCheck4 = new CheckBox();
	  toolBarCheck3 = new CheckBox();
	  toolBarCheck2 = new CheckBox();
	  toolBarCheck1 = new CheckBox();
	  toolBarCheck0 = new CheckBox();
	  infoPanel = new Panel();
	  infoLabel = new Label();
	  infoTitleLabel = new Label();
	  menuBarGroup = new GroupBox();
	  numberBox = new NumericBox();
	  numberNoteLabel = new Label();
	  menuBarCheck7 = new CheckBox();
	  menuBarCheck6 = new CheckBox();
	  menuBarCheck5 = new CheckBox();
	  menuBarCheck4 = new CheckBox();
	  menuBarCheck3 = new CheckBox();
	  menuBarCheck2 = new CheckBox();
	  menuBarCheck1 = new CheckBox();
	  menuBarCheck0 = new CheckBox();
	  toolStrip.SuspendLayout();
	  tabs.SuspendLayout();
	  tabPage.SuspendLayout();
	  toolBarGroup.SuspendLayout();
	  infoPanel.SuspendLayout();
	  menuBarGroup.SuspendLayout();
	  SuspendLayout();
	  // 
	  // toolStrip
	  // 
	  toolStrip.Items.AddRange(new ToolStripItem[] {updateButton, closeButton});
	  toolStrip.Location = new System.Drawing.Point(0, 0);
	  toolStrip.Name = StringTable.Get(1764310160);
	  toolStrip.Size = new System.Drawing.Size(472, 25);
	  toolStrip.TabIndex = 4;
	  toolStrip.Text = StringTable.Get(1764296698);
	  // 
	  // updateButton
	  // 
	  updateButton.AutoToolTip = false;
	  updateButton.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(1764296683))));
	  updateButton.ImageTransparentColor = Color.Magenta;
	  updateButton.Name = StringTable.Get(1764296477);
	  updateButton.Size = new System.Drawing.Size(57, 22);
	  updateButton.Text = StringTable.Get(1764296457);
	  updateButton.Click += new EventHandler(UpdateButton_Click);
	  // 
	  // closeButton
	  // 
	  closeButton.AutoToolTip = false;
	  closeButton.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(1764310157))));
	  closeButton.ImageTransparentColor = Color.Magenta;
	  closeButton.Name = StringTable.Get(1764310195);
	  closeButton.Size = new System.Drawing.Size(62, 22);
	  closeButton.Text = StringTable.Get(1764296508);
	  closeButton.Click += new EventHandler(CloseButton_Click);
	  // 
	  // tabs
	  // 
	  tabs.Controls.Add(tabPage);
	  tabs.Dock = DockStyle.Fill;
	  tabs.ItemSize = new System.Drawing.Size(65, 1);
	  tabs.Location = new System.Drawing.Point(0, 25);
	  tabs.Name = StringTable.Get(1764296489);
	  tabs.SetSelectedIndex(0);
	  tabs.SetTabsVisible(false);
	  tabs.Size = new System.Drawing.Size(472, 376);
	  tabs.TabIndex = 5;
	  // 
	  // tabPage
	  // 
	  tabPage.BackColor = SystemColors.Control;
	  tabPage.Controls.Add(toolBarGroup);
	  tabPage.Controls.Add(infoPanel);
	  tabPage.Controls.Add(menuBarGroup);
	  tabPage.Location = new System.Drawing.Point(4, 5);
	  tabPage.Name = StringTable.Get(1764296487);
	  tabPage.Padding = new Padding(3);
	  tabPage.Size = new System.Drawing.Size(464, 367);
	  tabPage.TabIndex = 0;
	  tabPage.Text = StringTable.Get(1764296487);
	  // 
	  // toolBarGroup
	  // 
	  toolBarGroup.Controls.Add(toolBarCheck5);
	  toolBarGroup.Controls.Add(toolBarCheck4);
	  toolBarGroup.Controls.Add(toolBarCheck3);
	  toolBarGroup.Controls.Add(toolBarCheck2);
	  toolBarGroup.Controls.Add(toolBarCheck1);
	  toolBarGroup.Controls.Add(toolBarCheck0);
	  toolBarGroup.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F, System.Drawing.FontStyle.Bold);
	  toolBarGroup.Location = new System.Drawing.Point(8, 196);
	  toolBarGroup.Name = StringTable.Get(1764311920);
	  toolBarGroup.Size = new System.Drawing.Size(445, 100);
	  toolBarGroup.TabIndex = 30;
	  toolBarGroup.TabStop = false;
	  toolBarGroup.Text = StringTable.Get(1764311907);
	  // 
	  // toolBarCheck5
	  // 
	  toolBarCheck5.AutoSize = true;
	  toolBarCheck5.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  toolBarCheck5.Location = new System.Drawing.Point(193, 72);
	  toolBarCheck5.Name = StringTable.Get(1764311698);
	  toolBarCheck5.Size = new System.Drawing.Size(62, 19);
	  toolBarCheck5.TabIndex = 5;
	  toolBarCheck5.Text = StringTable.Get(1764311739);
	  toolBarCheck5.UseVisualStyleBackColor = true;
	  // 
	  // toolBarCheck4
	  // 
	  toolBarCheck4.AutoSize = true;
	  toolBarCheck4.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  toolBarCheck4.Location = new System.Drawing.Point(12, 72);
	  toolBarCheck4.Name = StringTable.Get(1764311721);
	  toolBarCheck4.Size = new System.Drawing.Size(60, 19);
	  toolBarCheck4.TabIndex = 4;
	  toolBarCheck4.Text = StringTable.Get(1764311761);
	  toolBarCheck4.UseVisualStyleBackColor = true;
	  // 
	  // toolBarCheck3
	  // 
	  toolBarCheck3.AutoSize = true;
	  toolBarCheck3.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  toolBarCheck3.Location = new System.Drawing.Point(193, 48);
	  toolBarCheck3.Name = StringTable.Get(1764311758);
	  toolBarCheck3.Size = new System.Drawing.Size(63, 19);
	  toolBarCheck3.TabIndex = 3;
	  toolBarCheck3.Text = StringTable.Get(1764311799);
	  toolBarCheck3.UseVisualStyleBackColor = true;
	  // 
	  // toolBarCheck2
	  // 
	  toolBarCheck2.AutoSize = true;
	  toolBarCheck2.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  toolBarCheck2.Location = new System.Drawing.Point(12, 48);
	  toolBarCheck2.Name = StringTable.Get(1764311580);
	  toolBarCheck2.Size = new System.Drawing.Size(61, 19);
	  toolBarCheck2.TabIndex = 2;
	  toolBarCheck2.Text = StringTable.Get(1764311555);
	  toolBarCheck2.UseVisualStyleBackColor = true;
	  // 
	  // toolBarCheck1
	  // 
	  toolBarCheck1.AutoSize = true;
	  toolBarCheck1.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  toolBarCheck1.Location = new System.Drawing.Point(193, 24);
	  toolBarCheck1.Name = StringTable.Get(1764311604);
	  toolBarCheck1.Size = new System.Drawing.Size(74, 19);
	  toolBarCheck1.TabIndex = 1;
	  toolBarCheck1.Text = StringTable.Get(1764311646);
	  toolBarCheck1.UseVisualStyleBackColor = true;
	  // 
	  // toolBarCheck0
	  // 
	  toolBarCheck0.AutoSize = true;
	  toolBarCheck0.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  toolBarCheck0.Location = new System.Drawing.Point(12, 24);
	  toolBarCheck0.Name = StringTable.Get(1764311629);
	  toolBarCheck0.Size = new System.Drawing.Size(63, 19);
	  toolBarCheck0.TabIndex = 0;
	  toolBarCheck0.Text = StringTable.Get(1764311670);
	  toolBarCheck0.UseVisualStyleBackColor = true;
	  // 
	  // infoPanel
	  // 
	  infoPanel.BackColor = Color.Wheat;
	  infoPanel.Controls.Add(infoLabel);
	  infoPanel.Controls.Add(infoTitleLabel);
	  infoPanel.Dock = DockStyle.Bottom;
	  infoPanel.Location = new System.Drawing.Point(3, 305);
	  infoPanel.Name = StringTable.Get(1764296520);
	  infoPanel.Size = new System.Drawing.Size(458, 59);
	  infoPanel.TabIndex = 29;
	  // 
	  // infoLabel
	  // 
	  infoLabel.Dock = DockStyle.Fill;
	  infoLabel.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  infoLabel.Location = new System.Drawing.Point(40, 0);
	  infoLabel.Name = StringTable.Get(1764296519);
	  infoLabel.Padding = new Padding(0, 5, 0, 0);
	  infoLabel.Size = new System.Drawing.Size(418, 59);
	  infoLabel.TabIndex = 0;
	  infoLabel.Text = StringTable.Get(1764311451);
	  // 
	  // infoTitleLabel
	  // 
	  infoTitleLabel.AutoSize = true;
	  infoTitleLabel.Dock = DockStyle.Left;
	  infoTitleLabel.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F, System.Drawing.FontStyle.Bold);
	  infoTitleLabel.ForeColor = Color.SteelBlue;
	  infoTitleLabel.Location = new System.Drawing.Point(0, 0);
	  infoTitleLabel.Name = StringTable.Get(1764296346);
	  infoTitleLabel.Padding = new Padding(3, 5, 0, 0);
	  infoTitleLabel.Size = new System.Drawing.Size(40, 20);
	  infoTitleLabel.TabIndex = 15;
	  infoTitleLabel.Text = StringTable.Get(1764296320);
	  // 
	  // menuBarGroup
	  // 
	  menuBarGroup.Controls.Add(numberBox);
	  menuBarGroup.Controls.Add(numberNoteLabel);
	  menuBarGroup.Controls.Add(menuBarCheck7);
	  menuBarGroup.Controls.Add(menuBarCheck6);
	  menuBarGroup.Controls.Add(menuBarCheck5);
	  menuBarGroup.Controls.Add(menuBarCheck4);
	  menuBarGroup.Controls.Add(menuBarCheck3);
	  menuBarGroup.Controls.Add(menuBarCheck2);
	  menuBarGroup.Controls.Add(menuBarCheck1);
	  menuBarGroup.Controls.Add(menuBarCheck0);
	  menuBarGroup.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F, System.Drawing.FontStyle.Bold);
	  menuBarGroup.Location = new System.Drawing.Point(8, 12);
	  menuBarGroup.Name = StringTable.Get(1764311242);
	  menuBarGroup.Size = new System.Drawing.Size(445, 178);
	  menuBarGroup.TabIndex = 1;
	  menuBarGroup.TabStop = false;
	  menuBarGroup.Text = StringTable.Get(1764311280);
	  // 
	  // numberBox
	  // 
	  numberBox.SetAllowEmpty(true);
	  numberBox.SetDecimalPlaces(0);
	  numberBox.SetDisplayFormat(StringTable.Get(1764303869));
	  numberBox.SetEditFormat(StringTable.Get(1764303861));
	  numberBox.SetValue(new decimal(new int[] {1, 0, 0, 0}));
	  numberBox.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  numberBox.Location = new System.Drawing.Point(328, 140);
	  numberBox.SetMaximum(StringTable.Get(1764311121));
	  numberBox.SetMinimum(StringTable.Get(1764303628));
	  numberBox.Name = StringTable.Get(1764311113);
	  numberBox.SetDefaultValue(new decimal(new int[] {1, 0, 0, 0}));
	  numberBox.Size = new System.Drawing.Size(36, 23);
	  numberBox.TabIndex = 15;
	  numberBox.Text = StringTable.Get(1764303628);
	  numberBox.TextAlign = HorizontalAlignment.Right;
	  // 
	  // numberNoteLabel
	  // 
	  numberNoteLabel.AutoSize = true;
	  numberNoteLabel.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  numberNoteLabel.Location = new System.Drawing.Point(193, 144);
	  numberNoteLabel.Name = StringTable.Get(1764310253);
	  numberNoteLabel.Size = new System.Drawing.Size(239, 15);
	  numberNoteLabel.TabIndex = 16;
	  numberNoteLabel.Text = StringTable.Get(1764311167);
	  // 
	  // menuBarCheck7
	  // 
	  menuBarCheck7.AutoSize = true;
	  menuBarCheck7.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  menuBarCheck7.Location = new System.Drawing.Point(12, 144);
	  menuBarCheck7.Name = StringTable.Get(1764313046);
	  menuBarCheck7.Size = new System.Drawing.Size(158, 19);
	  menuBarCheck7.TabIndex = 7;
	  menuBarCheck7.Text = StringTable.Get(1764313074);
	  menuBarCheck7.UseVisualStyleBackColor = true;
	  // 
	  // menuBarCheck6
	  // 
	  menuBarCheck6.AutoSize = true;
	  menuBarCheck6.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  menuBarCheck6.Location = new System.Drawing.Point(193, 72);
	  menuBarCheck6.Name = StringTable.Get(1764312891);
	  menuBarCheck6.Size = new System.Drawing.Size(72, 19);
	  menuBarCheck6.TabIndex = 6;
	  menuBarCheck6.Text = StringTable.Get(1764312865);
	  menuBarCheck6.UseVisualStyleBackColor = true;
	  // 
	  // menuBarCheck5
	  // 
	  menuBarCheck5.AutoSize = true;
	  menuBarCheck5.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  menuBarCheck5.Location = new System.Drawing.Point(193, 48);
	  menuBarCheck5.Name = StringTable.Get(1764312912);
	  menuBarCheck5.Size = new System.Drawing.Size(122, 19);
	  menuBarCheck5.TabIndex = 5;
	  menuBarCheck5.Text = StringTable.Get(1764312959);
	  menuBarCheck5.UseVisualStyleBackColor = true;
	  // 
	  // menuBarCheck4
	  // 
	  menuBarCheck4.AutoSize = true;
	  menuBarCheck4.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  menuBarCheck4.Location = new System.Drawing.Point(12, 96);
	  menuBarCheck4.Name = StringTable.Get(1764312718);
	  menuBarCheck4.Size = new System.Drawing.Size(142, 19);
	  menuBarCheck4.TabIndex = 4;
	  menuBarCheck4.Text = StringTable.Get(1764312748);
	  menuBarCheck4.UseVisualStyleBackColor = true;
	  // 
	  // menuBarCheck3
	  // 
	  menuBarCheck3.AutoSize = true;
	  menuBarCheck3.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  menuBarCheck3.Location = new System.Drawing.Point(12, 72);
	  menuBarCheck3.Name = StringTable.Get(1764312791);
	  menuBarCheck3.Size = new System.Drawing.Size(123, 19);
	  menuBarCheck3.TabIndex = 3;
	  menuBarCheck3.Text = StringTable.Get(1764312822);
	  menuBarCheck3.UseVisualStyleBackColor = true;
	  // 
	  // menuBarCheck2
	  // 
	  menuBarCheck2.AutoSize = true;
	  menuBarCheck2.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  menuBarCheck2.Location = new System.Drawing.Point(12, 48);
	  menuBarCheck2.Name = StringTable.Get(1764312577);
	  menuBarCheck2.Size = new System.Drawing.Size(118, 19);
	  menuBarCheck2.TabIndex = 2;
	  menuBarCheck2.Text = StringTable.Get(1764312620);
	  menuBarCheck2.UseVisualStyleBackColor = true;
	  // 
	  // menuBarCheck1
	  // 
	  menuBarCheck1.AutoSize = true;
	  menuBarCheck1.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  menuBarCheck1.Location = new System.Drawing.Point(193, 24);
	  menuBarCheck1.Name = StringTable.Get(1764312660);
	  menuBarCheck1.Size = new System.Drawing.Size(141, 19);
	  menuBarCheck1.TabIndex = 1;
	  menuBarCheck1.Text = StringTable.Get(1764312690);
	  menuBarCheck1.UseVisualStyleBackColor = true;
	  // 
	  // menuBarCheck0
	  // 
	  menuBarCheck0.AutoSize = true;
	  menuBarCheck0.Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  menuBarCheck0.Location = new System.Drawing.Point(12, 24);
	  menuBarCheck0.Name = StringTable.Get(1764312479);
	  menuBarCheck0.Size = new System.Drawing.Size(99, 19);
	  menuBarCheck0.TabIndex = 0;
	  menuBarCheck0.Text = StringTable.Get(1764312507);
	  menuBarCheck0.UseVisualStyleBackColor = true;
	  // 
	  // forms
	  // 
	  AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
	  AutoScaleMode = AutoScaleMode.Font;
	  ClientSize = new System.Drawing.Size(472, 401);
	  Controls.Add(tabs);
	  Controls.Add(toolStrip);
	  Font = new System.Drawing.Font(StringTable.Get(1764303772), 9F);
	  FormBorderStyle = FormBorderStyle.FixedSingle;
	  Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.Get(1764308382))));
	  MaximizeBox = false;
	  MinimizeBox = false;
	  Name = StringTable.Get(1764312528);
	  ShowInTaskbar = false;
	  StartPosition = FormStartPosition.CenterParent;
	  Text = StringTable.Get(1764312519);
	  Load += new EventHandler(SettingsForm4_Load);
	  toolStrip.ResumeLayout(false);
	  toolStrip.PerformLayout();
	  tabs.ResumeLayout(false);
	  tabPage.ResumeLayout(false);
	  toolBarGroup.ResumeLayout(false);
	  toolBarGroup.PerformLayout();
	  infoPanel.ResumeLayout(false);
	  infoPanel.PerformLayout();
	  menuBarGroup.ResumeLayout(false);
	  menuBarGroup.PerformLayout();
	  ResumeLayout(false);
		PerformLayout();
  }

  #endregion	// C o n s t r u c t o r   &   D e c o n s t r u c t o r
}
