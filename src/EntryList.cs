/*
 * Lowercases the search name and returns the first KeyValue whose Name equals it exactly, or null
 * when none matches. A null name throws.
 */
using System.Collections.Generic;

public sealed class EntryList : List<KeyValue>
{
    public KeyValue FindByName(string name)
    {
        name = name.ToLower();
        foreach (KeyValue item in this)
        {
            if (item.Name == name)
            {
                return item;
            }
        }

        return null;
    }
}
