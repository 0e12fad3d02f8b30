using System.Collections.Generic;
using System.Data;

/// <summary>
/// Builds the overdue-document report: three age bands and the top partners by remaining amount.
/// </summary>
internal sealed class AgingReport
{
	private AppContext session;

	private string configPath;

	private RecordArchive settings;

	private string errorText;

	private bool includeNotDue;

	private bool includeBlocked;

	private bool includeAdvances;

	private int daysLimit;

	private decimal threshold;

	private bool includeTotals;

	private System.DateTime reportDate;

	private int topItemCount;

	public AgingReport(AppContext session, string configPath, RecordArchive settings)
	{
		SetSession(session);
		SetConfigPath(configPath);
		SetSettings(settings);
		SetIncludeNotDue(false);
		SetDaysLimit(0);
		SetIncludeBlocked(true);
		SetIncludeAdvances(false);
		SetTopItemCount(20);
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

	public RecordArchive GetSettings()
	{
		return settings;
	}

	public void SetSettings(RecordArchive value)
	{
		settings = value;
	}

	public string GetErrorText()
	{
		return errorText;
	}

	private void SetErrorText(string value)
	{
		errorText = value;
	}

	public bool GetIncludeNotDue()
	{
		return includeNotDue;
	}

	public void SetIncludeNotDue(bool value)
	{
		includeNotDue = value;
	}

	public bool GetIncludeBlocked()
	{
		return includeBlocked;
	}

	public void SetIncludeBlocked(bool value)
	{
		includeBlocked = value;
	}

	public bool GetIncludeAdvances()
	{
		return includeAdvances;
	}

	public void SetIncludeAdvances(bool value)
	{
		includeAdvances = value;
	}

	public int GetDaysLimit()
	{
		return daysLimit;
	}

	public void SetDaysLimit(int value)
	{
		daysLimit = value;
	}

	public decimal GetThreshold()
	{
		return threshold;
	}

	public void SetThreshold(decimal value)
	{
		threshold = value;
	}

	public bool GetIncludeTotals()
	{
		return includeTotals;
	}

	public void SetIncludeTotals(bool value)
	{
		includeTotals = value;
	}

	public System.DateTime GetReportDate()
	{
		return reportDate;
	}

	public void SetReportDate(System.DateTime value)
	{
		reportDate = value;
	}

	public int GetTopItemCount()
	{
		return topItemCount;
	}

	public void SetTopItemCount(int value)
	{
		topItemCount = value;
	}

	public bool EditSettings()
	{
		bool result = false;
		if (!LoadSettings())
		{
			GetSession().ShowMessage(GetErrorText(), false);
			return result;
		}
		using (SettingsForm3 form = new SettingsForm3())
		{
			form.Settings(this);
			if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK && SaveSettings())
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Three of the values come from the settings object rather than the store, so saving writes
	/// them back there.
	/// </summary>
	public bool LoadSettings()
	{
		SettingsStore store = new SettingsStore(GetConfigPath(), false);
		SetIncludeNotDue(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764302385), false));
		SetDaysLimit(store.ReadInt(StringTable.iv(1764295116), StringTable.iv(1764302408), 0));
		SetIncludeBlocked(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764302451), true));
		SetIncludeAdvances(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764302236), false));
		SetTopItemCount(store.ReadInt(StringTable.iv(1764295116), StringTable.iv(1764302211), 20));
		SetIncludeTotals(GetSettings().GetUseFilter());
		SetReportDate(GetSettings().GetLastRun());
		SetThreshold(GetSettings().GetThreshold());
		store.Release();
		store = null;
		return true;
	}

	public bool SaveSettings()
	{
		SettingsStore store = new SettingsStore(string.Empty, false);
		store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764302385), GetIncludeNotDue(), false);
		store.WriteInt(StringTable.iv(1764295116), StringTable.iv(1764302408), GetDaysLimit(), false);
		store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764302451), GetIncludeBlocked(), false);
		store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764302236), GetIncludeAdvances(), false);
		store.WriteInt(StringTable.iv(1764295116), StringTable.iv(1764302211), GetTopItemCount(), false);
		GetSettings().SetUseFilter(GetIncludeTotals());
		GetSettings().SetLastRun(GetReportDate());
		GetSettings().SetThreshold(GetThreshold());
		store.Save();
		SetConfigPath(store.Content());
		store.Release();
		store = null;
		return true;
	}

	/// <summary>
	/// Date of the latest matching bank movement, newest first with a limit of 1; when none is
	/// found the fixed fallback text is used.
	/// </summary>
	public string GetReportDateText()
	{
		string result = string.Empty;
		string text = StringTable.iv(1764302261);
		ColumnSpec sortSpec = new ColumnSpec();
		sortSpec.Add(StringTable.iv(1764296593), FilterOperator.Descending);
		string[] conditions = new string[3]
		{
			string.Format(StringTable.iv(1764294863), GetSession().GetDatabase().GetCurrentPeriod().Number),
			StringTable.iv(1764294740),
			StringTable.iv(1764302094)
		};
		QueryResult query = RecordQueries.FetchFirstRecord(GetSession().GetDatabase().GetConnection(), StringTable.iv(1764294773), RecordQueries.HashUtil.BuildConditions(conditions), null, sortSpec, 0, 1);
		if (query != null)
		{
			text = query.Field(StringTable.iv(1764296593)).AsDateTime().ToString(StringTable.iv(1764302129));
		}
		result = string.Format(StringTable.iv(1764302112), text);
		return result;
	}

	/// <summary>
	/// Returns false, with partial output, if the user cancels while rows are being scanned.
	/// </summary>
	public bool BuildAgingReport(ReportGenerator report, out List<DocumentGroup> groups, out List<ReportSection> sections)
	{
		bool result = false;
		groups = new List<DocumentGroup>();
		sections = new List<ReportSection>();
		DataTable dataTable = new DataTable(StringTable.iv(1764301917));
		dataTable.Columns.Add(StringTable.iv(1764301889), typeof(string));
		dataTable.Columns.Add(StringTable.iv(1764301950), typeof(string));
		dataTable.Columns.Add(StringTable.iv(1764301935), typeof(decimal));
		dataTable.Columns.Add(StringTable.iv(1764320139), typeof(int));
		dataTable.Columns.Add(StringTable.iv(1764320191), typeof(int));
		DataColumn[] primaryKey = new DataColumn[1]
		{
			dataTable.Columns[StringTable.iv(1764301889)]
		};
		dataTable.PrimaryKey = primaryKey;
		DataTable dataTable2 = new DataTable(StringTable.iv(1764320162));
		dataTable2.Columns.Add(StringTable.iv(1764320206), typeof(int));
		dataTable2.Columns.Add(StringTable.iv(1764299397), typeof(string));
		dataTable2.Columns.Add(StringTable.iv(1764301935), typeof(decimal));
		dataTable2.Columns.Add(StringTable.iv(1764320191), typeof(int));
		DataColumn[] primaryKey2 = new DataColumn[1]
		{
			dataTable2.Columns[StringTable.iv(1764320206)]
		};
		dataTable2.PrimaryKey = primaryKey2;
		// Band rows 1 to 3 are created up front, so the band lookup below always finds a row.
		DataRow dataRow = dataTable2.NewRow();
		dataRow[StringTable.iv(1764320206)] = 1;
		dataRow[StringTable.iv(1764299397)] = StringTable.iv(1764320243);
		dataRow[StringTable.iv(1764301935)] = 0m;
		dataRow[StringTable.iv(1764320191)] = 0;
		dataTable2.Rows.Add(dataRow);
		dataRow = dataTable2.NewRow();
		dataRow[StringTable.iv(1764320206)] = 2;
		dataRow[StringTable.iv(1764299397)] = StringTable.iv(1764320000);
		dataRow[StringTable.iv(1764301935)] = 0m;
		dataRow[StringTable.iv(1764320191)] = 0;
		dataTable2.Rows.Add(dataRow);
		dataRow = dataTable2.NewRow();
		dataRow[StringTable.iv(1764320206)] = 3;
		dataRow[StringTable.iv(1764299397)] = StringTable.iv(1764320094);
		dataRow[StringTable.iv(1764301935)] = 0m;
		dataRow[StringTable.iv(1764320191)] = 0;
		dataTable2.Rows.Add(dataRow);
		DataRow[] array = null;
		DataRow dataRow2 = null;
		DataRow dataRow3 = null;
		int num = 0;
		decimal d = 0m;
		foreach (DataRow row in report.GetDetailTable().Rows)
		{
			if (GetSession().IsCancelled())
			{
				return result;
			}
			// Documents due today or later are left out unless not-due documents are included.
			if (!GetIncludeNotDue() && ((System.DateTime)row[StringTable.iv(1764320117)]).Date >= System.DateTime.Now.Date)
			{
				continue;
			}
			// A positive days limit drops documents overdue by 1 up to that many days; blocked and
			// advance documents can also be excluded.
			if (((int)row[StringTable.iv(1764320099)] > 0 && GetDaysLimit() > 0 && (int)row[StringTable.iv(1764320099)] <= GetDaysLimit()) || (!GetIncludeBlocked() && (bool)row[StringTable.iv(1764319886)]) || (!GetIncludeAdvances() && (bool)row[StringTable.iv(1764319924)]))
			{
				continue;
			}
			string text = row[StringTable.iv(1764319911)].ToString();
			array = dataTable.Select(string.Format(StringTable.iv(1764319944), text));
			if (array.Length == 0)
			{
				dataRow2 = dataTable.NewRow();
				dataRow2[StringTable.iv(1764301889)] = text;
				// A partner key of 0 is given a fixed name in place of the document's own name.
				dataRow2[StringTable.iv(1764301950)] = (((int)row[StringTable.iv(1764319911)] == 0) ? StringTable.iv(1764319997) : row[StringTable.iv(1764301950)]);
				dataRow2[StringTable.iv(1764301935)] = 0m;
				dataRow2[StringTable.iv(1764320139)] = 0;
				dataRow2[StringTable.iv(1764320191)] = 0;
				dataTable.Rows.Add(dataRow2);
			}
			else
			{
				dataRow2 = array[0];
			}
			dataRow2.BeginEdit();
			dataRow2[StringTable.iv(1764301935)] = (decimal)dataRow2[StringTable.iv(1764301935)] + (decimal)row[StringTable.iv(1764319792)];
			if ((int)row[StringTable.iv(1764320099)] > (int)dataRow2[StringTable.iv(1764320139)])
			{
				dataRow2[StringTable.iv(1764320139)] = row[StringTable.iv(1764320099)];
			}
			dataRow2[StringTable.iv(1764320191)] = (int)dataRow2[StringTable.iv(1764320191)] + 1;
			dataRow2.AcceptChanges();
			// Bands: more than 90 days is 3, more than 30 is 2, otherwise 1; for example 45 days
			// falls in band 2 and 0 or negative days fall in band 1.
			num = ((!((int)row[StringTable.iv(1764320099)] > 90)) ? ((!((int)row[StringTable.iv(1764320099)] > 30)) ? 1 : 2) : 3);
			array = dataTable2.Select(string.Format(StringTable.iv(1764319781), num));
			dataRow3 = array[0];
			dataRow3.BeginEdit();
			dataRow3[StringTable.iv(1764301935)] = (decimal)dataRow3[StringTable.iv(1764301935)] + (decimal)row[StringTable.iv(1764319792)];
			dataRow3[StringTable.iv(1764320191)] = (int)dataRow3[StringTable.iv(1764320191)] + 1;
			dataRow3.AcceptChanges();
			// Running total of every counted document, which later becomes the top-partner section
			// total even when that list is cut short.
			d += (decimal)row[StringTable.iv(1764319792)];
		}
		ReportSection section = new ReportSection();
		section.TypSestavyID = 1;
		section.ID = 1;
		section.Poradi = 1;
		section.Nazev = StringTable.iv(1764319808);
		section.ZbyvaUhraditCelkem_DM = 0m;
		section.NejvyssiCastkaZbyvaUhraditCelkem_DM = 0m;
		foreach (DataRow row2 in dataTable2.Select(string.Empty, StringTable.iv(1764319649)))
		{
			DocumentGroup group = new DocumentGroup();
			group.ParentID = section.ID;
			group.Nazev = row2[StringTable.iv(1764299397)].ToString();
			group.Poradi = (int)row2[StringTable.iv(1764320206)];
			group.DnuPoSplatMax = 0;
			group.PocetDokladu = (int)row2[StringTable.iv(1764320191)];
			group.ZbyvaUhraditCelkem_DM = (decimal)row2[StringTable.iv(1764301935)];
			section.ZbyvaUhraditCelkem_DM += group.ZbyvaUhraditCelkem_DM;
			if (group.ZbyvaUhraditCelkem_DM > section.NejvyssiCastkaZbyvaUhraditCelkem_DM)
			{
				section.NejvyssiCastkaZbyvaUhraditCelkem_DM = group.ZbyvaUhraditCelkem_DM;
			}
			groups.Add(group);
		}
		sections.Add(section);
		section = new ReportSection();
		section.TypSestavyID = 0;
		section.ID = 2;
		section.Poradi = 2;
		section.Nazev = string.Format(StringTable.iv(1764319690), GetTopItemCount());
		section.ZbyvaUhraditCelkem_DM = 0m;
		section.NejvyssiCastkaZbyvaUhraditCelkem_DM = 0m;
		int num2 = 0;
		// Only the first top-count partners in the sort order are listed; the check follows the
		// add, so a count of 0 or less still lists one partner.
		foreach (DataRow row3 in dataTable.Select(string.Empty, StringTable.iv(1764319713)))
		{
			num2++;
			DocumentGroup group2 = new DocumentGroup();
			group2.ParentID = section.ID;
			group2.Poradi = num2;
			group2.Nazev = row3[StringTable.iv(1764301950)].ToString();
			group2.DnuPoSplatMax = (int)row3[StringTable.iv(1764320139)];
			group2.PocetDokladu = (int)row3[StringTable.iv(1764320191)];
			group2.ZbyvaUhraditCelkem_DM = (decimal)row3[StringTable.iv(1764301935)];
			if (group2.ZbyvaUhraditCelkem_DM > section.NejvyssiCastkaZbyvaUhraditCelkem_DM)
			{
				section.NejvyssiCastkaZbyvaUhraditCelkem_DM = group2.ZbyvaUhraditCelkem_DM;
			}
			groups.Add(group2);
			if (num2 >= GetTopItemCount())
			{
				break;
			}
		}
		section.ZbyvaUhraditCelkem_DM = d;
		// The end note states how many partners were left out; counts of 1, 2 to 4, and 5 or more
		// use separate texts, for example 23 partners with a top count of 20 leave 3.
		if (dataTable.Rows.Count > num2)
		{
			int num3 = dataTable.Rows.Count - num2;
			switch (num3)
			{
			case 1:
				section.PoznamkaNaKonci = StringTable.iv(1764319490);
				break;
			case 2:
			case 3:
			case 4:
				section.PoznamkaNaKonci = string.Format(StringTable.iv(1764319565), num3);
				break;
			default:
				section.PoznamkaNaKonci = string.Format(StringTable.iv(1764319382), num3);
				break;
			}
		}
		sections.Add(section);
		result = true;
		return result;
	}
}
