public sealed class KeyValue
{
    public string Name;
}
