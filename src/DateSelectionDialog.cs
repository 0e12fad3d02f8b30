/*
 * Provides three unrelated pieces. The first checks that an archive name is not already used by
 * another enabled archive in any record header's folder, and records a message when it is. The
 * second is a modal dialog that reads a day choice and a time of day into a SelectionModel
 * supplied by the caller. The third is a control that paints raised or sunken bevel lines in
 * highlight and shadow colours, on the sides picked by EdgeSides.
 */
using System;
using System.IO;
internal sealed class FileSearcher{
private AppContext appContext;
private string statusText;
#region "Constructor and access Methods"
public FileSearcher(AppContext context){
SetContext(context);
}
public AppContext GetContext(){return appContext;}
public void SetContext(AppContext value){appContext=value;}
public string GetStatusText(){return statusText;}
private void SetStatusText(string value){statusText=value;}
#endregion
/// <summary>
/// Loads every indexed archive file in each header folder and compares its name to archiveName,
/// ignoring case and surrounding spaces. Files with index 0 are skipped, and so is the archive
/// being edited, which is matched by reference (ignoring case) together with fileIndex. It returns
/// false at the first enabled match after setting the status text, and true if none is found.
/// </summary>
public bool FindMatch(string archiveName, string reference, int fileIndex){
bool isUnique = true;
foreach (RecordHeader header in GetContext().GetDatabase().GetCompanyInfo().GetRecordHeaders()){
string dir = string.Format(StringTable.iv(1764295530), GetContext().GetDatabase().GetDataFolder(), header.Reference);
foreach(string file in Directory.GetFiles(dir, string.Format(StringTable.iv(1764295327), RecordArchive.GetOpenTag(), RecordArchive.GetCloseTag()))){
int index = RecordArchive.ParseFileIndex(file);
if (index != 0 && (!((header.Reference.ToLower() == reference.ToLower()) && (index == fileIndex))))
{
// A fresh archive is built for each file, so one failed load does not affect the next.
RecordArchive archive = new RecordArchive(GetContext(), null);
if (archive.TryLoadIndexed(index, dir) && archive.GetIsEnabled() && archive.GetArchiveName().ToLower().Trim() == archiveName.ToLower().Trim()){
isUnique = false; SetStatusText(string.Format(StringTable.iv(1764295310), archiveName,archive.GetFileIndex(),header.Code,header.Reference));return isUnique;}}}}
return isUnique;}}
internal sealed class DateSelectionDialog : System.Windows.Forms.Form{
private System.ComponentModel.IContainer components;
private System.Windows.Forms.ToolStrip toolBar;
private System.Windows.Forms.ToolStripButton applyButton;
private System.Windows.Forms.ToolStripButton closeButton;
private System.Windows.Forms.Label dayLabel;
private System.Windows.Forms.ComboBox dayComboBox;
private System.Windows.Forms.Label timeLabel;
private System.Windows.Forms.DateTimePicker timePicker;
private System.Windows.Forms.Label timeUnitLabel;
private System.Windows.Forms.GroupBox settingsGroup;
private SelectionModel selection;

/// <summary>
/// SetSelection must be called before Apply is clicked, because StoreValues writes into that model.
/// </summary>
public DateSelectionDialog() {
InitializeComponent();}
public SelectionModel GetSelection(){return selection;}
public void SetSelection(SelectionModel value){selection=value;}
private void DateSelectionDialog_Load(object sender, System.EventArgs e){
InitializeValues();
}
private void InitializeValues(){
// The date part is fixed at 1 January 2000 so that only the hour and minute carry meaning; seconds
// are cleared.
timePicker.Value = new DateTime(2000, 1, 1, DateTime.Now.Hour, DateTime.Now.Minute, 0);
// Selects the second of the three day entries.
dayComboBox.SelectedIndex = 1;
}
private bool StoreValues(){
// The combo index is cast straight to the enum, so the order of the items must match the enum's
// value order.
GetSelection().Day((PeriodKind2)dayComboBox.SelectedIndex);
GetSelection().Time(timePicker.Value);
return true;
}
private void CloseButton_Click(object sender, System.EventArgs e){
CloseDialog();
}
private void CloseDialog(){
Close();
}
private void ApplyButton_Click(object sender, System.EventArgs e){
ApplyAndClose();
}
private void ApplyAndClose(){
// Moves focus to the toolbar before the values are read, so a control still being edited loses
// focus first.
toolBar.Select();
if (StoreValues() == false) {return;}
// Setting DialogResult on a form shown modally closes it and returns OK to the caller.
DialogResult = System.Windows.Forms.DialogResult.OK;
}
protected override void Dispose(bool disposing)
{
if (disposing && (components != null))
{
components.Dispose();
}
base.Dispose(disposing);
}
private void InitializeComponent()
{
System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateSelectionDialog));
this.toolBar = new System.Windows.Forms.ToolStrip();
this.applyButton = new System.Windows.Forms.ToolStripButton();
this.closeButton = new System.Windows.Forms.ToolStripButton();
this.dayLabel = new System.Windows.Forms.Label();
this.dayComboBox = new System.Windows.Forms.ComboBox();
this.timeLabel = new System.Windows.Forms.Label();
this.timePicker = new System.Windows.Forms.DateTimePicker();
this.timeUnitLabel = new System.Windows.Forms.Label();
this.settingsGroup = new System.Windows.Forms.GroupBox();
this.toolBar.SuspendLayout();
this.settingsGroup.SuspendLayout();
this.SuspendLayout();
this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
this.applyButton,this.closeButton});
this.toolBar.Location = new System.Drawing.Point(0, 0);
this.toolBar.Name = StringTable.iv(1764310160);
this.toolBar.ShowItemToolTips = false;
this.toolBar.Size = new System.Drawing.Size(398, 25);
this.toolBar.TabIndex = 9;
this.toolBar.Text = StringTable.iv(1764296698);
this.applyButton.AutoToolTip = false;
this.applyButton.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.iv(1764296683))));
this.applyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
this.applyButton.Name = StringTable.iv(1764296477);
this.applyButton.Size = new System.Drawing.Size(43, 22);
this.applyButton.Text = StringTable.iv(1764297293);
this.applyButton.Click += new System.EventHandler(this.ApplyButton_Click);
this.closeButton.AutoToolTip = false;
this.closeButton.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.iv(1764316732))));
this.closeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
this.closeButton.Name = StringTable.iv(1764316705);
this.closeButton.Size = new System.Drawing.Size(62, 22);
this.closeButton.Text = StringTable.iv(1764296508);
this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
this.dayLabel.AutoSize = true;
this.dayLabel.Font = new System.Drawing.Font(StringTable.iv(1764303772), 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
this.dayLabel.Location = new System.Drawing.Point(8, 28);
this.dayLabel.Name = StringTable.iv(1764355045);
this.dayLabel.Size = new System.Drawing.Size(87, 15);
this.dayLabel.TabIndex = 19;
this.dayLabel.Text = StringTable.iv(1764354831);
this.dayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.dayComboBox.Font = new System.Drawing.Font(StringTable.iv(1764303772), 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
this.dayComboBox.FormattingEnabled = true;
this.dayComboBox.Items.AddRange(new object[] {
StringTable.iv(1764354850),StringTable.iv(1764354883),StringTable.iv(1764354924)});
this.dayComboBox.Location = new System.Drawing.Point(99, 24);
this.dayComboBox.Name = StringTable.iv(1764354749);
this.dayComboBox.Size = new System.Drawing.Size(157, 23);
this.dayComboBox.TabIndex = 18;
this.timeLabel.AutoSize = true;
this.timeLabel.Font = new System.Drawing.Font(StringTable.iv(1764303772), 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
this.timeLabel.Location = new System.Drawing.Point(260, 28);
this.timeLabel.Name = StringTable.iv(1764354778);
this.timeLabel.Size = new System.Drawing.Size(13, 15);
this.timeLabel.TabIndex = 20;
this.timeLabel.Text = StringTable.iv(1764354756);
this.timePicker.CustomFormat = StringTable.iv(1764354812);
this.timePicker.Font = new System.Drawing.Font(StringTable.iv(1764303772), 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
this.timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
this.timePicker.Location = new System.Drawing.Point(279, 24);
this.timePicker.Name = StringTable.iv(1764354792);
this.timePicker.ShowUpDown = true;
this.timePicker.Size = new System.Drawing.Size(55, 23);
this.timePicker.TabIndex = 21;
this.timePicker.Value = new DateTime(2000, 1, 1, 12, 0, 0, 0);
this.timeUnitLabel.AutoSize = true;
this.timeUnitLabel.Font = new System.Drawing.Font(StringTable.iv(1764303772), 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
this.timeUnitLabel.Location = new System.Drawing.Point(338, 28);
this.timeUnitLabel.Name = StringTable.iv(1764310253);
this.timeUnitLabel.Size = new System.Drawing.Size(28, 15);
this.timeUnitLabel.TabIndex = 22;
this.timeUnitLabel.Text = StringTable.iv(1764354589);
this.settingsGroup.Controls.Add(this.dayComboBox);
this.settingsGroup.Controls.Add(this.timeUnitLabel);
this.settingsGroup.Controls.Add(this.dayLabel);
this.settingsGroup.Controls.Add(this.timePicker);
this.settingsGroup.Controls.Add(this.timeLabel);
this.settingsGroup.Font = new System.Drawing.Font(StringTable.iv(1764303772), 9.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
this.settingsGroup.Location = new System.Drawing.Point(12, 32);
this.settingsGroup.Name = StringTable.iv(1764354583);
this.settingsGroup.Size = new System.Drawing.Size(373, 62);
this.settingsGroup.TabIndex = 23;
this.settingsGroup.TabStop = false;
this.settingsGroup.Text = StringTable.iv(1764354618);
this.AutoScaleDimensions = new System.Drawing.SizeF(7.0F, 15.0F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.ClientSize = new System.Drawing.Size(398, 104);
this.Controls.Add(this.settingsGroup);
this.Controls.Add(this.toolBar);
this.Font = new System.Drawing.Font(StringTable.iv(1764303772), 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.iv(1764308382))));
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = StringTable.iv(1764354673);
this.ShowInTaskbar = false;
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
this.Text = StringTable.iv(1764354458);
this.Load += new System.EventHandler(this.DateSelectionDialog_Load);
this.toolBar.ResumeLayout(false);
this.toolBar.PerformLayout();
this.settingsGroup.ResumeLayout(false);
this.settingsGroup.PerformLayout();
this.ResumeLayout(false);
this.PerformLayout();
}
}
public sealed class BevelPanel : System.Windows.Forms.Control{
private BevelStyle edgeStyle;
private BevelType edgeSides;
private System.Drawing.Color shadowColor = System.Drawing.SystemColors.ButtonShadow;
private System.Drawing.Color highlightColor = System.Drawing.SystemColors.ButtonHighlight;
public BevelPanel(){}
/// <summary>
/// Edge 0 is the outer (top/left) edge and edge 1 the inner (bottom/right) edge. Lowered swaps the
/// colours so the edge looks sunken.
/// </summary>
protected System.Drawing.Pen GetEdgePen(int edge){
System.Drawing.Color color=System.Drawing.Color.Black;
if(edge.Equals(0)){
if(edgeStyle.Equals(BevelStyle.Lowered)){color=shadowColor;}else{color=highlightColor;}}else{
if(edgeStyle.Equals(BevelStyle.Lowered)){color=highlightColor;}else{color=shadowColor;}}
return new System.Drawing.Pen(color);}
/// <summary>
/// Outer pen draws left and top, inner pen draws right and bottom, so a raised edge is lit from the
/// top left.
/// </summary>
protected void DrawBevelEdges(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds){
using(System.Drawing.Pen outerPen=GetEdgePen(0)){
graphics.DrawLine(outerPen,bounds.Left,bounds.Bottom,bounds.Left,bounds.Top);
graphics.DrawLine(outerPen,bounds.Left,bounds.Top,bounds.Right,bounds.Top);}
using(System.Drawing.Pen innerPen=GetEdgePen(1)){
graphics.DrawLine(innerPen,bounds.Right,bounds.Top,bounds.Right,bounds.Bottom);
graphics.DrawLine(innerPen,bounds.Right,bounds.Bottom,bounds.Left,bounds.Bottom);}}
protected void DrawFrame(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds){
using(System.Drawing.Pen innerPen=GetEdgePen(1)){
graphics.DrawRectangle(innerPen,bounds);}
// Shifts the rectangle one pixel up and left without changing its size. With a 100×50 control, the
// inner rectangle is at (1,1,98,48) and the outer one at (0,0,98,48), which gives a double line.
bounds=new System.Drawing.Rectangle(bounds.Left-1,bounds.Top-1,bounds.Width,bounds.Height);
using(System.Drawing.Pen outerPen=GetEdgePen(0)){
graphics.DrawRectangle(outerPen,bounds);}}
protected void DrawEdgeSegment(System.Drawing.Pen pen, System.Drawing.Graphics graphics, int startX, int startY, int endX, int endY){
graphics.DrawLine(pen,startX,startY,endX,endY);}
protected void DrawDesignOutline(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds){
System.Drawing.Pen blackDashedPen = new System.Drawing.Pen(System.Drawing.Color.Black);
try{
blackDashedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
graphics.DrawRectangle(blackDashedPen, bounds);
}finally{
blackDashedPen.Dispose();}}
protected override void OnPaint(System.Windows.Forms.PaintEventArgs e){
base.OnPaint(e);
switch(edgeSides){
case BevelType.Box:
DrawBevelEdges(e.Graphics,
new System.Drawing.Rectangle(0,0,Width-1,Height-1));
break;
case BevelType.Frame:
DrawFrame(e.Graphics,
new System.Drawing.Rectangle(1,1,Width-2,Height-2));
break;
case BevelType.TopLine:
using(System.Drawing.Pen outerPen=GetEdgePen(0)){
DrawEdgeSegment(outerPen,e.Graphics,0,0,Width,0);}
using(System.Drawing.Pen innerPen=GetEdgePen(1)){
DrawEdgeSegment(innerPen,e.Graphics,0,1,Width,1);}
break;
case BevelType.BottomLine:
using(System.Drawing.Pen outerPen=GetEdgePen(0)){
// The two bottom lines sit on the last two pixel rows, Height-2 and Height-1, with the outer
// colour above the inner one.
DrawEdgeSegment(outerPen,e.Graphics,0,Height-2,Width,Height-2);}
using(System.Drawing.Pen innerPen=GetEdgePen(1)){
DrawEdgeSegment(innerPen,e.Graphics,0,Height-1,Width,Height-1);}
break;
case BevelType.LeftLine:
using(System.Drawing.Pen outerPen=GetEdgePen(0)){
DrawEdgeSegment(outerPen,e.Graphics,0,0,0,Height);}
using(System.Drawing.Pen innerPen=GetEdgePen(1)){
DrawEdgeSegment(innerPen,e.Graphics,1,0,1,Height);}
break;
case BevelType.RightLine:
using(System.Drawing.Pen outerPen=GetEdgePen(0)){
DrawEdgeSegment(outerPen,e.Graphics,Width-2,0,Width-2,Height);}
using(System.Drawing.Pen innerPen=GetEdgePen(1)){
DrawEdgeSegment(innerPen,e.Graphics,Width-1,0,Width-1,Height);}
break;
case BevelType.Spacer:
// Spacer paints nothing at run time; the dotted outline only appears in the designer so the
// control can be found.
if(DesignMode){
DrawDesignOutline(e.Graphics,
new System.Drawing.Rectangle(0,0,Width-1,Height-1));}
break;}}
/// <summary>
/// Get or set type of bevel to draw
/// </summary>
[System.ComponentModel.Description("How to draw edge")]
[System.ComponentModel.Category("Bevel")]
public BevelStyle EdgeStyle{
get{return edgeStyle;}
set{
// Each setter calls Refresh so the new value is painted straight away.
edgeStyle=value;
Refresh();}}
/// <summary>
/// Get or set placement of bevel
/// </summary>
[System.ComponentModel.Description("Where to draw edge")]
[System.ComponentModel.Category("Bevel")]
public BevelType EdgeSides{
get{return edgeSides;}
set{
edgeSides=value;
Refresh();}}
/// <summary>
/// Get or set a color for highlighting
/// </summary>
[System.ComponentModel.Browsable(true)]
[System.ComponentModel.Category("Bevel")]
public System.Drawing.Color HighlightColor{
get{return highlightColor;}
set{
highlightColor=value;
Refresh();}}
/// <summary>
/// Get or set a color for shadowing
/// </summary>
[System.ComponentModel.Browsable(true)]
[System.ComponentModel.Category("Bevel")]
public System.Drawing.Color ShadowColor{
get{return shadowColor;}
set{
shadowColor=value;
Refresh();}}}
