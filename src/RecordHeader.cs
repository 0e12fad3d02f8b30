/// <summary>
/// A record's folder reference and code, as the database reports them.
/// </summary>
public sealed class RecordHeader
{
    public string Reference;
    public string Code;
}
