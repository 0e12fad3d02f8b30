/*
 * Carries the parameters of a single API request as a mutable holder. It holds login name and
 * passwords, AgendaICO, client type and version, a command and function name, a data page number,
 * and an FTP connection with its upload ID. Every property reads or writes one backing field with
 * no validation, so nothing here enforces which fields a given command requires.
 */
using System;

///<summary>
/// Paramatry pro api dotaz
///</summary>
internal sealed class ServiceRequest
{
    private string fsLoginName;
    private string fsLoginPwd;
    private string fsNewLoginPwd;
    private string fsAgendaICO;
    private string fsClientType;
    private string fsClientVersion;
    private string fsCommand;
    /// <summary>
    /// Guid is a value type, so this stays Guid.Empty until FTPUploadID is assigned.
    /// </summary>
    private Guid fgFTPUploadID;
    private string fsFunctionName;
    /// <summary>
    /// Defaults to zero until DataPage is set, and negative values are not rejected.
    /// </summary>
    private int fiDataPage;
    private string fsFTPConnection;

    public string LoginName { get { return this.fsLoginName; } set { this.fsLoginName = value; } }
    public string LoginPwd { get { return this.fsLoginPwd; } set { this.fsLoginPwd = value; } }
    public string NewLoginPwd { get { return this.fsNewLoginPwd; } set { this.fsNewLoginPwd = value; } }
    public string AgendaICO { get { return this.fsAgendaICO; } set { this.fsAgendaICO = value; } }
    public string ClientType { get { return this.fsClientType; } set { this.fsClientType = value; } }
    public string ClientVersion { get { return this.fsClientVersion; } set { this.fsClientVersion = value; } }
    public string Command { get { return this.fsCommand; } set { this.fsCommand = value; } }
    public Guid FTPUploadID { get { return this.fgFTPUploadID; } set { this.fgFTPUploadID = value; } }
    public string FunctionName { get { return this.fsFunctionName; } set { this.fsFunctionName = value; } }
    /// <summary>
    /// Int32 and int are the same type, so this property maps straight onto fiDataPage.
    /// </summary>
    public Int32 DataPage { get { return this.fiDataPage; } set { this.fiDataPage = value; } }
    public string FTPConnection { get { return this.fsFTPConnection; } set { this.fsFTPConnection = value; } }
    
}
