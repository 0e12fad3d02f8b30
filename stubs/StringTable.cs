// Stand-in for the program's hidden string table. The real table is not part of this project;
// every text is asked for by number and this stand-in answers only a placeholder made from the
// number, never the text itself.
internal static class StringTable
{
    public static string Get(int id)
    {
        return "_" + id;
    }

    public static string iv(int id)
    {
        return Get(id);
    }
}
