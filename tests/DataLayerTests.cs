using System;
using System.Data;
using Xunit;

public class DataLayerTests
{
    private static string S(int id) => StringTable.Get(id);

    [Theory]
    [InlineData(CompareOp.Equal, 1764304298, "'a''b'")]
    [InlineData(CompareOp.NotEqual, 1764304290, "'a''b'")]
    [InlineData(CompareOp.GreaterThan, 1764304347, "'a''b'")]
    [InlineData(CompareOp.GreaterOrEqual, 1764304339, "'a''b'")]
    [InlineData(CompareOp.LessThan, 1764304332, "'a''b'")]
    [InlineData(CompareOp.LessOrEqual, 1764304324, "'a''b'")]
    public void ToQueryStringWritesEachComparison(CompareOp op, int fragment, string literal)
    {
        ConditionList list = new ConditionList();
        list.AddCondition("f", op, Formatter.FromString("a'b"));
        Assert.Equal(S(1764304314) + "f" + S(1764304306) + S(fragment) + literal, list.ToQueryString());
    }

    [Theory]
    [InlineData(CompareOp.StartsWith, "", "x%")]
    [InlineData(CompareOp.NotEndsWith, "not", "%x")]
    [InlineData(CompareOp.Contains, "", "%x%")]
    public void ToQueryStringWritesTextMatches(CompareOp op, string negated, string pattern)
    {
        ConditionList list = new ConditionList();
        list.AddCondition("f", op, Formatter.FromString("x"));
        string head = S(1764304314) + "f" + S(1764304306) + (negated.Length > 0 ? S(1764304381) : string.Empty);
        Assert.Equal(head + S(1764304360) + pattern + "'", list.ToQueryString());
    }

    [Fact]
    public void ToQueryStringWritesInBetweenParenthesesAndConnectors()
    {
        ConditionList list = new ConditionList();
        list.AddOpenParen();
        list.AddCondition("a", CompareOp.In, Formatter.FromInt(1));
        list[1].Values.Add(Formatter.FromInt(2));
        list.AddOr();
        list.AddCondition("b", CompareOp.NotBetween, Formatter.FromInt(3));
        list[3].Values.Add(Formatter.FromInt(4));
        list.AddCloseParen();
        list.AddAnd();
        list.AddRange(RecordQueries.HashUtil.BuildConditions("x = 1", "y = 2"));
        string field = S(1764304314) + "{0}" + S(1764304306);
        Assert.Equal("(" + string.Format(field, "a") + S(1764304358) + "1,2)" + S(1764304271)
            + string.Format(field, "b") + S(1764304381) + S(1764304145) + "3" + S(1764304275) + "4)"
            + S(1764304275) + "x = 1" + S(1764304275) + "y = 2", list.ToQueryString());
    }

    [Fact]
    public void SelectInsertUpdateExistsWorkOnATable()
    {
        using (TempCompany company = new TempCompany())
        {
            company.Sql("CREATE TABLE t (name TEXT, amount DECIMAL(10,2), day DATETIME, done BOOLEAN, n INTEGER)");
            DbConnection db = company.Context.GetDatabase().GetConnection();
            for (int i = 1; i <= 4; i++)
            {
                ValueCollection values = new ValueCollection();
                values.AddValue("name", Formatter.FromString("n'" + i));
                values.AddValue("n", Formatter.FromInt(i));
                db.Insert("t", values);
            }
            ColumnSpec sort = new ColumnSpec();
            sort.Add("n", FilterOperator.Descending);
            QueryResult result = db.Select("t", null, null, sort, 1, 2);
            Assert.Equal(2, result.Count);
            Assert.True(result.Read());
            Assert.Equal(3, result.Field("N").AsInt32());
            Assert.Equal(0m, result.Field("amount").AsDecimal());
            Assert.Equal(new DateTime(1, 1, 1), result.Field("day").AsDateTime());
            Assert.False(result.Field("done").AsBoolean());
            Assert.True(result.Read());
            Assert.False(result.Read());

            ConditionList where = RecordQueries.HashUtil.BuildConditions("n = 2");
            ValueCollection change = new ValueCollection();
            change.AddValue("amount", Formatter.FromString("12.5"));
            Assert.Equal(1, db.Update("t", change, where));
            Assert.True(db.Exists("t", where));
            Assert.False(db.Exists("t", RecordQueries.HashUtil.BuildConditions("n = 9")));

            ColumnSpec max = new ColumnSpec();
            max.Add("n", FilterOperator.Max);
            Assert.Equal(4, RecordQueries.FetchFirstRecord(db, "t", null, null, max, 0, 1).Field("n").AsInt32());
            Assert.Null(RecordQueries.FetchFirstRecord(db, "t", RecordQueries.HashUtil.BuildConditions("n > 9"), null, max, 0, 1));
            Assert.Null(RecordQueries.FetchFirstRecord(db, "t", RecordQueries.HashUtil.BuildConditions("n > 9"), null, null, 0, -1));
        }
    }

    [Fact]
    public void BuildDataTableTypesColumnsFromTheTable()
    {
        using (TempCompany company = new TempCompany())
        {
            company.Sql("CREATE TABLE t (Name VARCHAR(20), Amount DECIMAL, Day DATE, Done BOOLEAN, N INTEGER, Big BIGINT)");
            company.Sql("INSERT INTO t VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", "a", 1.5m, new DateTime(2024, 3, 1), true, 7, 8L);
            company.Sql("INSERT INTO t (Name) VALUES ('b')");
            DbConnection db = company.Context.GetDatabase().GetConnection();
            Assert.Equal(20, db.GetColumns("t").FindByName("name").Length);

            DataTable table = RecordQueries.BuildDataTable(db, "t", null, null, null, 0, -1, true);
            Assert.Equal(new[] { typeof(Guid), typeof(string), typeof(decimal), typeof(DateTime), typeof(bool), typeof(int), typeof(long) },
                Array.ConvertAll(ToArray(table), c => c.DataType));
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(1.5m, table.Rows[0]["amount"]);
            Assert.Equal(new DateTime(2024, 3, 1), table.Rows[0]["day"]);
            Assert.Equal(0, table.Rows[1]["n"]);
            Assert.Equal(0m, table.Rows[1]["amount"]);
        }
    }

    private static DataColumn[] ToArray(DataTable table)
    {
        DataColumn[] columns = new DataColumn[table.Columns.Count];
        table.Columns.CopyTo(columns, 0);
        return columns;
    }

    [Fact]
    public void PeriodsCommandListsPeriodsStillValid()
    {
        using (TempCompany company = new TempCompany())
        {
            company.Sql("CREATE TABLE " + S(1764303276) + " (id INTEGER, start DATETIME, end DATETIME, kind INTEGER, label TEXT)");
            company.Sql("INSERT INTO " + S(1764303276) + " VALUES (1, '2000-01-01', '2000-12-31', 0, 'Old')");
            company.Sql("INSERT INTO " + S(1764303276) + " VALUES (2, '2000-01-01', '2999-12-31', 1, 'Open')");
            Assert.Equal(new[] { "2\t2000-01-01\t2999-12-31\tOpen" }, Program.Run(company.Context, new[] { "periods" }).ToArray());
            Assert.StartsWith("1\t", Program.Run(company.Context, new[] { "periods", "old" })[0]);
            Assert.StartsWith("2\t", Program.Run(company.Context, new[] { "periods", "2" })[0]);
            Assert.Equal("No such period.", Program.Run(company.Context, new[] { "periods", "9" })[0]);
        }
    }

    [Fact]
    public void PeriodsCommandFailsAtTheHiddenCommandName()
    {
        using (TempCompany company = new TempCompany())
            Assert.Contains(S(1764303276), Assert.ThrowsAny<Exception>(() => Program.Run(company.Context, new[] { "periods" })).Message);
    }

    [Fact]
    public void AesCipherRoundTrips()
    {
        string secret = Program.Run(null, new[] { "encrypt", "Account 518/100" })[0];
        Assert.NotEqual("Account 518/100", secret);
        Assert.Equal("Account 518/100", Program.Run(null, new[] { "decrypt", secret })[0]);
    }
}
