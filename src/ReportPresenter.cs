/*
 * Two small types. ReportPresenter stores an AppContext and opens the about dialog with itself as
 * that dialog's model. TaxSummaryRow is a plain set of get/set properties over private fields,
 * with no checks or derived values.
 */
using System;

/// <summary>
/// Holds an application context and shows the about dialog with itself as the model.
/// </summary>
internal sealed class ReportPresenter
{
    private AppContext context;

    /// <summary>
    /// The constructor stores the context through the Context setter, the same path later callers
    /// use.
    /// </summary>
    public ReportPresenter(AppContext appContext) : base()
    {
        this.Context(appContext);
    }

    public AppContext Context()
    {
        return context;
    }

    public void Context(AppContext appContext)
    {
        context = appContext;
    }

    public bool ShowAboutDialog()
    {
        // The result becomes true as soon as ShowDialog returns, whatever the user chose; an
        // exception from the dialog propagates instead of giving false.
        bool result = false;
        // The using block disposes the dialog once it has closed.
        using (var dialog = new AboutDialog())
        {
            // The model is set before the dialog is shown, so while it is open the dialog holds
            // this presenter and, through Context(), its AppContext.
            dialog.SetModel(this);
            dialog.ShowDialog();
            result = true;
        }

        return result;
    }
}

/// <summary>
/// Each property reads and writes one field. The properties ending in _DM are backed by the fields
/// of the same name without that suffix; for example, CelkemBDPH_DM is backed by celkemBDPH.
/// DatumOd and DatumDo are not checked against each other.
/// </summary>
internal sealed class TaxSummaryRow
{
    private int id;
    private int poradi;
    private string nazev;
    private string noteAtStart;
    private string poznamkaNaKonci;
    private decimal celkemBDPH;
    private decimal celkemSDPH;
    private decimal nejvyssiCastkaBDPH;
    private decimal nejvyssiCastkaSDPH;
    private System.DateTime datumOd;
    private System.DateTime datumDo;
    private bool pridatObdobiDoNazvu;

    public int Id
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
            return poradi;
        }

        set
        {
            poradi = value;
        }
    }

    public string Nazev
    {
        get
        {
            return nazev;
        }

        set
        {
            nazev = value;
        }
    }

    public string NoteAtStart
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
            return poznamkaNaKonci;
        }

        set
        {
            poznamkaNaKonci = value;
        }
    }

    public decimal CelkemBDPH_DM
    {
        get
        {
            return celkemBDPH;
        }

        set
        {
            celkemBDPH = value;
        }
    }

    public decimal CelkemSDPH_DM
    {
        get
        {
            return celkemSDPH;
        }

        set
        {
            celkemSDPH = value;
        }
    }

    public decimal NejvyssiCastkaBDPH_DM
    {
        get
        {
            return nejvyssiCastkaBDPH;
        }

        set
        {
            nejvyssiCastkaBDPH = value;
        }
    }

    public decimal NejvyssiCastkaSDPH_DM
    {
        get
        {
            return nejvyssiCastkaSDPH;
        }

        set
        {
            nejvyssiCastkaSDPH = value;
        }
    }

    public System.DateTime DatumOd
    {
        get
        {
            return datumOd;
        }

        set
        {
            datumOd = value;
        }
    }

    public System.DateTime DatumDo
    {
        get
        {
            return datumDo;
        }

        set
        {
            datumDo = value;
        }
    }

    public bool PridatObdobiDoNazvu
    {
        get
        {
            return pridatObdobiDoNazvu;
        }

        set
        {
            pridatObdobiDoNazvu = value;
        }
    }
}
