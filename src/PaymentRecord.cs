using System;

/// <summary>
/// Payment record with get/set methods instead of properties; the constructor just routes each
/// argument through its setter.
/// </summary>
internal sealed class PaymentRecord
{
    private decimal ficCastkaUhrada;
    private decimal fccNaklad;
    private decimal fccSkupinaCastka;
    private string fccMena;
    private Int32 fccDnu;
    private string fccSskpZkratka;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public PaymentRecord(decimal _CastkaUhrada, decimal _Naklad, decimal _SkupinaCastka, string _Mena, Int32 _Dnu, string _SskpZkratka)
    {
        // Order of these calls does not matter since each setter only assigns its own field.
        this.SetFirstAmount(_CastkaUhrada);
        this.SetSecondAmount(_Naklad);
        this.SetThirdAmount(_SkupinaCastka);
        this.SetLabel(_Mena);
        // Any Int32 is accepted, including negative day counts.
        this.SetCount(_Dnu);
        this.SetNote(_SskpZkratka);
    }

    /// <summary>
    /// Returns the first constructor argument as given, with no rounding or currency conversion.
    /// </summary>
    public decimal GetFirstAmount()
    {
        return this.ficCastkaUhrada;
    }

    public void SetFirstAmount(decimal value)
    {
        ficCastkaUhrada = value;
    }

    public decimal GetSecondAmount()
    {
        return this.fccNaklad;
    }

    public void SetSecondAmount(decimal value)
    {
        fccNaklad = value;
    }

    public decimal GetThirdAmount()
    {
        return this.fccSkupinaCastka;
    }

    public void SetThirdAmount(decimal value)
    {
        fccSkupinaCastka = value;
    }

    public string GetLabel()
    {
        return this.fccMena;
    }

    public void SetLabel(string value)
    {
        fccMena = value;
    }

    public Int32 GetCount()
    {
        return this.fccDnu;
    }

    public void SetCount(Int32 value)
    {
        this.fccDnu = value;
    }

    public string GetNote()
    {
        return this.fccSskpZkratka;
    }

    public void SetNote(string value)
    {
        fccSskpZkratka = value;
    }

}
