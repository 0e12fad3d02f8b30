/*
 * Carries an application context, an ItemKind mode and a read-only flag for one edit request, and
 * drives the opening of SettingsDialog3. ShowEditDialog first checks a permission for the Primary
 * and Secondary modes. It then calls ValidateRequest, which loads a DataTable into Table through
 * RecordQueries, and only after that shows the dialog with this handler attached, so the dialog
 * can read the loaded table and settings. The remaining members are plain get/set method pairs.
 */
using System;
using System.Windows.Forms;
using System.Data;
internal sealed class ChangeRequestHandler
{
    private AppContext context;
    private ItemKind mode;
    private bool isReadOnly;
    private DataTable table;
    private string filter;
    private DataRow[] rows;
    private string errorMessage;
    /// <summary>
    /// Stores the three arguments through the setter methods. Table, Filter, Rows and the error
    /// message stay null until they are set.
    /// </summary>
    public ChangeRequestHandler(AppContext context, ItemKind kind, bool readOnly)
    {
        Context(context);
        Mode(kind);
        IsReadOnly(readOnly);
    }

    public AppContext Context()
    {
        return this.context;
    }
    public void Context(AppContext value)
    {
        this.context = value;
    }
    public ItemKind Mode()
    {
        return this.mode;
    }
    public void Mode(ItemKind value)
    {
        this.mode = value;
    }
    public bool IsReadOnly()
    {
        return this.isReadOnly;
    }
    public void IsReadOnly(bool value)
    {
        this.isReadOnly = value;
    }
    public DataTable Table()
    {
        return this.table;
    }
    public void Table(DataTable value)
    {
        this.table = value;
    }
    public string Filter()
    {
        return this.filter;
    }
    public void Filter(string value)
    {
        this.filter = value;
    }
    public DataRow[] Rows()
    {
        return this.rows;
    }
    public void Rows(DataRow[] value)
    {
        this.rows = value;
    }
    public string Caption()
    {
        string rezultat = StringTable.Get(1764294660);
        // Primary and Secondary reassign the same table entry that is already used as the default,
        // so every mode returns the same caption.
        switch (this.Mode())
        {
        case ItemKind.Primary:
        case ItemKind.Secondary:
            {
                rezultat = StringTable.Get(1764294660);
                break;
            }
        default:
            {
                   break;  
            }
        }

        return rezultat;
    }
    public string Description()
    {
        string rezultat = StringTable.Get(1764294813);
        switch (this.Mode())
        {
        case ItemKind.Primary:
        case ItemKind.Secondary:
            {
                rezultat = StringTable.Get(1764294813);
                break;
            }
        default:
            {
                   break;
            }
        }

        return rezultat;
    }
    public string DefaultCaption()
    {
        return StringTable.Get(1764294795);
    }
    public string DefaultDescription()
    {
        return StringTable.Get(1764294795);
    }
    public string ErrorMessage()
    {
        return this.errorMessage;
    }
    private void ErrorMessage(string value)
    {
        this.errorMessage = value;
    }
    public bool ShowEditDialog()
    {
        bool rezultat = false;
        bool accessDenied = false;
        // Only Primary and Secondary are checked against the permission; other modes go straight
        // to validation.
        switch (this.Mode())
        {
        case ItemKind.Primary:
        case ItemKind.Secondary:
            {
                accessDenied = this.Context().Check(StringTable.Get(1764337281)) == ResultCode.Denied;
                break;
            }
        default:
            {
                   break;
            }
        }

        // A denied check shows a message and returns false before any query runs.
        if (accessDenied)
        {
            this.Context().ShowMessage(StringTable.Get(1764336877), false);
            return rezultat;
        }

        if (!this.ValidateRequest())
        {
            this.Context().ShowMessage(this.ErrorMessage(), false);
            return rezultat;
        }

        // The using block disposes the dialog. The method returns true only when the dialog closes
        // with OK.
        using (SettingsDialog3 form = new SettingsDialog3())
        {
            form.SetHandler(this);
            if (form.ShowDialog() == DialogResult.OK)
            {
                rezultat = true;
            }
        }
        return rezultat;
    }
    public bool ValidateRequest()
    {
        // For modes other than Primary and Secondary, the query text stays empty and the condition
        // list stays null, and both are still passed to BuildDataTable.
        ConditionList podminky = null;
        string dotaz = string.Empty;
        switch (this.Mode())
        {
        case ItemKind.Primary:
        case ItemKind.Secondary:
            {
                dotaz = StringTable.Get(1764294677);
                // Builds three conditions: one formatted with the current period's Number, one
                // fixed, and one whose argument depends on the mode, with Primary taking one table
                // entry and Secondary the other.
                podminky = RecordQueries.HashUtil.BuildConditions(new string[] { string.Format(StringTable.Get(1764294863), this.Context().GetDatabase().GetCurrentPeriod().Number), StringTable.Get(1764338600), string.Format(StringTable.Get(1764294896), this.Mode() == ItemKind.Primary ? StringTable.Get(1764294685) : StringTable.Get(1764294885)) });
                break;
            }
        default:
            {
                   break;
            }
        }

        // The loaded table replaces any previous one. The method returns true whenever
        // BuildDataTable returns, so exceptions from that call propagate to ShowEditDialog.
        this.Table(RecordQueries.BuildDataTable(this.Context().GetDatabase().GetConnection(), dotaz, podminky, null, null, 0, -1, true));
        return true;
    }
}
