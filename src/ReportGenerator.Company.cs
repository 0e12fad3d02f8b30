using System;
using System.Collections.Generic;

/// <summary>
/// The company data the program works on, reached through AppContext.GetDatabase(): the database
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

    /// <summary>The period that holds today's date, else the last one.</summary>
    public PeriodRecord GetCurrentPeriod()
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

    /// <summary>The home currency code.</summary>
    public string GetCurrency() => this.GetSession().GetSetting("Currency");

    /// <summary>The configured length of account numbers.</summary>
    public int GetAccountLength()
    {
        int length;
        int.TryParse(this.GetSession().GetSetting("AccountLength"), out length);
        return length;
    }

    /// <summary>Whether the zeros of a longer account number go between its two halves.</summary>
    public bool AreAccountZerosInside() => this.GetSession().GetSetting("AccountZerosInside") == "true";

    public string GetDataFolder() => this.GetSession().GetDataFolder();

    /// <summary>The revision of the company database (its user version).</summary>
    public int GetRevision()
    {
        using (var command = GetConnection().Command("PRAGMA user_version", new object[0]))
            return Convert.ToInt32(command.ExecuteScalar());
    }

    public CompanyInfo GetCompanyInfo() => new CompanyInfo(this);

    /// <summary>Forgets the cached company data and closes the database.</summary>
    public void Close()
    {
        if (this.connection != null)
            this.connection.Close();
        this.connection = null;
        this.currentPeriod = null;
    }

    /// <summary>Opens the company database again.</summary>
    public void Reopen() => GetConnection();
}

/// <summary>
/// The company's title and author, and the headers of its records.
/// </summary>
internal sealed class CompanyInfo
{
    private readonly ReportGenerator company;
    public readonly string Title;
    public readonly string Author;

    public CompanyInfo(ReportGenerator company)
    {
        this.company = company;
        this.Title = company.GetSession().GetSetting("CompanyTitle");
        this.Author = company.GetSession().GetSetting("CompanyAuthor");
    }

    public List<RecordHeader> GetRecordHeaders()
    {
        return new List<RecordHeader> { this.company.GetConnection().ReadResult() };
    }
}
