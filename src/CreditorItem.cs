using System;
/// <summary>
/// Plain data holder for one document row; the setters perform no checks.
/// </summary>
sealed class CreditorItem {
	private int fID;
	private string fDoklad;
	private DateTime fVystaveno;
	private DateTime fSplatno;
	private decimal fCelkemBDPH;
	/// <summary>
	/// This total sits next to CelkemBDPH; nothing here makes the two agree.
	/// </summary>
	private decimal fCelkemSDPH;
	private string fMena;
	private string fNazevFirmy;
	private string fPopis;
	private int fPocetPol;
	private int fNactenoPol;

	public int ID { get => fID; set => fID = value; }
	public string Doklad { get => fDoklad; set => fDoklad = value; }
	public DateTime Vystaveno { get => fVystaveno; set => fVystaveno = value; }
	public DateTime Splatno { get => fSplatno; set => fSplatno = value; }
	public decimal CelkemBDPH { get => fCelkemBDPH; set => fCelkemBDPH = value; }
	public decimal CelkemSDPH { get => fCelkemSDPH; set => fCelkemSDPH = value; }
	public string Mena { get => fMena; set => fMena = value; }
	public string NazevFirmy { get => fNazevFirmy; set => fNazevFirmy = value; }
	public string Popis { get => fPopis; set => fPopis = value; }
	public int PocetPol { get => fPocetPol; set => fPocetPol = value; }
	/// <summary>
	/// NactenoPol sits next to PocetPol; neither setter limits it against the other.
	/// </summary>
	public int NactenoPol { get => fNactenoPol; set => fNactenoPol = value; }
}
