/// <summary>
/// Holds one report section: an ID that AgingReport gives its groups as ParentID, an order, a type
/// number, a name, a start note and an end note. It also holds a total remaining amount and the
/// highest single amount, which AgingReport fills from its groups. Each property reads or writes
/// its backing field.
/// </summary>
internal sealed class ReportSection
{
	private int id;

	private int order;

	private int reportTypeId;

	private string name;

	private string noteAtStart;

	private string noteAtEnd;

	private decimal remainingTotal;

	private decimal highestRemainingTotal;

	public int ID
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	public int Poradi
	{
		get
		{
			return order;
		}
		set
		{
			order = value;
		}
	}

	public int TypSestavyID
	{
		get
		{
			return reportTypeId;
		}
		set
		{
			reportTypeId = value;
		}
	}

	public string Nazev
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public string PoznamkaNaZacatku
	{
		get
		{
			return noteAtStart;
		}
		set
		{
			noteAtStart = value;
		}
	}

	public string PoznamkaNaKonci
	{
		get
		{
			return noteAtEnd;
		}
		set
		{
			noteAtEnd = value;
		}
	}

	public decimal ZbyvaUhraditCelkem_DM
	{
		get
		{
			return remainingTotal;
		}
		set
		{
			remainingTotal = value;
		}
	}

	public decimal NejvyssiCastkaZbyvaUhraditCelkem_DM
	{
		get
		{
			return highestRemainingTotal;
		}
		set
		{
			highestRemainingTotal = value;
		}
	}
}
