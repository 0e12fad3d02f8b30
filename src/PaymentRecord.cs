/*
 * Stores one payment row: a payment amount, a cost, a group amount, a currency, a day count and an
 * SskpZkratka code. Values are read and written through Get/Set method pairs rather than
 * properties, and the constructor fills every field through those setters. The setters only
 * assign, so a record's values can change freely after construction.
 */
using System;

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
        // Each argument passes through its setter in parameter order, and because the setters only
        // assign, that order does not affect the result.
        this.SetPaymentAmount(_CastkaUhrada);
        this.SetCost(_Naklad);
        this.SetGroupAmount(_SkupinaCastka);
        this.SetCurrency(_Mena);
        this.SetDays(_Dnu);
        this.SetSskpCode(_SskpZkratka);
    }

    public decimal GetPaymentAmount()
    {
        return this.ficCastkaUhrada;
    }

    public void SetPaymentAmount(decimal value)
    {
        ficCastkaUhrada = value;
    }

    public decimal GetCost()
    {
        return this.fccNaklad;
    }

    public void SetCost(decimal value)
    {
        fccNaklad = value;
    }

    public decimal GetGroupAmount()
    {
        return this.fccSkupinaCastka;
    }

    public void SetGroupAmount(decimal value)
    {
        fccSkupinaCastka = value;
    }

    public string GetCurrency()
    {
        return this.fccMena;
    }

    /// <summary>
    /// Null or empty strings are stored as given, and nothing checks the currency code's format.
    /// </summary>
    public void SetCurrency(string value)
    {
        fccMena = value;
    }

    public Int32 GetDays()
    {
        return this.fccDnu;
    }

    /// <summary>
    /// Any Int32 is accepted, including zero and negative values, and nothing checks the range.
    /// </summary>
    public void SetDays(Int32 value)
    {
        this.fccDnu = value;
    }

    public string GetSskpCode()
    {
        return this.fccSskpZkratka;
    }

    /// <summary>
    /// The code is kept exactly as passed, including null.
    /// </summary>
    public void SetSskpCode(string value)
    {
        fccSskpZkratka = value;
    }

}
