/// <summary>
/// Kind byte of a period record; the code names no member, values pass through as read.
/// </summary>
public enum RecordKind2 : byte
{
}
