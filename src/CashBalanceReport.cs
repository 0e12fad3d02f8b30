/*
 * Computes balances for bank and cash accounts as of a given date, totals them per currency, and
 * keeps the four options that decide which accounts are included. BuildSummary calls LoadBalances
 * once for bank accounts and once for cash accounts. LoadBalances reads the account list for the
 * current period and keeps the accounts allowed by that kind's include flag or code filter. It
 * then adds or subtracts dated movements page by page. BuildSummary turns both tables into
 * CashBankRecord items and per-currency CurrencyAmounts; settings load from and save to a
 * SettingsStore, and EditSettings shows them in OptionsForm.
 */
using System.Collections.Generic;
using System.Data;

internal sealed class CashBalanceReport
{
	private AppContext session;

	private string configPath;

	private string errorText;

	/// <summary>
	/// Include flag for bank accounts: when true, LoadBalances keeps every bank account; otherwise
	/// it keeps only those whose code appears in AccountFilter.
	/// </summary>
	private bool showZeroBalances;

	/// <summary>
	/// Code list for bank accounts, used only when ShowZeroBalances is false.
	/// </summary>
	private string accountFilter;

	/// <summary>
	/// Include flag for cash accounts, paired with ReportTitle the same way ShowZeroBalances is
	/// paired with AccountFilter.
	/// </summary>
	private bool hideSettled;

	/// <summary>
	/// Code list for cash accounts, used only when HideSettled is false.
	/// </summary>
	private string reportTitle;

	/// <summary>
	/// Both include flags default to true, which is also the store fallback in LoadSettings. The
	/// two code lists stay null until loaded.
	/// </summary>
	public CashBalanceReport(AppContext session, string configPath)
	{
		SetSession(session);
		SetConfigPath(configPath);
		SetShowZeroBalances(true);
		SetHideSettled(true);
	}

	public AppContext GetSession()
	{
		return session;
	}

	public void SetSession(AppContext value)
	{
		session = value;
	}

	public string GetConfigPath()
	{
		return configPath;
	}

	public void SetConfigPath(string value)
	{
		configPath = value;
	}

	public string GetErrorText()
	{
		return errorText;
	}

	private void SetErrorText(string value)
	{
		errorText = value;
	}

	public bool GetShowZeroBalances()
	{
		return showZeroBalances;
	}

	public void SetShowZeroBalances(bool value)
	{
		showZeroBalances = value;
	}

	public string GetAccountFilter()
	{
		return accountFilter;
	}

	public void SetAccountFilter(string value)
	{
		accountFilter = value;
	}

	public bool GetHideSettled()
	{
		return hideSettled;
	}

	public void SetHideSettled(bool value)
	{
		hideSettled = value;
	}

	public string GetReportTitle()
	{
		return reportTitle;
	}

	public void SetReportTitle(string value)
	{
		reportTitle = value;
	}

	/// <summary>
	/// Loads first, shows OptionsForm bound to this object, and reports true only for OK followed
	/// by a successful save.
	/// </summary>
	public bool EditSettings()
	{
		bool result = false;
		if (!LoadSettings())
		{
			GetSession().ShowMessage(GetErrorText(), false);
			return result;
		}
		using (OptionsForm form = new OptionsForm())
		{
			form.Settings(this);
			if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK && SaveSettings())
			{
				result = true;
			}
		}
		return result;
	}

	public bool LoadSettings()
	{
		SettingsStore store = new SettingsStore(GetConfigPath(), false);
		SetShowZeroBalances(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764295111), true));
		SetAccountFilter(store.ReadString(StringTable.iv(1764295116), StringTable.iv(1764295137), string.Empty));
		SetHideSettled(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764294935), true));
		SetReportTitle(store.ReadString(StringTable.iv(1764295116), StringTable.iv(1764294961), string.Empty));
		store.Release();
		store = null;
		return true;
	}

	/// <summary>
	/// Save comes before Content so the new config path string holds the written values, which the
	/// next LoadSettings reads.
	/// </summary>
	public bool SaveSettings()
	{
		SettingsStore store = new SettingsStore(string.Empty, false);
		store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764295111), GetShowZeroBalances(), false);
		store.WriteString(StringTable.iv(1764295116), StringTable.iv(1764295137), GetAccountFilter(), false);
		store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764294935), GetHideSettled(), false);
		store.WriteString(StringTable.iv(1764295116), StringTable.iv(1764294961), GetReportTitle(), false);
		store.Save();
		SetConfigPath(store.Content());
		store.Release();
		store = null;
		return true;
	}

	/// <summary>
	/// Returns false if either LoadBalances call returns null, as it does on cancellation. Bank
	/// rows are processed before cash rows, so records lists bank accounts first and currencies
	/// appear in totals in first-seen order.
	/// </summary>
	public bool BuildSummary(System.DateTime date, out List<CashBankRecord> records, out List<CurrencyAmounts> totals)
	{
		bool result = false;
		records = new List<CashBankRecord>();
		totals = new List<CurrencyAmounts>();
		CashBankRecord record = null;
		DataTable bankBalances = LoadBalances(bankAccounts: true, date);
		if (bankBalances == null)
		{
			return result;
		}
		DataTable cashBalances = LoadBalances(bankAccounts: false, date);
		if (cashBalances == null)
		{
			return result;
		}
		DataTable currencyTable = new DataTable(StringTable.iv(1764294951));
		currencyTable.Columns.Add(StringTable.iv(1764308003), typeof(string));
		currencyTable.Columns.Add(StringTable.iv(1764294996), typeof(decimal));
		currencyTable.Columns.Add(StringTable.iv(1764294981), typeof(decimal));
		currencyTable.Columns.Add(StringTable.iv(1764295018), typeof(decimal));
		DataRow[] matches = null;
		DataRow currencyRow = null;
		// Pass 1 reads bank balances and pass 2 reads cash balances; the pass number decides which
		// per-currency column receives the amount.
		for (int i = 1; i <= 2; i++)
		{
			foreach (DataRow row in (i == 1) ? bankBalances.Rows : cashBalances.Rows)
			{
				record = new CashBankRecord();
				record.Zkratka = row[StringTable.iv(1764294813)].ToString();
				record.Popis = row[StringTable.iv(1764294795)].ToString();
				record.Castka = (decimal)row[StringTable.iv(1764294791)];
				// An empty currency on a row is shown as the session's default currency.
				record.Mena = (string.IsNullOrEmpty(row[StringTable.iv(1764308003)].ToString()) ? GetSession().GetDatabase().GetCurrency() : row[StringTable.iv(1764308003)].ToString());
				records.Add(record);
				// Grouping uses the shown currency, so an empty currency joins the default one.
				matches = currencyTable.Select(string.Format(StringTable.iv(1764294836), record.Mena));
				if (matches.Length == 0)
				{
					currencyRow = currencyTable.NewRow();
					currencyRow[StringTable.iv(1764308003)] = record.Mena;
					currencyRow[StringTable.iv(1764294996)] = 0m;
					currencyRow[StringTable.iv(1764294981)] = 0m;
					currencyRow[StringTable.iv(1764295018)] = 0m;
					currencyTable.Rows.Add(currencyRow);
				}
				else
				{
					currencyRow = matches[0];
				}
				currencyRow.BeginEdit();
				if (i == 1)
				{
					currencyRow[StringTable.iv(1764294996)] = (decimal)currencyRow[StringTable.iv(1764294996)] + (decimal)row[StringTable.iv(1764294791)];
				}
				else
				{
					currencyRow[StringTable.iv(1764294981)] = (decimal)currencyRow[StringTable.iv(1764294981)] + (decimal)row[StringTable.iv(1764294791)];
				}
				// Every amount also goes into the total column. Example: EUR bank 100 and EUR cash
				// 30 give bank 100, cash 30 and total 130.
				currencyRow[StringTable.iv(1764295018)] = (decimal)currencyRow[StringTable.iv(1764295018)] + (decimal)row[StringTable.iv(1764294791)];
				currencyRow.AcceptChanges();
			}
		}
		foreach (DataRow totalRow in currencyTable.Rows)
		{
			CurrencyAmounts amounts = new CurrencyAmounts();
			amounts.Mena = (string.IsNullOrEmpty(totalRow[StringTable.iv(1764308003)].ToString()) ? GetSession().GetDatabase().GetCurrency() : totalRow[StringTable.iv(1764308003)].ToString());
			amounts.CastkaUcet = (decimal)totalRow[StringTable.iv(1764294996)];
			amounts.CastkaHotovost = (decimal)totalRow[StringTable.iv(1764294981)];
			amounts.CastkaCelkem = (decimal)totalRow[StringTable.iv(1764295018)];
			totals.Add(amounts);
		}
		result = true;
		return result;
	}

	/// <summary>
	/// Returns a table of account code, description, balance and currency, or null if the session
	/// was cancelled. The starting balance comes from the account record, and movements dated on or
	/// before the given date are then applied to it.
	/// </summary>
	private DataTable LoadBalances(bool bankAccounts, System.DateTime date)
	{
		DataTable result = null;
		bool includeAll = bankAccounts ? GetShowZeroBalances() : GetHideSettled();
		string filter = bankAccounts ? GetAccountFilter() : GetReportTitle();
		// The filter list and each account code are wrapped with the same format string and
		// compared upper-cased, so the membership check ignores case in the code.
		filter = string.Format(StringTable.iv(1764294823), filter).ToUpper();
		DataTable balances = new DataTable(StringTable.iv(1764294867));
		balances.Columns.Add(StringTable.iv(1764294813), typeof(string));
		balances.Columns.Add(StringTable.iv(1764294795), typeof(string));
		balances.Columns.Add(StringTable.iv(1764294791), typeof(decimal));
		balances.Columns.Add(StringTable.iv(1764308003), typeof(string));
		DataColumn[] primaryKey = new DataColumn[1]
		{
			balances.Columns[StringTable.iv(1764294813)]
		};
		balances.PrimaryKey = primaryKey;
		string[] conditionTexts = new string[2]
		{
			string.Format(StringTable.iv(1764294863), GetSession().GetDatabase().GetCurrentPeriod().Number),
			null
		};
		conditionTexts[1] = string.Format(StringTable.iv(1764294896), bankAccounts ? StringTable.iv(1764294685) : StringTable.iv(1764294885));
		ConditionList conditions = RecordQueries.HashUtil.BuildConditions(conditionTexts);
		// Fetches account records with offset 0 and a count of -1. The do-while processes the
		// record already returned before each Read call.
		QueryResult query = RecordQueries.FetchFirstRecord(GetSession().GetDatabase().GetConnection(), StringTable.iv(1764294677), conditions, null, null, 0, -1);
		if (query != null)
		{
			do
			{
				string code = query.Field(StringTable.iv(1764294660)).AsString().ToUpper();
				// Accounts not allowed by the include flag or filter are skipped, and so is a code
				// already added, which keeps the primary-key column unique. In a do-while,
				// continue still runs Read, so the loop moves on to the next record.
				if ((!includeAll && !filter.Contains(string.Format(StringTable.iv(1764294823), code))) || balances.Select(string.Format(StringTable.iv(1764294704), code)).Length > 0)
				{
					continue;
				}
				DataRow balanceRow = balances.NewRow();
				balanceRow[StringTable.iv(1764294813)] = code;
				balanceRow[StringTable.iv(1764294795)] = query.Field(StringTable.iv(1764294795)).AsString();
				balanceRow[StringTable.iv(1764294791)] = query.Field(StringTable.iv(1764294694)).AsDecimal();
				balanceRow[StringTable.iv(1764308003)] = query.Field(StringTable.iv(1764308003)).AsString();
				balances.Rows.Add(balanceRow);
			}
			while (query.Read());
		}
		if (balances.Rows.Count > 0)
		{
			string[] movementConditionTexts = new string[2]
			{
				string.Format(StringTable.iv(1764294863), GetSession().GetDatabase().GetCurrentPeriod().Number),
				StringTable.iv(1764294740)
			};
			ConditionList movementConditions = RecordQueries.HashUtil.BuildConditions(movementConditionTexts);
			DataRow[] matches = null;
			decimal amount = 0m;
			// Movements are read in pages of 10000 records, moving the offset forward until a page
			// comes back null.
			int pageSize = 10000;
			int offset = 0;
			while (true)
			{
				QueryResult page = RecordQueries.FetchFirstRecord(GetSession().GetDatabase().GetConnection(), bankAccounts ? StringTable.iv(1764294773) : StringTable.iv(1764294726), movementConditions, null, null, offset, pageSize);
				if (page == null)
				{
					break;
				}
				do
				{
					// Cancellation stops handling rows of the current page, and the check after
					// the loops then makes the method return null.
					if (GetSession().IsCancelled())
					{
						break;
					}
					// A movement is ignored when its first checked field is empty, its date is
					// DateTime.MinValue, its currency equals a fixed string, or its date is after
					// the requested date. The requested date's time part is dropped, so movements
					// on that day still count.
					if (string.IsNullOrEmpty(page.Field(StringTable.iv(1764294756)).AsString()) || page.Field(StringTable.iv(1764296593)).AsDateTime() == System.DateTime.MinValue || page.Field(StringTable.iv(1764308003)).AsString() == StringTable.iv(1764296591) || page.Field(StringTable.iv(1764296593)).AsDateTime() > date.Date)
					{
						continue;
					}
					// The account key field differs for bank and cash movements; movements for
					// accounts not in the table are ignored.
					matches = balances.Select(string.Format(StringTable.iv(1764294704), page.Field(bankAccounts ? StringTable.iv(1764296629) : StringTable.iv(1764296634)).AsString()));
					if (matches.Length != 0)
					{
						matches[0].BeginEdit();
						// A movement with a currency uses one amount field, and one without a
						// currency uses another; the boolean field chooses subtraction. Example: a
						// balance of 1000 and an amount of 200 give 800 when the flag is set and
						// 1200 when it is not.
						amount = ((!string.IsNullOrEmpty(page.Field(StringTable.iv(1764308003)).AsString())) ? page.Field(StringTable.iv(1764296608)).AsDecimal() : page.Field(StringTable.iv(1764296657)).AsDecimal());
						if (page.Field(StringTable.iv(1764296654)).AsBoolean())
						{
							matches[0][StringTable.iv(1764294791)] = (decimal)matches[0][StringTable.iv(1764294791)] - amount;
						}
						else
						{
							matches[0][StringTable.iv(1764294791)] = (decimal)matches[0][StringTable.iv(1764294791)] + amount;
						}
						matches[0].AcceptChanges();
					}
				}
				while (page.Read());
				offset += pageSize;
			}
		}
		if (GetSession().IsCancelled())
		{
			return result;
		}
		result = balances;
		return result;
	}
}
