using System;
using System.Collections.Generic;

/// <summary>
/// The company data the program works on, reached through AppContext.cih(): the database
/// connection, the current accounting period, the home currency and the company's settings.
/// </summary>
internal sealed partial class ReportGenerator
{
    private Connection connection;
    private PeriodRecord currentPeriod;

    public Connection GetConnection()
    {
        if (this.connection is null)
        {
            this.connection = new Connection();
            this.connection.Open(this.GetSession().GetDatabaseFile());
        }
        return this.connection;
    }

    public Connection cjd() => GetConnection();

    public Connection Connection() => GetConnection();

    /// <summary>The period that holds today's date, else the last one.</summary>
    public PeriodRecord GetInfo()
    {
        if (this.currentPeriod is null)
        {
            foreach (PeriodRecord record in GetConnection().ReadRecords())
            {
                this.currentPeriod = record;
                if (record.StartDate <= DateTime.Today && DateTime.Today <= record.EndDate)
                    break;
            }
        }
        return this.currentPeriod;
    }

    public PeriodRecord cjf() => GetInfo();

    public PeriodRecord Company() => GetInfo();

    /// <summary>The home currency code.</summary>
    public string GetCurrency() => this.GetSession().GetSetting("Currency");

    public string bhq() => GetCurrency();

    public string GetCode() => GetCurrency();

    /// <summary>The configured length of account numbers.</summary>
    public int cja()
    {
        int length;
        int.TryParse(this.GetSession().GetSetting("AccountLength"), out length);
        return length;
    }

    /// <summary>Whether the zeros of a longer account number go between its two halves.</summary>
    public bool cjh() => this.GetSession().GetSetting("AccountZerosInside") == "true";

    public string bhl() => this.GetSession().GetDataFolder();

    /// <summary>The revision of the company database (its user version).</summary>
    public int bhi()
    {
        using (var command = GetConnection().Command("PRAGMA user_version", new object[0]))
            return Convert.ToInt32(command.ExecuteScalar());
    }

    public CompanyInfo cjc() => new CompanyInfo(this);

    /// <summary>Forgets the cached company data and closes the database.</summary>
    public void cji()
    {
        if (this.connection != null)
            this.connection.Close();
        this.connection = null;
        this.currentPeriod = null;
    }

    /// <summary>Opens the company database again.</summary>
    public void cjg() => GetConnection();
}

/// <summary>
/// The company's title and author, and the headers of its records.
/// </summary>
internal sealed class CompanyInfo
{
    private readonly ReportGenerator company;
    public readonly string ajs;
    public readonly string ajt;

    public CompanyInfo(ReportGenerator company)
    {
        this.company = company;
        this.ajs = company.GetSession().GetSetting("CompanyTitle");
        this.ajt = company.GetSession().GetSetting("CompanyAuthor");
    }

    public CompanyInfo cbq() => this;

    public List<RecordHeader> cbs()
    {
        return new List<RecordHeader> { this.company.GetConnection().ReadResult() };
    }
}
