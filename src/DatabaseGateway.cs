using System.Data;
internal sealed class DatabaseGateway
{
    private QueryOptions options;
    private ConditionList conditions;
    private ValueCollection values;
    private DbConnection connection;
    private string tableName;
    private int reportLevel;
    public DatabaseGateway(DbConnection connection, string nazevTabulky, int writeTimeOut)
    {
        this.Connection(connection);
        this.TableName(nazevTabulky);
        this.ReportLevel(writeTimeOut);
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
        if (ReportLevel() != 0)
        {
            this.conditions.AddAnd();
            this.conditions.AddCondition(StringTable.Get(1764310303), CompareOp.Equal, Formatter.FromInt(ReportLevel()));
        }

        QueryResult table = this.Connection().Select(this.TableName(), this.options, this.conditions, null, 0, -1);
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
        int kodovaciTypRecordu = defaultValue;

        try
        {
            value = this.GetStringValue(fieldName, identifier, string.Empty);
            if (!string.IsNullOrEmpty(value))
            {
                if (!int.TryParse(value, out kodovaciTypRecordu)) kodovaciTypRecordu = defaultValue;
            }
        }
        catch
        {
            int typRecordu = defaultValue;
            kodovaciTypRecordu = typRecordu;
        }
        return kodovaciTypRecordu;
    }

    public bool GetBoolValue(string fieldName, string identifier, bool defaultValue)
    {
        string value = default(string);

        bool rozbaleno = defaultValue;

        try
        {
            value = this.GetStringValue(fieldName, identifier, string.Empty);

            if (!string.IsNullOrEmpty(value))
            {
                rozbaleno = (value != StringTable.Get(1764303845));
            }
        }
        catch
        {
            rozbaleno = defaultValue;
        }

        return rozbaleno;
    }
    public decimal GetDecimalValue(string fieldName, string identifier, decimal defaultValue)
    {
        string value = default(string);
        decimal text = defaultValue;

        try
        {
            value = this.GetStringValue(fieldName, identifier, string.Empty);

            if (!string.IsNullOrEmpty(value))
            {
                if (!decimal.TryParse(value, out text)) text = defaultValue;
            }
        }
        catch
        {
            decimal hodnota = defaultValue;
            text = hodnota;
        }
        return text;
    }
    public bool TrySetValue(string fieldName, string identifier, string nazevParametru)
    {
        bool rozbaleno = false;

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

            if (this.Connection().Exists(this.TableName(), this.conditions))
            {
                this.values.Clear();

                this.values.AddValue(StringTable.Get(1764310282), Formatter.FromString(nazevParametru));
                bool updateRecord = this.Connection().Update(this.TableName(), this.values, this.conditions) > 0;

                rozbaleno = updateRecord;
            }
            else
            {
                this.values.Clear();
                this.values.AddValue(StringTable.Get(1764310513), Formatter.FromString(fieldName));
                this.values.AddValue(StringTable.Get(1764310496), Formatter.FromString(identifier));
                this.values.AddValue(StringTable.Get(1764310282), Formatter.FromString(nazevParametru));
                if (this.ReportLevel() != 0)
                {
                    this.values.AddValue(StringTable.Get(1764310303), Formatter.FromInt(this.ReportLevel()));
                }
                this.Connection().Insert(this.TableName(), this.values);

                rozbaleno = true;
            }
        }
        catch
        {
        }

        return rozbaleno;
    }
    public bool SetIntValue(string fieldName, string identifier, int pocetMesicu)
    {
        return this.TrySetValue(fieldName, identifier, pocetMesicu.ToString());
    }
    public bool SetBoolValue(string fieldName, string identifier, bool vyhladavat)
    {
        return this.TrySetValue(fieldName, identifier, vyhladavat ? StringTable.Get(1764303628) : StringTable.Get(1764303845));
    }
    public bool SetDecimalValue(string fieldName, string identifier, decimal datumDo)
    {
        return this.TrySetValue(fieldName, identifier, datumDo.ToString());
    }
}
