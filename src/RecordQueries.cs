/*
 * Reads database rows into query results and tables, and searches period records. FetchFirstRecord
 * fills in default conditions and options, runs the select and returns a result already positioned
 * on its first row. BuildDataTable builds typed columns from the table's column descriptors, then
 * uses that result to copy every row field by field, looked up by caption. The three period
 * helpers each scan connection.ReadRecords() in order, and the nested HashUtil turns SQL predicate
 * text into condition lists and dates into literals.
 */
using System;
using System.Collections.Generic;
using System.Data;

internal static class RecordQueries
{
    public static QueryResult FetchFirstRecord(DbConnection connection, string tableName, ConditionList conditions, QueryOptions options, ColumnSpec columns, int offset, int count)
    {
        QueryResult result;
        // A null condition list becomes an empty one, and null options become a new QueryOptions
        // with its defaults set, so callers can pass null for either.
        if (conditions is null)
            conditions = new ConditionList();
        if (options is null)
        {
            options = new QueryOptions();
            options.SetDefaults();
        }

        result = connection.Select(tableName, options, conditions, columns, offset, count);
        // Returns null both when the select yields no rows and when the first Read fails; a
        // non-null result already sits on its first row.
        if (result.Count > 0)
            if (result.Read())
                return result;
            else
                return null;
        else
            return null;
    }

    public static System.Data.DataTable BuildDataTable(DbConnection connection, string tableName, ConditionList conditions, QueryOptions options, ColumnSpec columns, int offset, int count, bool addIdentAsGuid)
    {
        string caption;
        string columnName;
        System.Data.DataTable table;
        table = new System.Data.DataTable(tableName);
        if (conditions is null)
            conditions = new ConditionList();
        if (options is null)
        {
            options = new QueryOptions();
            options.SetDefaults();
        }

        // The extra column carries an empty caption, which the fill loop uses to tell it apart
        // from the columns read from the database.
        if (addIdentAsGuid)
        {
            table.Columns.Add(StringTable.Get(1764310478), typeof(System.Guid)).Caption = string.Empty;
        }

        ProfileList descriptors = connection.GetColumns(tableName);
        var names = new System.Collections.Generic.List<string>();
        // A single option token equal to the stored marker string selects every column the
        // connection reports for the table, in descriptor order; any other options list names the
        // columns itself, in its own order.
        if (options.Count == 1 && options[0].Value == StringTable.Get(1764304283))
        {
            foreach (ColumnDescriptor descriptor in descriptors)
                names.Add(descriptor.Name);
        }
        else
        {
            foreach (SessionToken token in options)
                names.Add(token.Value);
        }

        foreach (var name in names)
        {
            ColumnDescriptor descriptor = descriptors.FindByName(name);
            columnName = descriptor.Name;
            caption = descriptor.Name;
            // A database column whose upper-cased name equals the extra column's name is added
            // under a different column name so the two do not clash. Its caption keeps the field
            // name that the fill loop reads from the result.
            if (addIdentAsGuid && caption.ToUpper() == StringTable.Get(1764310478))
            {
                columnName = StringTable.Get(1764310471);
                caption = StringTable.Get(1764310478);
            }

            // Maps the descriptor's type to a .NET column type: Date and DateTime both become
            // DateTime, Int64 and BigInt both become long, and String and every unlisted type
            // become string.
            switch (descriptor.DataType)
            {
                case ColumnType.Boolean:
                    {
                        table.Columns.Add(columnName, typeof(bool)).Caption = caption;
                        break;
                    }
                case ColumnType.Date:
                case ColumnType.DateTime:
                    {
                        table.Columns.Add(columnName, typeof(System.DateTime)).Caption = caption;
                        break;
                    }
                case ColumnType.Time:
                    {
                        table.Columns.Add(columnName, typeof(System.TimeSpan)).Caption = caption;
                        break;
                    }
                case ColumnType.Decimal:
                    {
                        table.Columns.Add(columnName, typeof(decimal)).Caption = caption;
                        break;
                    }
                case ColumnType.Guid:
                    {
                        table.Columns.Add(columnName, typeof(System.Guid)).Caption = caption;
                        break;
                    }
                case ColumnType.Int64:
                case ColumnType.BigInt:
                    {
                        table.Columns.Add(columnName, typeof(long)).Caption = caption;
                        break;
                    }
                case ColumnType.Integer:
                    {
                        table.Columns.Add(columnName, typeof(int)).Caption = caption;
                        break;
                    }
                case ColumnType.String:
                    {
                        table.Columns.Add(columnName, typeof(string)).Caption = caption;
                        break;
                    }

                default:
                    {
                        table.Columns.Add(columnName, typeof(string)).Caption = caption;
                        break;
                    }
            }
        }

        // The result is already on its first row, so the do-while copies that row before each
        // further Read.
        QueryResult result = FetchFirstRecord(connection, tableName, conditions, options, columns, offset, count);
        if (result is object)
        {
            do
            {
                System.Data.DataRow row = table.NewRow();
                if (addIdentAsGuid)
                {
                    // Each row gets a freshly generated Guid, not one read from the database.
                    row[StringTable.Get(1764310478)] = System.Guid.NewGuid();
                }

                foreach (System.Data.DataColumn column in table.Columns)
                {
                    // Captions hold the result's field names; the empty caption marks the
                    // generated Guid column, which is skipped here.
                    if (!string.IsNullOrEmpty(column.Caption))
                    {
                        if (column.DataType == typeof(bool))
                        {
                            row[column.ColumnName] = result.Field(column.Caption).AsBoolean();
                        }
                        else if (column.DataType == typeof(System.DateTime))
                        {
                            row[column.ColumnName] = result.Field(column.Caption).AsDateTime();
                        }
                        else if (column.DataType == typeof(System.TimeSpan))
                        {
                            row[column.ColumnName] = result.Field(column.Caption).AsTimeSpan();
                        }
                        else if (column.DataType == typeof(decimal))
                        {
                            row[column.ColumnName] = result.Field(column.Caption).AsDecimal();
                        }
                        else if (column.DataType == typeof(System.Guid))
                        {
                            // Guid columns are read as text and parsed, so the field must hold a
                            // Guid in a form the Guid string constructor accepts.
                            row[column.ColumnName] = new System.Guid(result.Field(column.Caption).AsString());
                        }
                        else if (column.DataType == typeof(long))
                        {
                            row[column.ColumnName] = result.Field(column.Caption).AsInt64();
                        }
                        else if (column.DataType == typeof(int))
                        {
                            row[column.ColumnName] = result.Field(column.Caption).AsInt32();
                        }
                        else
                        {
                            row[column.ColumnName] = result.Field(column.Caption).AsString();
                        }
                    }
                }

                table.Rows.Add(row);
            }
            while (result.Read());
        }

        return table;
    }

    public static PeriodRecord FindByName(Connection connection, string label)
    {
        PeriodRecord current = null;
        PeriodRecord found = null;
        // A linear scan that returns the first record whose label matches ignoring case, by
        // lower-casing both sides, or null when none matches.
        foreach (var record in connection.ReadRecords())
        {
            current = record;
            if (current.Label.ToLower() == label.ToLower())
            {
                found = current;
                break;
            }
        }

        return found;
    }

    public static PeriodRecord FindById(Connection connection, int number)
    {
        PeriodRecord current = null;
        PeriodRecord found = null;
        // Returns the first record whose Number equals the given number, or null when none does.
        foreach (var record in connection.ReadRecords())
        {
            current = record;
            if (current.Number == number)
            {
                found = current;
                break;
            }
        }

        return found;
    }

    public static System.Collections.Generic.List<PeriodRecord> FilterByDate(Connection connection, bool onlyValid, System.DateTime date)
    {
        var result = new System.Collections.Generic.List<PeriodRecord>();
        foreach (var record in connection.ReadRecords())
        {
            bool include = true;
            if (onlyValid)
            {
                // With onlyValid, a record is dropped when its EndDate is earlier than date, time
                // of day included. An EndDate at midnight is dropped for a date later that same
                // day, while an EndDate equal to date is kept. Without onlyValid, every record is
                // returned.
                if (record.EndDate < date)
                {
                    include = false;
                }
            }

            if (include)
            {
                result.Add(record);
            }
        }

        return result;
    }

    /// <summary>
    /// Conditions made of SQL predicates given as text, joined with And.
    /// </summary>
    internal static class HashUtil
    {
        public static ConditionList BuildConditions(params string[] predicates)
        {
            ConditionList list = new ConditionList();
            AppendConditions(ref list, predicates);
            return list;
        }

        /// <summary>Appends the predicates to the list, with And between them.</summary>
        public static void AppendConditions(ref ConditionList list, string[] predicates)
        {
            // For predicates P0, P1 and P2 this adds P0, And, P1, And, P2. No And goes before the
            // first one, whatever the list already holds, and an empty array adds nothing.
            for (int i = 0; i < predicates.Length; i++)
            {
                if (i > 0)
                    list.AddAnd();
                list.Add(new Condition(ConditionKind.Text, predicates[i]));
            }
        }

        /// <summary>The date as an SQL text literal, in the form dates are stored.</summary>
        public static string ToDateLiteral(System.DateTime date)
        {
            // Invariant culture keeps the digits and the calendar fixed whatever the current
            // culture is; the time of day is dropped and the result is wrapped in single quotes.
            return "'" + date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "'";
        }
    }
}
