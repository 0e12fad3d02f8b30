/// <summary>
/// Implementuje nastavení pro FTP.
/// </summary>
internal sealed class FtpSettings
{
    /// <summary>
    /// FTP host.
    /// </summary>
    private string hostName;

    /// <summary>
    /// FTP port.
    /// </summary>
    private int port;

    /// <summary>
    /// FTP uživatel.
    /// </summary>
    private string userName;

    /// <summary>
    /// FTP heslo.
    /// </summary>
    private string password;

    /// <summary>
    /// FTP adresář s daty.
    /// </summary>
    private string remoteDir;

    /// <summary>
    /// Příznak pasivního režimu.
    /// </summary>
    private bool passiveMode;

    /// <summary>
    /// FTP "flags".
    /// </summary>
    private string flags;

    /// <summary>
    /// Příznak pro FTPS.
    /// </summary>
    private bool supportFtps;

    /// <summary>
    /// FTP host.
    /// </summary>
    public string FTPHostName
    {
        // The host is stored as given. This class does no validation on any setting.
        get { return hostName; }
        set { hostName = value; }
    }

    /// <summary>
    /// FTP port.
    /// </summary>
    public int FTPPort
    {
        // The port is not range-checked and stays 0 until it is set.
        get { return port; }
        set { port = value; }
    }

    /// <summary>
    /// FTP uživatel.
    /// </summary>
    public string FTPUserName
    {
        get { return userName; }
        set { userName = value; }
    }

    /// <summary>
    /// FTP heslo.
    /// </summary>
    public string FTPPassword
    {
        // The password is held as a plain string. This class neither encrypts nor clears it.
        get { return password; }
        set { password = value; }
    }

    /// <summary>
    /// FTP adresář s daty.
    /// </summary>
    public string FTPRemoteDir
    {
        get { return remoteDir; }
        set { remoteDir = value; }
    }

    /// <summary>
    /// Příznak pasivního režimu.
    /// </summary>
    public bool FTPPassiveMode
    {
        // Defaults to false, as does SupportFTPS.
        get { return passiveMode; }
        set { passiveMode = value; }
    }

    /// <summary>
    /// FTP "flags".
    /// </summary>
    public string Flags
    {
        // Flags is kept as an opaque string and is not parsed here.
        get { return flags; }
        set { flags = value; }
    }

    /// <summary>
    /// Příznak pro FTPS.
    /// </summary>
    public bool SupportFTPS
    {
        get { return supportFtps; }
        set { supportFtps = value; }
    }
}
