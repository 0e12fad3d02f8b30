using System;
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;

/// <summary>
/// Connection to the accounting database, an SQLite file. Select, Exists, Update and Insert build
/// their SQL from the given table, columns and conditions; values are passed as parameters.
/// </summary>
public class DbConnection
{
    private SqliteConnection sqlite;

    internal void Open(string databaseFile)
    {
        this.sqlite = new SqliteConnection("Data Source=" + databaseFile + ";Version=3");
        this.sqlite.Open();
    }

    internal void Close()
    {
        this.sqlite.Dispose();
    }

    internal SqliteCommand Command(string sql, IList<object> values)
    {
        SqliteCommand command = this.sqlite.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < values.Count; i++)
            command.Parameters.AddWithValue("@p" + i, values[i]);
        return command;
    }

    internal static string Quote(string name)
    {
        return "\"" + name.Replace("\"", "\"\"") + "\"";
    }

    private static string Where(ConditionList conditions)
    {
        string where = conditions is null ? string.Empty : conditions.ToQueryString();
        return where.Length == 0 ? string.Empty : " WHERE " + where;
    }

    /// <summary>
    /// Rows of the table; offset rows are skipped and at most count rows are returned (-1 = all).
    /// Max entries of the column spec select the maximum of their column (no row when none matches), the others sort.
    /// </summary>
    internal QueryResult Select(string table, QueryOptions options, ConditionList conditions, ColumnSpec columns, int offset, int count)
    {
        List<string> names = new List<string>();
        List<string> order = new List<string>();
        if (columns != null)
        {
            foreach (KeyValuePair<string, FilterOperator> column in columns)
            {
                if (column.Value == FilterOperator.Max)
                    names.Add("MAX(" + Quote(column.Key) + ") AS " + Quote(column.Key));
                else
                    order.Add(Quote(column.Key) + (column.Value == FilterOperator.Descending ? " DESC" : " ASC"));
            }
        }
        if (names.Count == 0)
        {
            if (options is null || options.IsAll())
                names.Add("*");
            else
                foreach (SessionToken token in options)
                    names.Add(Quote(token.Value));
        }
        StringBuilder sql = new StringBuilder("SELECT " + string.Join(", ", names) + " FROM " + Quote(table) + Where(conditions));
        if (names[0].StartsWith("MAX("))
            sql.Append(" HAVING COUNT(*) > 0");
        if (order.Count > 0)
            sql.Append(" ORDER BY " + string.Join(", ", order));
        sql.Append(" LIMIT @p0 OFFSET @p1");
        using (SqliteCommand command = Command(sql.ToString(), new object[] { count, Math.Max(offset, 0) }))
            return new QueryResult(command);
    }

    internal bool Exists(string table, ConditionList conditions)
    {
        using (SqliteCommand command = Command("SELECT 1 FROM " + Quote(table) + Where(conditions) + " LIMIT 1", new object[0]))
            return command.ExecuteScalar() != null;
    }

    internal int Update(string table, ValueCollection values, ConditionList conditions)
    {
        List<string> sets = new List<string>();
        for (int i = 0; i < values.Count; i++)
            sets.Add(Quote(values[i].Key) + " = @p" + i);
        using (SqliteCommand command = Command("UPDATE " + Quote(table) + " SET " + string.Join(", ", sets) + Where(conditions), values.Values()))
            return command.ExecuteNonQuery();
    }

    internal void Insert(string table, ValueCollection values)
    {
        List<string> names = new List<string>();
        List<string> marks = new List<string>();
        for (int i = 0; i < values.Count; i++)
        {
            names.Add(Quote(values[i].Key));
            marks.Add("@p" + i);
        }
        using (SqliteCommand command = Command("INSERT INTO " + Quote(table) + " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", marks) + ")", values.Values()))
            command.ExecuteNonQuery();
    }

    /// <summary>
    /// The table's columns, typed from their declared SQL types; the length is the number in
    /// brackets after the type, or 0.
    /// </summary>
    internal ProfileList GetColumns(string table)
    {
        ProfileList columns = new ProfileList();
        using (SqliteCommand command = Command("PRAGMA table_info(" + Quote(table) + ")", new object[0]))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                string declared = Convert.ToString(reader["type"]).ToUpperInvariant();
                int bracket = declared.IndexOf('(');
                int length = 0;
                if (bracket >= 0)
                {
                    int.TryParse(declared.Substring(bracket + 1).TrimEnd(')').Split(',')[0], out length);
                    declared = declared.Substring(0, bracket).Trim();
                }
                columns.Add(new ColumnDescriptor(Convert.ToString(reader["name"]).ToLower(), ToColumnType(declared), length));
            }
        }
        return columns;
    }

    private static ColumnType ToColumnType(string declared)
    {
        switch (declared)
        {
            case "BOOLEAN": case "BOOL": case "BIT": return ColumnType.Boolean;
            case "DATE": return ColumnType.Date;
            case "DATETIME": case "TIMESTAMP": return ColumnType.DateTime;
            case "TIME": return ColumnType.Time;
            case "DECIMAL": case "NUMERIC": case "MONEY": case "REAL": case "DOUBLE": case "FLOAT": return ColumnType.Decimal;
            case "GUID": case "UNIQUEIDENTIFIER": return ColumnType.Guid;
            case "INT64": return ColumnType.Int64;
            case "BIGINT": return ColumnType.BigInt;
            case "INTEGER": case "INT": case "SMALLINT": return ColumnType.Integer;
            default: return ColumnType.String;
        }
    }

    internal BinaryPacket CreatePacket(string command, bool flag)
    {
        return new BinaryPacket(this, command);
    }

    internal RecordHeader ReadHeader(BinaryPacket packet)
    {
        RecordHeader header = new RecordHeader();
        header.Reference = packet.ReadString();
        header.Code = packet.ReadString();
        return header;
    }
}
