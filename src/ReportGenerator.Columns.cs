internal sealed partial class ReportGenerator
{
    /// <summary>
    /// The document kinds one pass of the generator reads; ConfigureColumns sets the columns of each.
    /// </summary>
    private enum ReportKind
    {
        First,
        Second,
        Third,
        Fourth,
        Fifth
    }

    private sealed partial class ColumnNames
    {
        public ReportGenerator.ReportKind GetKind() { return this.kind; }
        public void SetKind(ReportGenerator.ReportKind value) { this.kind = value; }
        public void SetTableName(string value) { this.tableName = value; }
        public void SetEnabled(bool value) { this.isEnabled = value; }
        public string GetTableName() { return this.tableName; }
        public string GetKeyColumn() { return this.keyColumn; }
        public void SetKeyColumn(string value) { this.keyColumn = value; }
        public string GetDateColumn() { return this.dateColumn; }
        public void SetDateColumn(string value) { this.dateColumn = value; }
        public string GetCodeColumn() { return this.codeColumn; }
        public void SetCodeColumn(string value) { this.codeColumn = value; }
        public string GetNumberColumn() { return this.numberColumn; }
        public void SetNumberColumn(string value) { this.numberColumn = value; }
        public string GetFilterColumn() { return this.filterColumn; }
        public void SetFilterColumn(string value) { this.filterColumn = value; }
        public string GetTypeColumn() { return this.typeColumn; }
        public void SetTypeColumn(string value) { this.typeColumn = value; }
        public string GetAmountColumn() { return this.amountColumn; }
        public void SetAmountColumn(string value) { this.amountColumn = value; }
        public string GetBaseAmountColumn() { return this.baseAmountColumn; }
        public void SetBaseAmountColumn(string value) { this.baseAmountColumn = value; }
        public string GetTimeColumn() { return this.timeColumn; }
        public void SetTimeColumn(string value) { this.timeColumn = value; }
        public string GetNameColumn() { return this.nameColumn; }
        public void SetNameColumn(string value) { this.nameColumn = value; }
        public string GetSignColumn() { return this.signColumn; }
        public void SetSignColumn(string value) { this.signColumn = value; }
        public string GetFlagColumn() { return this.flagColumn; }
        public void SetFlagColumn(string value) { this.flagColumn = value; }
        public string GetStatusColumn() { return this.statusColumn; }
        public void SetStatusColumn(string value) { this.statusColumn = value; }
        public string GetEntryDateColumn() { return this.entryDateColumn; }
        public void SetEntryDateColumn(string value) { this.entryDateColumn = value; }
        public string GetBaseQuantityColumn() { return this.baseQuantityColumn; }
        public void SetBaseQuantityColumn(string value) { this.baseQuantityColumn = value; }
        public string GetQuantityColumn() { return this.quantityColumn; }
        public void SetQuantityColumn(string value) { this.quantityColumn = value; }
        public string GetLookupColumn() { return this.lookupColumn; }
        public void SetLookupColumn(string value) { this.lookupColumn = value; }
        public string GetNoteColumn() { return this.noteColumn; }
        public void SetNoteColumn(string value) { this.noteColumn = value; }
        public string GetReferenceColumn() { return this.referenceColumn; }
        public void SetReferenceColumn(string value) { this.referenceColumn = value; }
        public string GetServiceColumn() { return this.serviceColumn; }
        public void SetServiceColumn(string value) { this.serviceColumn = value; }
        public string GetFeeColumn() { return this.feeColumn; }
        public void SetFeeColumn(string value) { this.feeColumn = value; }
        public string GetDetailTable() { return this.detailTable; }
        public void SetDetailTable(string value) { this.detailTable = value; }
        public string GetDetailKeyColumn() { return this.detailKeyColumn; }
        public void SetDetailKeyColumn(string value) { this.detailKeyColumn = value; }
    }
}
