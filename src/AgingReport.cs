/*
 * Builds a two-section aging summary from a ReportGenerator's detail table and keeps the filter
 * options for it. The options live in fields with get/set pairs. LoadSettings fills them from a
 * SettingsStore and from the RecordArchive passed in, EditSettings shows them in SettingsForm3,
 * and SaveSettings writes them back and replaces the config path with the store's content.
 * BuildAgingReport filters each detail row with those options and adds it to a per-partner table
 * and to one of three day bands. The bands then become the first section's groups, and the top
 * partners become the second section's groups.
 */
using System.Collections.Generic;
using System.Data;

internal sealed class AgingReport
{
	/// <summary>
	/// Supplies the database connection, the cancellation flag and the message display used by the
	/// report methods.
	/// </summary>
	private AppContext session;

	/// <summary>
	/// Passed to the SettingsStore constructor on load. After each save it holds the string
	/// returned by store.Content(), so the next load reads what was last saved.
	/// </summary>
	private string configPath;

	/// <summary>
	/// Holds the three options not kept in the store: IncludeTotals, ReportDate and Threshold are
	/// copied from and to it by the load and save methods.
	/// </summary>
	private RecordArchive settings;

	/// <summary>
	/// Shown by EditSettings when LoadSettings returns false; only the private setter can change
	/// it.
	/// </summary>
	private string errorText;

	private bool includeNotDue;

	private bool includeBlocked;

	private bool includeAdvances;

	/// <summary>
	/// Zero turns off the day-limit filter in BuildAgingReport. A positive value drops rows whose
	/// day count is between 1 and the limit.
	/// </summary>
	private int daysLimit;

	private decimal threshold;

	private bool includeTotals;

	private System.DateTime reportDate;

	/// <summary>
	/// Upper bound on the partners listed in the second section; it is also inserted into that
	/// section's title.
	/// </summary>
	private int topItemCount;

	/// <summary>
	/// These defaults match the fallback values LoadSettings passes to the store reads, so an empty
	/// store yields the same options as a new object. Threshold, IncludeTotals and ReportDate keep
	/// their type defaults until LoadSettings copies them from settings.
	/// </summary>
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

	/// <summary>
	/// Loads first so the form opens with the stored values. Returns true only when the dialog ends
	/// with OK and SaveSettings succeeds. On Cancel the loaded values stay in the fields, but
	/// nothing is written.
	/// </summary>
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
	/// Each store read has a fallback used when the key is absent: false, 0, true, false and 20, in
	/// the order the options are read. The store is released before returning.
	/// </summary>
	public bool LoadSettings()
	{
		SettingsStore store = new SettingsStore(GetConfigPath(), false);
		SetIncludeNotDue(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764302385), false));
		SetDaysLimit(store.ReadInt(StringTable.iv(1764295116), StringTable.iv(1764302408), 0));
		SetIncludeBlocked(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764302451), true));
		SetIncludeAdvances(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764302236), false));
		SetTopItemCount(store.ReadInt(StringTable.iv(1764295116), StringTable.iv(1764302211), 20));
		// These three come from the RecordArchive, not the store, so they follow whatever that
		// object currently holds.
		SetIncludeTotals(GetSettings().GetUseFilter());
		SetReportDate(GetSettings().GetLastRun());
		SetThreshold(GetSettings().GetThreshold());
		store.Release();
		store = null;
		return true;
	}

	/// <summary>
	/// Writes to a fresh store built with an empty path, under the same section and keys
	/// LoadSettings reads, so each saved value round-trips.
	/// </summary>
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
		// Save must come before Content so the captured config path contains the values just
		// written. Release follows because the store is not used again.
		store.Save();
		SetConfigPath(store.Content());
		store.Release();
		store = null;
		return true;
	}

	/// <summary>
	/// Returns a formatted label holding one date. The date is taken from the first record of a
	/// query limited to the current period and two fixed conditions, sorted on that date column
	/// with FilterOperator.Descending and fetched with offset 0 and count 1. If no record comes
	/// back, the default text from the string table is inserted instead.
	/// </summary>
	public string GetReportDateText()
	{
		string dateText = StringTable.iv(1764302261);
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
			dateText = query.Field(StringTable.iv(1764296593)).AsDateTime().ToString(StringTable.iv(1764302129));
		}
		return string.Format(StringTable.iv(1764302112), dateText);
	}

	/// <summary>
	/// Returns false, with both lists still empty, if the session is cancelled while rows are read.
	/// Otherwise it fills sections with two ReportSection objects and groups with three band groups
	/// followed by the listed partner groups. Each group's ParentID points to its section's ID.
	/// </summary>
	public bool BuildAgingReport(ReportGenerator report, out List<DocumentGroup> groups, out List<ReportSection> sections)
	{
		bool result = false;
		groups = new List<DocumentGroup>();
		sections = new List<ReportSection>();
		// In-memory partner accumulator keyed by the partner key string, holding a name, a summed
		// amount, the largest day count and a document count.
		DataTable partnerTable = new DataTable(StringTable.iv(1764301917));
		partnerTable.Columns.Add(StringTable.iv(1764301889), typeof(string));
		partnerTable.Columns.Add(StringTable.iv(1764301950), typeof(string));
		partnerTable.Columns.Add(StringTable.iv(1764301935), typeof(decimal));
		partnerTable.Columns.Add(StringTable.iv(1764320139), typeof(int));
		partnerTable.Columns.Add(StringTable.iv(1764320191), typeof(int));
		DataColumn[] partnerPrimaryKey = new DataColumn[1]
		{
			partnerTable.Columns[StringTable.iv(1764301889)]
		};
		partnerTable.PrimaryKey = partnerPrimaryKey;
		// The three bands are created up front with zero totals, so the band lookup in the loop
		// always finds a row.
		DataTable bandTable = new DataTable(StringTable.iv(1764320162));
		bandTable.Columns.Add(StringTable.iv(1764320206), typeof(int));
		bandTable.Columns.Add(StringTable.iv(1764299397), typeof(string));
		bandTable.Columns.Add(StringTable.iv(1764301935), typeof(decimal));
		bandTable.Columns.Add(StringTable.iv(1764320191), typeof(int));
		DataColumn[] bandPrimaryKey = new DataColumn[1]
		{
			bandTable.Columns[StringTable.iv(1764320206)]
		};
		bandTable.PrimaryKey = bandPrimaryKey;
		DataRow bandRow = bandTable.NewRow();
		bandRow[StringTable.iv(1764320206)] = 1;
		bandRow[StringTable.iv(1764299397)] = StringTable.iv(1764320243);
		bandRow[StringTable.iv(1764301935)] = 0m;
		bandRow[StringTable.iv(1764320191)] = 0;
		bandTable.Rows.Add(bandRow);
		bandRow = bandTable.NewRow();
		bandRow[StringTable.iv(1764320206)] = 2;
		bandRow[StringTable.iv(1764299397)] = StringTable.iv(1764320000);
		bandRow[StringTable.iv(1764301935)] = 0m;
		bandRow[StringTable.iv(1764320191)] = 0;
		bandTable.Rows.Add(bandRow);
		bandRow = bandTable.NewRow();
		bandRow[StringTable.iv(1764320206)] = 3;
		bandRow[StringTable.iv(1764299397)] = StringTable.iv(1764320094);
		bandRow[StringTable.iv(1764301935)] = 0m;
		bandRow[StringTable.iv(1764320191)] = 0;
		bandTable.Rows.Add(bandRow);
		DataRow[] matches = null;
		DataRow partnerRow = null;
		DataRow documentBandRow = null;
		int band = 0;
		decimal countedTotal = 0m;
		foreach (DataRow row in report.GetDetailTable().Rows)
		{
			if (GetSession().IsCancelled())
			{
				return result;
			}
			// Unless IncludeNotDue is set, rows whose date column falls today or later are left
			// out. Only the date part is compared, so the time of day makes no difference.
			if (!GetIncludeNotDue() && ((System.DateTime)row[StringTable.iv(1764320117)]).Date >= System.DateTime.Now.Date)
			{
				continue;
			}
			// Example with DaysLimit 15: a row with day count 10 is skipped, while a row with 0 or
			// 40 is kept. With DaysLimit 0 this test skips nothing. Blocked and advance rows are
			// skipped only when their option is off.
			if (((int)row[StringTable.iv(1764320099)] > 0 && GetDaysLimit() > 0 && (int)row[StringTable.iv(1764320099)] <= GetDaysLimit()) || (!GetIncludeBlocked() && (bool)row[StringTable.iv(1764319886)]) || (!GetIncludeAdvances() && (bool)row[StringTable.iv(1764319924)]))
			{
				continue;
			}
			string partnerKey = row[StringTable.iv(1764319911)].ToString();
			// Select finds an existing partner row; when none is found, a new row starts with zero
			// totals.
			matches = partnerTable.Select(string.Format(StringTable.iv(1764319944), partnerKey));
			if (matches.Length == 0)
			{
				partnerRow = partnerTable.NewRow();
				partnerRow[StringTable.iv(1764301889)] = partnerKey;
				// A partner key column equal to 0 gets a fixed name from the string table instead
				// of the row's name.
				partnerRow[StringTable.iv(1764301950)] = (((int)row[StringTable.iv(1764319911)] == 0) ? StringTable.iv(1764319997) : row[StringTable.iv(1764301950)]);
				partnerRow[StringTable.iv(1764301935)] = 0m;
				partnerRow[StringTable.iv(1764320139)] = 0;
				partnerRow[StringTable.iv(1764320191)] = 0;
				partnerTable.Rows.Add(partnerRow);
			}
			else
			{
				partnerRow = matches[0];
			}
			partnerRow.BeginEdit();
			// Adds the amount, keeps the largest day count seen for this partner and counts one
			// more document. AcceptChanges commits the edited row.
			partnerRow[StringTable.iv(1764301935)] = (decimal)partnerRow[StringTable.iv(1764301935)] + (decimal)row[StringTable.iv(1764319792)];
			if ((int)row[StringTable.iv(1764320099)] > (int)partnerRow[StringTable.iv(1764320139)])
			{
				partnerRow[StringTable.iv(1764320139)] = row[StringTable.iv(1764320099)];
			}
			partnerRow[StringTable.iv(1764320191)] = (int)partnerRow[StringTable.iv(1764320191)] + 1;
			partnerRow.AcceptChanges();
			// Chooses the band from the day count: over 90 gives 3, over 30 up to 90 gives 2, and
			// 30 or less gives 1. Example: 45 days and 90 days both give band 2, while 91 gives
			// band 3.
			band = ((!((int)row[StringTable.iv(1764320099)] > 90)) ? ((!((int)row[StringTable.iv(1764320099)] > 30)) ? 1 : 2) : 3);
			matches = bandTable.Select(string.Format(StringTable.iv(1764319781), band));
			documentBandRow = matches[0];
			documentBandRow.BeginEdit();
			documentBandRow[StringTable.iv(1764301935)] = (decimal)documentBandRow[StringTable.iv(1764301935)] + (decimal)row[StringTable.iv(1764319792)];
			documentBandRow[StringTable.iv(1764320191)] = (int)documentBandRow[StringTable.iv(1764320191)] + 1;
			documentBandRow.AcceptChanges();
			// Sum of every row that passed the filters. It becomes the second section's total, so
			// partners cut off by TopItemCount still count.
			countedTotal += (decimal)row[StringTable.iv(1764319792)];
		}
		// First section, with one group per band. Its total is the sum of the band amounts, and
		// its highest amount is the largest single band amount.
		ReportSection section = new ReportSection();
		section.TypSestavyID = 1;
		section.ID = 1;
		section.Poradi = 1;
		section.Nazev = StringTable.iv(1764319808);
		section.ZbyvaUhraditCelkem_DM = 0m;
		section.NejvyssiCastkaZbyvaUhraditCelkem_DM = 0m;
		// Bands are read in the order of the sort expression passed to Select, and each band's ID
		// becomes its group's Poradi.
		foreach (DataRow sortedBand in bandTable.Select(string.Empty, StringTable.iv(1764319649)))
		{
			DocumentGroup bandGroup = new DocumentGroup();
			bandGroup.ParentID = section.ID;
			bandGroup.Nazev = sortedBand[StringTable.iv(1764299397)].ToString();
			bandGroup.Poradi = (int)sortedBand[StringTable.iv(1764320206)];
			bandGroup.DnuPoSplatMax = 0;
			bandGroup.PocetDokladu = (int)sortedBand[StringTable.iv(1764320191)];
			bandGroup.ZbyvaUhraditCelkem_DM = (decimal)sortedBand[StringTable.iv(1764301935)];
			section.ZbyvaUhraditCelkem_DM += bandGroup.ZbyvaUhraditCelkem_DM;
			if (bandGroup.ZbyvaUhraditCelkem_DM > section.NejvyssiCastkaZbyvaUhraditCelkem_DM)
			{
				section.NejvyssiCastkaZbyvaUhraditCelkem_DM = bandGroup.ZbyvaUhraditCelkem_DM;
			}
			groups.Add(bandGroup);
		}
		sections.Add(section);
		// Second section, listing partners; its title includes TopItemCount.
		section = new ReportSection();
		section.TypSestavyID = 0;
		section.ID = 2;
		section.Poradi = 2;
		section.Nazev = string.Format(StringTable.iv(1764319690), GetTopItemCount());
		section.ZbyvaUhraditCelkem_DM = 0m;
		section.NejvyssiCastkaZbyvaUhraditCelkem_DM = 0m;
		int listedCount = 0;
		// Partners come in the order of the sort expression, and Poradi numbers them from 1 in
		// that order. The limit is checked after adding, so a TopItemCount of 0 or less still
		// lists the first partner.
		foreach (DataRow sortedPartner in partnerTable.Select(string.Empty, StringTable.iv(1764319713)))
		{
			listedCount++;
			DocumentGroup partnerGroup = new DocumentGroup();
			partnerGroup.ParentID = section.ID;
			partnerGroup.Poradi = listedCount;
			partnerGroup.Nazev = sortedPartner[StringTable.iv(1764301950)].ToString();
			partnerGroup.DnuPoSplatMax = (int)sortedPartner[StringTable.iv(1764320139)];
			partnerGroup.PocetDokladu = (int)sortedPartner[StringTable.iv(1764320191)];
			partnerGroup.ZbyvaUhraditCelkem_DM = (decimal)sortedPartner[StringTable.iv(1764301935)];
			if (partnerGroup.ZbyvaUhraditCelkem_DM > section.NejvyssiCastkaZbyvaUhraditCelkem_DM)
			{
				section.NejvyssiCastkaZbyvaUhraditCelkem_DM = partnerGroup.ZbyvaUhraditCelkem_DM;
			}
			groups.Add(partnerGroup);
			if (listedCount >= GetTopItemCount())
			{
				break;
			}
		}
		// Sets the section total to countedTotal after the loop, while the highest amount
		// considers only the listed partners.
		section.ZbyvaUhraditCelkem_DM = countedTotal;
		// When partners were left out, the end note reports how many, using one text for 1, one
		// for 2 to 4 and one for 5 or more. Example: 25 partners with TopItemCount 20 leaves 5,
		// which uses the last text.
		if (partnerTable.Rows.Count > listedCount)
		{
			int leftOutCount = partnerTable.Rows.Count - listedCount;
			switch (leftOutCount)
			{
			case 1:
				section.PoznamkaNaKonci = StringTable.iv(1764319490);
				break;
			case 2:
			case 3:
			case 4:
				section.PoznamkaNaKonci = string.Format(StringTable.iv(1764319565), leftOutCount);
				break;
			default:
				section.PoznamkaNaKonci = string.Format(StringTable.iv(1764319382), leftOutCount);
				break;
			}
		}
		sections.Add(section);
		result = true;
		return result;
	}
}
