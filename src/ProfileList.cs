using System;
using System.Collections.Generic;

/// <summary>
/// List of column descriptors with linear lookups; when several entries match, FindByName takes the
/// first in list order and FindLastActive the last.
/// </summary>
public sealed class ProfileList : List<ColumnDescriptor>
{
    /// <summary>
    /// Returns the last entry whose DataType is Active; null when none is.
    /// </summary>
    public ColumnDescriptor FindLastActive()
    {
        ColumnDescriptor result = null;
        foreach (ColumnDescriptor current in this)
        {
            if (current.DataType == ColumnType.Active)
            {
                result = current;
            }
        }
        return result;
    }
    public ColumnDescriptor FindByName(String name)
    {
        // Only the argument is lower-cased, so stored keys must already be lower case to match; a
        // null name throws.
        name = name.ToLower();
        foreach (ColumnDescriptor current in this)
        {
            if (current.Key == name)
            {
                return current;
            }
        }
        return null;
    }
}
