using System.Collections.Generic;

public sealed class RecordList : List<PeriodRecord>
{
}
