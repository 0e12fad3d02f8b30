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
        public ReportGenerator.ReportKind aty() { return this.kind; }
        public void aty(ReportGenerator.ReportKind value) { this.kind = value; }
        public void aty(string value) { this.tableName = value; }
        public void aty(bool value) { this.isEnabled = value; }
        public string cfh() { return this.tableName; }
        public string atz() { return this.keyColumn; }
        public void atz(string value) { this.keyColumn = value; }
        public string aua() { return this.dateColumn; }
        public void aua(string value) { this.dateColumn = value; }
        public string aub() { return this.codeColumn; }
        public void aub(string value) { this.codeColumn = value; }
        public string auc() { return this.numberColumn; }
        public void auc(string value) { this.numberColumn = value; }
        public string aud() { return this.filterColumn; }
        public void aud(string value) { this.filterColumn = value; }
        public string aue() { return this.typeColumn; }
        public void aue(string value) { this.typeColumn = value; }
        public string auf() { return this.amountColumn; }
        public void auf(string value) { this.amountColumn = value; }
        public string aug() { return this.baseAmountColumn; }
        public void aug(string value) { this.baseAmountColumn = value; }
        public string auh() { return this.timeColumn; }
        public void auh(string value) { this.timeColumn = value; }
        public string aui() { return this.nameColumn; }
        public void aui(string value) { this.nameColumn = value; }
        public string auj() { return this.signColumn; }
        public void auj(string value) { this.signColumn = value; }
        public string auk() { return this.flagColumn; }
        public void auk(string value) { this.flagColumn = value; }
        public string aul() { return this.statusColumn; }
        public void aul(string value) { this.statusColumn = value; }
        public string aum() { return this.entryDateColumn; }
        public void aum(string value) { this.entryDateColumn = value; }
        public string aun() { return this.baseQuantityColumn; }
        public void aun(string value) { this.baseQuantityColumn = value; }
        public string auo() { return this.quantityColumn; }
        public void auo(string value) { this.quantityColumn = value; }
        public string aup() { return this.lookupColumn; }
        public void aup(string value) { this.lookupColumn = value; }
        public string auq() { return this.noteColumn; }
        public void auq(string value) { this.noteColumn = value; }
        public string aur() { return this.referenceColumn; }
        public void aur(string value) { this.referenceColumn = value; }
        public string aus() { return this.serviceColumn; }
        public void aus(string value) { this.serviceColumn = value; }
        public string aut() { return this.feeColumn; }
        public void aut(string value) { this.feeColumn = value; }
        public string auu() { return this.detailTable; }
        public void auu(string value) { this.detailTable = value; }
        public string auv() { return this.detailKeyColumn; }
        public void auv(string value) { this.detailKeyColumn = value; }
    }
}
