/*
 * Stores typed settings as string values in one database table. Each row is found by a field-name
 * column, an identifier column and, when ReportLevel is nonzero, a report-level column.
 * GetStringValue and TrySetValue both build that key into the shared conditions list, then select,
 * update or insert through the connection, and the typed getters and setters convert values around
 * them. Because conditions and values are instance fields that each call clears and refills, calls
 * on one instance must not overlap.
 */
using System.Data;
internal sealed class DatabaseGateway
{
    private QueryOptions options;
    private ConditionList conditions;
    private ValueCollection values;
    private DbConnection connection;
    private string tableName;
    private int reportLevel;
    public DatabaseGateway(DbConnection connection, string nazevTabulky, int reportLevel)
    {
        this.Connection(connection);
        this.TableName(nazevTabulky);
        this.ReportLevel(reportLevel);
        // Query options get their defaults once here and are reused for every Select.
        this.options = new QueryOptions();
        this.options.SetDefaults();
        this.conditions = new ConditionList();
        this.values = new ValueCollection();
    }

    public DbConnection Connection()
    {
        return this.connection;
    }
    public void Connection(DbConnection value)
    {
        this.connection = value;
    }
    public string TableName()
    {
        return this.tableName;
    }
    public void TableName(string value)
    {
        this.tableName = value;
    }
    public int ReportLevel()
    {
        return this.reportLevel;
    }
    public void ReportLevel(int value)
    {
        this.reportLevel = value;
    }
    public string GetStringValue(string fieldName, string identifier, string defaultValue)
    {
        string rezultat = defaultValue;
        this.conditions.Clear();
        this.conditions.AddCondition(StringTable.Get(1764310513), CompareOp.Equal, Formatter.FromString(fieldName));
        this.conditions.AddAnd();
        this.conditions.AddCondition(StringTable.Get(1764310496), CompareOp.Equal, Formatter.FromString(identifier));
        // A ReportLevel of 0 leaves the level out of the key, so rows are matched on name and
        // identifier alone.
        if (ReportLevel() != 0)
        {
            this.conditions.AddAnd();
            this.conditions.AddCondition(StringTable.Get(1764310303), CompareOp.Equal, Formatter.FromInt(ReportLevel()));
        }

        QueryResult table = this.Connection().Select(this.TableName(), this.options, this.conditions, null, 0, -1);
        // Only the first returned row is read, and with no rows the default is returned.
        // Exceptions from Select are not caught here.
        if (table.Count > 0)
        {
            table.Read();
            rezultat = table.Field(StringTable.Get(1764310282)).AsString();
        }
        else
        {
            rezultat = defaultValue;
        }

        return rezultat;
    }
    public int GetIntValue(string fieldName, string identifier, int defaultValue)
    {
        string value = default(string);
        int result = defaultValue;

        try
        {
            value = this.GetStringValue(fieldName, identifier, string.Empty);
            if (!string.IsNullOrEmpty(value))
            {
                // TryParse sets result to 0 on failure, so the default is restored explicitly; for
                // example, stored text "4.2" yields defaultValue, not 0.
                if (!int.TryParse(value, out result)) result = defaultValue;
            }
        }
        catch
        {
            result = defaultValue;
        }
        return result;
    }

    public bool GetBoolValue(string fieldName, string identifier, bool defaultValue)
    {
        string value = default(string);

        bool result = defaultValue;

        try
        {
            value = this.GetStringValue(fieldName, identifier, string.Empty);

            if (!string.IsNullOrEmpty(value))
            {
                // Any non-empty value other than the entry SetBoolValue writes for false reads as
                // true. A missing row or an empty value keeps the default.
                result = (value != StringTable.Get(1764303845));
            }
        }
        catch
        {
            result = defaultValue;
        }

        return result;
    }
    public decimal GetDecimalValue(string fieldName, string identifier, decimal defaultValue)
    {
        string value = default(string);
        decimal result = defaultValue;

        try
        {
            value = this.GetStringValue(fieldName, identifier, string.Empty);

            if (!string.IsNullOrEmpty(value))
            {
                // Parsing uses the current culture, the same one that SetDecimalValue's ToString
                // uses, so values round-trip only while the culture stays the same.
                if (!decimal.TryParse(value, out result)) result = defaultValue;
            }
        }
        catch
        {
            result = defaultValue;
        }
        return result;
    }
    public bool TrySetValue(string fieldName, string identifier, string value)
    {
        bool result = false;

        try
        {
            this.conditions.Clear();
            this.conditions.AddCondition(StringTable.Get(1764310513), CompareOp.Equal, Formatter.FromString(fieldName));
            this.conditions.AddAnd();
            this.conditions.AddCondition(StringTable.Get(1764310496), CompareOp.Equal, Formatter.FromString(identifier));
            if (this.ReportLevel() != 0)
            {
                this.conditions.AddAnd();
                this.conditions.AddCondition(StringTable.Get(1764310303), CompareOp.Equal, Formatter.FromInt(this.ReportLevel()));
            }

            // If the key exists, only the value column is updated, and success means at least one
            // row changed. If the key is missing, a full row is inserted, including the level
            // column only when ReportLevel is nonzero.
            if (this.Connection().Exists(this.TableName(), this.conditions))
            {
                this.values.Clear();

                this.values.AddValue(StringTable.Get(1764310282), Formatter.FromString(value));
                result = this.Connection().Update(this.TableName(), this.values, this.conditions) > 0;
            }
            else
            {
                this.values.Clear();
                this.values.AddValue(StringTable.Get(1764310513), Formatter.FromString(fieldName));
                this.values.AddValue(StringTable.Get(1764310496), Formatter.FromString(identifier));
                this.values.AddValue(StringTable.Get(1764310282), Formatter.FromString(value));
                if (this.ReportLevel() != 0)
                {
                    this.values.AddValue(StringTable.Get(1764310303), Formatter.FromInt(this.ReportLevel()));
                }
                this.Connection().Insert(this.TableName(), this.values);

                // An insert counts as success once it returns without throwing.
                result = true;
            }
        }
        catch
        {
        }

        // Any exception from Exists, Update or Insert is swallowed and reported as false.
        return result;
    }
    public bool SetIntValue(string fieldName, string identifier, int value)
    {
        return this.TrySetValue(fieldName, identifier, value.ToString());
    }
    public bool SetBoolValue(string fieldName, string identifier, bool value)
    {
        // Writes one of two table entries; GetBoolValue treats only the false entry as false.
        return this.TrySetValue(fieldName, identifier, value ? StringTable.Get(1764303628) : StringTable.Get(1764303845));
    }
    public bool SetDecimalValue(string fieldName, string identifier, decimal value)
    {
        return this.TrySetValue(fieldName, identifier, value.ToString());
    }
}
