using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Implementuje DateTimePicker nutný pro možnost prázdného datumu.
/// </summary>
sealed class NullableDatePicker : DateTimePicker
{
    /// <summary>
    /// Uložený formát data.
    /// </summary>
    private DateTimePickerFormat savedFormat = DateTimePickerFormat.Long;

    /// <summary>
    /// Uložený datumový formát.
    /// </summary>
    private string savedCustomFormat;


    /// <summary>
    /// Příznak nastaveného prázdného datumu.
    /// </summary>
    private bool isEmptyDate;

    /// <summary>
    /// Vyžaduje se proměnná návrháře.
    /// </summary>
    private IContainer components;

    /// <summary>
    /// Inicializuje novou instanci třídy.
    /// </summary>
    public NullableDatePicker()
    {
    }

    /// <summary>
    /// Vrací retezcovou reprezentaci datumu a času.
    /// </summary>
    /// <returns>String reprezentace datumu a času.</returns>
    public override string ToString()
    {
        return GetDateValue().ToString();
    }

    /// <summary>
    /// Získá datum a čas vybraný z komponenty.
    /// </summary>
    /// <returns>Datum a čas vybraný z komponenty.</returns>
    public DateTime GetDateValue()
    {
        // An empty date is reported as MinimumDateTime. Callers should test for that value and not
        // read Value, which holds today's date while the picker is empty.
        if (isEmptyDate)
            return System.Windows.Forms.DateTimePicker.MinimumDateTime;
        return Value;
    }

    /// <summary>
    /// Ukládá datum a čas vybraný z komponenty.
    /// </summary>
    /// <param name="value">Datum a čas vybraný z komponenty.</param>
    public void SetDateValue(DateTime value)
    {
        // Value is reset to today first, so the control always holds a valid date and the calendar
        // opens on today when it is empty.
        Value = System.DateTime.Now.Date;
        if (value <= MinimumDateTime)
        {
            // The format is saved only on the first switch to empty. Otherwise a second empty call
            // would save the custom empty format over the real one.
            if (!isEmptyDate)
            {
                savedFormat = Format;
                savedCustomFormat = CustomFormat;
                isEmptyDate = true;
            }
            Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            CustomFormat = StringTable.iv(1764303861);
        }
        else
        {
            if (isEmptyDate)
            {
                Format = savedFormat;
                CustomFormat = savedCustomFormat;
                isEmptyDate = false;
            }

            Value = value;
        }
    }

    /// <summary>
    /// Po zavření kalendáře obnoví formát prázdného datumu.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnCloseUp(EventArgs e)
    {
        // The display is restored only when no mouse button is held at close-up. It then shows the
        // underlying Value, which is today unless the user picked a date.
        if (Control.MouseButtons == MouseButtons.None && isEmptyDate)
        {
            Format = savedFormat;
            CustomFormat = savedCustomFormat;
            isEmptyDate = false;
        }

        base.OnCloseUp(e);
    }

    /// <summary>
    /// Provede zachycení vybraného klávesu.
    /// </summary>
    /// <param name="e">Identifikace stisknutého klávesu.</param>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        // Delete empties the date. Any other key restores the saved format, so typing works on the
        // underlying Value.
        if (e.KeyCode == Keys.Delete)
            SetDateValue(MinimumDateTime);
        else
        {
            if (isEmptyDate)
            {
                Format = savedFormat;
                CustomFormat = savedCustomFormat;
                isEmptyDate = false;
            }
        }
    }

    /// <summary>
    /// Uvolní prostředky, používané spravovanými prvky.
    /// </summary>
    /// <param name="disposing">true pokud by se merly uvolnit spravované prostředky; jinak je false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
}
