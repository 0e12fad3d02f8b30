using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;

/// <summary>
/// Implementuje komunikaci klienta s aplikačním serverem.
/// </summary>
internal sealed class ApiClient
{
    /// <summary>
    /// Kontext aplikace.
    /// </summary>
    private AppContext context;

    /// <summary>
    /// Zdrojový řetězec pro výpočet klíče pro šifrování hesel.
    /// </summary>
    private string keySource = StringTable.iv(1764353505);

    /// <summary>
    /// ClientType v těle volání webové služby.
    /// </summary>
    private string clientType = StringTable.iv(1764303845);

    /// <summary>
    /// ClientVersion v těle volání webové služby.
    /// </summary>
    private string clientVersion = StringTable.iv(1764353288);

    /// <summary>
    /// Hodnota předávaná v hlavičce volání webové služby.
    /// </summary>
    private int requestCounter = 1;

    /// <summary>
    /// Hlavičky pro HTTP volání webové služby.
    /// </summary>
    private Dictionary<string,object> headers = new Dictionary<string, object>();

    /// <summary>
    /// Hodnota hlavičky HTTP volání webové služby: test FTP spojení.
    /// </summary>
    private string ftpTestOperation = StringTable.iv(1764353283);

    /// <summary>
    /// Hodnota hlavičky HTTP volání webové služby: změna hesla uživatele.
    /// </summary>
    private string changePasswordOperation = StringTable.iv(1764353374);

    /// <summary>
    /// Hodnota hlavičky HTTP volání webové služby: načítání dat.
    /// </summary>
    private string dataOperation = StringTable.iv(1764353385);

    /// <summary>
    /// Hodnota hlavičky HTTP volání webové služby: ověření přihlášení.
    /// </summary>
    private string validateLoginOperation = StringTable.iv(1764353156);

    /// <summary>
    /// Zdrojový řetězec pro výpočet klíče pro šifrování těla volání.
    /// </summary>
    private string bodyKeySource = StringTable.iv(1764353247);

    /// <summary>
    /// Přihlašovací jméno uživatele.
    /// </summary>
    private string loginName;

    /// <summary>
    /// Přihlašovací heslo uživatele.
    /// </summary>
    private string password;

    /// <summary>
    /// Kód společnosti.
    /// </summary>
    private string companyCode;

    /// <summary>
    /// IČO agendy aplikačního serveru.
    /// </summary>
    private string agendaIco;

    /// <summary>
    /// Identifikátor pro nahrávání přes FTP.
    /// </summary>
    private Guid uploadId;

    /// <summary>
    /// Stav poslední chyby.
    /// </summary>
    private int errorStatus;

    /// <summary>
    /// Poslední chybová hláška.
    /// </summary>
    private string lastErrorMessage;

    /// <summary>
    /// Funkce pro validaci certifikátu serveru.
    /// </summary>
    private static RemoteCertificateValidationCallback certificateValidationCallback;

    /// <summary>
    /// Inicializuje novou instanci třídy.
    /// </summary>
    /// <param name="context">Kontext aplikace.</param>
    /// <param name="loginName">Přihlašovací jméno uživatele.</param>
    /// <param name="password">Přihlašovací heslo uživatele.</param>
    /// <param name="companyCode">Kód společnosti.</param>
    /// <param name="agendaIco">IČO agendy aplikačního serveru.</param>
    public ApiClient(AppContext context, string loginName, string password, string companyCode, string agendaIco)
    {
        // The constructor is the only place that sets the upload id, so every request from one
        // instance carries the same fresh Guid.
        SetContext(context);
        SetLoginName(loginName);
        SetPassword(password);
        SetCompanyCode(companyCode);
        SetAgendaIco(agendaIco);
        SetUploadId(Guid.NewGuid());
    }

    /// <summary>
    /// Získá URI webové služby.
    /// </summary>
    /// <returns>URI webové služby.</returns>
    private string GetServiceUrl()
    {
        // The service address comes from the context. A null context throws here, inside the try
        // in SendRequest, so it ends as error status -1000 rather than escaping to the caller.
        var format = StringTable.iv(1764353222);
        return string.Format(format, GetContext().GetServiceAddress());
    }


    /// <summary>
    /// Získá kontext aplikace.
    /// </summary>
    /// <returns>Kontext aplikace.</returns>
    public AppContext GetContext()
    {
        return context;
    }
    /// <summary>
    /// Ukládá kontext aplikace.
    /// </summary>
    /// <param name="value">Kontext aplikace.</param>
    public void SetContext(AppContext value)
    {
        context = value;
    }


    /// <summary>
    /// Získá ukládané přihlašovací jméno uživatele.
    /// </summary>
    /// <returns>Ukládané přihlašovací jméno uživatele.</returns>
    public string GetLoginName()
    {
        return loginName;
    }
    /// <summary>
    /// Ukládá přihlašovací jméno uživatele.
    /// </summary>
    /// <param name="value">Ukládané přihlašovací jméno uživatele.</param>
    public void SetLoginName(string value)
    {
        loginName = value;
    }

    /// <summary>
    /// Získá ukládané přihlašovací heslo uživatele.
    /// </summary>
    /// <returns>Ukládané přihlašovací heslo uživatele.</returns>
    public string GetPassword()
    {
        return password;
    }
    /// <summary>
    /// Ukládá přihlašovací heslo uživatele.
    /// </summary>
    /// <param name="value">Ukládané přihlašovací heslo uživatele.</param>
    public void SetPassword(string value)
    {
        password = value;
    }

    /// <summary>
    /// Získá ukládaný kód společnosti.
    /// </summary>
    /// <returns>Ukládaný kód společnosti.</returns>
    public string GetCompanyCode()
    {
        return companyCode;
    }
    /// <summary>
    /// Ukládá kód společnosti.
    /// </summary>
    /// <param name="value">Ukládaný kód společnosti.</param>
    public void SetCompanyCode(string value)
    {
        companyCode = value;
    }


    /// <summary>
    /// Získá ukládané IČO agendy aplikačního serveru.
    /// </summary>
    /// <returns>Ukládané IČO agendy.</returns>
    public string GetAgendaIco()
    {
        return agendaIco;
    }
    /// <summary>
    /// Ukládá IČO agendy aplikačního serveru.
    /// </summary>
    /// <param name="value">Ukládané IČO agendy.</param>
    public void SetAgendaIco(string value)
    {
        agendaIco = value;
    }


    /// <summary>
    /// Získá identifikátor pro nahrávání přes FTP.
    /// </summary>
    /// <returns>Identifikátor pro nahrávání přes FTP.</returns>
    public Guid GetUploadId()
    {
        return uploadId;
    }
    /// <summary>
    /// Ukládá identifikátor pro nahrávání přes FTP.
    /// </summary>
    /// <param name="value">Identifikátor pro nahrávání přes FTP.</param>
    private void SetUploadId(Guid value)
    {
        uploadId = value;
    }

    /// <summary>
    /// Získá stav poslední chyby.
    /// </summary>
    /// <returns>Stav poslední chyby.</returns>
    public int GetErrorStatus()
    {
        return errorStatus;
    }
    /// <summary>
    /// Ukládá stav poslední chyby.
    /// </summary>
    /// <param name="value">Stav poslední chyby.</param>
    private void SetErrorStatus(int value)
    {
        errorStatus = value;
    }

    /// <summary>
    /// Získá hodnotu předávanou v hlavičce volání webové služby.
    /// </summary>
    /// <returns>Hodnota předávaná v hlavičce volání.</returns>
    public int GetRequestCounter()
    {
        return requestCounter;
    }

    /// <summary>
    /// Získá poslední chybovou hlášku.
    /// </summary>
    /// <returns>Poslední chybová hláška.</returns>
    public string GetLastErrorMessage()
    {
        return lastErrorMessage;
    }
    /// <summary>
    /// Ukládá poslední chybovou hlášku.
    /// </summary>
    /// <param name="value">Poslední chybová hláška.</param>
    private void SetLastErrorMessage(string value)
    {
        lastErrorMessage = value;
    }


    /// <summary>
    /// Změní heslo uživatele.
    /// </summary>
    /// <param name="newPassword">Nové heslo uživatele.</param>
    /// <returns>True, pokud server vrátil platnou odpověď.</returns>
    public bool ChangePassword(string newPassword)
    {
        var functionOk = false;
        var body = new ServiceRequest();

        body.LoginName = GetLoginName();
        // The stored password is sent as the current one. This method never calls SetPassword, so
        // after a successful change the caller must store newPassword itself, or later requests
        // and EncodeValue keys still use the old password.
        body.LoginPwd = Cipher.Encrypt(GetPassword(), keySource);
        body.NewLoginPwd = Cipher.Encrypt(newPassword, keySource);
        body.AgendaICO = GetAgendaIco();
        body.ClientType = clientType;
        body.ClientVersion = clientVersion;
        body.Command = string.Empty;
        body.FTPUploadID = GetUploadId();
        body.FunctionName = string.Empty;
        body.DataPage = 0;
        body.FTPConnection = string.Empty;


        // Password fields are encrypted with keySource before serialization, and then the whole
        // JSON is encrypted again with bodyKeySource. The server has to undo both layers in
        // reverse order.
        var jsonBody = JsonConvert.SerializeObject(body);
        jsonBody = Cipher.Encrypt(jsonBody, bodyKeySource);

        // A new dictionary is built for every call, so SendRequest sends only this call's three
        // entries. The field is shared instance state, so two concurrent calls on one instance can
        // overwrite each other's headers.
        headers = new Dictionary<string, object>();
        headers.Add(StringTable.iv(1764353268), changePasswordOperation);
        // requestCounter is only initialized and read in this class, so this header is always "1".
        headers.Add(StringTable.iv(1764353251), requestCounter.ToString());
        headers.Add(StringTable.iv(1764353046), jsonBody);
        var responseBody = SendRequest();
        // Null covers transport errors, unreadable JSON and a non-zero server ErrorStatus alike.
        // The details are left in GetErrorStatus and GetLastErrorMessage, and the response content
        // itself is not checked.
        if (responseBody == null)
            return functionOk;

        functionOk = true; 
        return functionOk;
    }

    /// <summary>
    /// Ověří přihlášení uživatele.
    /// </summary>
    /// <param name="loginPassword">Heslo uživatele.</param>
    /// <returns>True, pokud server vrátil platnou odpověď.</returns>
    public bool ValidateLogin(string loginPassword)
    {
        var functionOk = false;
        var body = new ServiceRequest();

        body.LoginName = GetLoginName();
        // The password argument is used instead of the stored one. A null or empty value is sent
        // as an empty string and never reaches Cipher.Encrypt.
        body.LoginPwd = string.IsNullOrEmpty(loginPassword) ? string.Empty : Cipher.Encrypt(loginPassword, keySource);
        body.NewLoginPwd = string.Empty;
        body.AgendaICO = GetAgendaIco();
        body.ClientType = clientType;
        body.ClientVersion = clientVersion;
        body.Command = string.Empty;
        body.FTPUploadID = GetUploadId();
        body.FunctionName = string.Empty;
        body.DataPage = 0;
        body.FTPConnection = string.Empty;


        var jsonBody = JsonConvert.SerializeObject(body);
        jsonBody = Cipher.Encrypt(jsonBody, bodyKeySource);

        headers = new Dictionary<string, object>();
        headers.Add(StringTable.iv(1764353268), validateLoginOperation);
        headers.Add(StringTable.iv(1764353251), requestCounter.ToString());
        headers.Add(StringTable.iv(1764353046), jsonBody);
        var responseBody = SendRequest();
        if (responseBody == null)
            return functionOk;

        functionOk = true;
        return functionOk;
    }


    /// <summary>
    /// Načte agendy ze serveru.
    /// </summary>
    /// <returns>Odpověď serveru.</returns>
    public ApiResponse LoadAgendas()
    {
        var body = new ServiceRequest();

        body.LoginName = GetLoginName();
        body.LoginPwd = Cipher.Encrypt(GetPassword(), keySource);
        body.NewLoginPwd = string.Empty;
        body.AgendaICO = GetAgendaIco();
        body.ClientType = clientType;
        body.ClientVersion = clientVersion;
        // LoadAgendas, GetFunctionData, LoadDataPage and GetStatusData all send dataOperation in
        // the header, so only this Command value tells the server which one is meant.
        body.Command = StringTable.iv(1764353083);
        body.FTPUploadID = GetUploadId();
        body.FunctionName = string.Empty;
        body.DataPage = 0;
        body.FTPConnection = string.Empty;


        var jsonBody = JsonConvert.SerializeObject(body);
        jsonBody = Cipher.Encrypt(jsonBody, bodyKeySource);

        headers = new Dictionary<string, object>();
        headers.Add(StringTable.iv(1764353268), dataOperation);
        headers.Add(StringTable.iv(1764353251), requestCounter.ToString());
        headers.Add(StringTable.iv(1764353046), jsonBody);

        // Returns null on any failure, the same way as the bool methods.
        return SendRequest();
    }
    /// <summary>
    /// Načte ze serveru data funkčního objektu programu.
    /// </summary>
    /// <param name="functionName">Název funkčního objektu programu.</param>
    /// <returns>Odpověď serveru.</returns>
    public ApiResponse GetFunctionData(string functionName)
    {
        var body = new ServiceRequest();

        body.LoginName = GetLoginName();
        body.LoginPwd = Cipher.Encrypt(GetPassword(), keySource);
        body.NewLoginPwd = string.Empty;
        body.AgendaICO = GetAgendaIco();
        body.ClientType = clientType;
        body.ClientVersion = clientVersion;
        body.Command = StringTable.iv(1764353071);
        body.FTPUploadID = GetUploadId();
        body.FunctionName = functionName;
        body.DataPage = 0;
        body.FTPConnection = string.Empty;


        var jsonBody = JsonConvert.SerializeObject(body);
        jsonBody = Cipher.Encrypt(jsonBody, bodyKeySource);

        headers = new Dictionary<string, object>();
        headers.Add(StringTable.iv(1764353268), dataOperation);
        headers.Add(StringTable.iv(1764353251), requestCounter.ToString());
        headers.Add(StringTable.iv(1764353046), jsonBody);


        return SendRequest();
    }

    /// <summary>
    /// Načte ze serveru stránku dat funkčního objektu programu.
    /// </summary>
    /// <param name="functionName">Název funkčního objektu programu.</param>
    /// <param name="dataPage">Stránka čtení dat pro dlouhé bloky textu.</param>
    /// <returns>Odpověď serveru.</returns>
    public ApiResponse LoadDataPage(string functionName, int dataPage)
    {
        var body = new ServiceRequest();

        body.LoginName = GetLoginName();
        body.LoginPwd = Cipher.Encrypt(GetPassword(), keySource);
        body.NewLoginPwd = string.Empty;
        body.AgendaICO = GetAgendaIco();
        body.ClientType = clientType;
        body.ClientVersion = clientVersion;
        body.Command = StringTable.iv(1764353108);
        body.FTPUploadID = GetUploadId();
        body.FunctionName = functionName;
        // dataPage is passed through unchecked. The other data requests always send page 0.
        body.DataPage = dataPage;
        body.FTPConnection = string.Empty;


        var jsonBody = JsonConvert.SerializeObject(body);
        jsonBody = Cipher.Encrypt(jsonBody, bodyKeySource);

        headers = new Dictionary<string, object>();
        headers.Add(StringTable.iv(1764353268), dataOperation);
        headers.Add(StringTable.iv(1764353251), requestCounter.ToString());
        headers.Add(StringTable.iv(1764353046), jsonBody);

        return SendRequest();
    }
    /// <summary>
    /// Získá stavová data ze serveru.
    /// </summary>
    /// <param name="data">Data vrácená serverem.</param>
    /// <returns>True, pokud server vrátil platnou odpověď.</returns>
    public bool GetStatusData(out string data)
    {
        var functionOk = false;
        // Set before the request so the out value is an empty string on every failure path.
        data = string.Empty;

        var body = new ServiceRequest();
        body.LoginName = GetLoginName();
        body.LoginPwd = Cipher.Encrypt(GetPassword(), keySource);
        body.NewLoginPwd = string.Empty;
        body.AgendaICO = GetAgendaIco();
        body.ClientType = clientType;
        body.ClientVersion = clientVersion;
        body.Command = StringTable.iv(1764353144);
        body.FTPUploadID = GetUploadId();
        body.FunctionName = string.Empty;
        body.DataPage = 0;
        body.FTPConnection = string.Empty;

        var jsonBody = JsonConvert.SerializeObject(body);
        jsonBody = Cipher.Encrypt(jsonBody, bodyKeySource);

        headers = new Dictionary<string, object>();
        headers.Add(StringTable.iv(1764353268), dataOperation);
        headers.Add(StringTable.iv(1764353251), requestCounter.ToString());
        headers.Add(StringTable.iv(1764353046), jsonBody);


        var responseBody = SendRequest();
        if (responseBody == null)
            return functionOk;

        // This can still be null if the server response has no Data.
        data = responseBody.Data;

        functionOk = true;
        return functionOk;
    }

    /// <summary>
    /// Otestuje FTP spojení.
    /// </summary>
    /// <param name="ftpConnection">Popis FTP spojení.</param>
    /// <returns>True, pokud server vrátil platnou odpověď.</returns>
    public bool TestFtpConnection(string ftpConnection)
    {
        var functionOk = false;

        var body = new ServiceRequest();
        body.LoginName = GetLoginName();
        body.LoginPwd = Cipher.Encrypt(GetPassword(), keySource);
        body.NewLoginPwd = string.Empty;
        body.AgendaICO = GetAgendaIco();
        body.ClientType = clientType;
        body.ClientVersion = clientVersion;
        body.Command = StringTable.iv(1764354969);
        body.FTPUploadID = GetUploadId();
        body.FunctionName = string.Empty;
        body.DataPage = 0;
        // The connection description is sent as given. This is the only request that fills
        // FTPConnection and uses ftpTestOperation.
        body.FTPConnection = ftpConnection;


        var jsonBody = JsonConvert.SerializeObject(body);
        jsonBody = Cipher.Encrypt(jsonBody, bodyKeySource);

        headers = new Dictionary<string, object>();
        headers.Add(StringTable.iv(1764353268), ftpTestOperation);
        headers.Add(StringTable.iv(1764353251), requestCounter.ToString());
        headers.Add(StringTable.iv(1764353046), jsonBody);


        var responseBody = SendRequest();
        if (responseBody == null)
            return functionOk;

        functionOk = true;
        return functionOk;
    }


    /// <summary>
    /// Převede řetězec pomocí klíče pro hesla.
    /// </summary>
    /// <param name="value">Zdrojový řetězec.</param>
    /// <returns>Převedený řetězec.</returns>
    public string EncryptWithPasswordKey(string value)
    {
        // Uses the same key as the LoginPwd fields, so the result has the same form as a password
        // inside a request body.
        return Cipher.Encrypt(value, keySource);
    }


    /// <summary>
    /// Zkomprimuje a zašifruje hodnotu klíčem odvozeným z údajů uživatele.
    /// </summary>
    /// <param name="value">Původní hodnota.</param>
    /// <returns>Zašifrovaná hodnota.</returns>
    public string EncodeValue(string value)
    {
        // The key combines the company code, password and login name. The code and name are
        // lowercased, while the password stays case-sensitive. A null code or name throws here,
        // since nothing catches it. After any of the three values changes, earlier encoded values
        // no longer decode.
        var sourceString = string.Format(
            StringTable.iv(1764300246),
            GetCompanyCode().ToLower(),
            GetPassword(),
            GetLoginName()
                .ToLower());
        // The value is compressed first and then encrypted. TryDecodeValue reverses these steps in
        // the opposite order.
        return Cipher.Encrypt(GzipStringCodec.Compress(value), sourceString);
    }


    /// <summary>
    /// Dešifruje a rozbalí hodnotu klíčem odvozeným z údajů uživatele.
    /// </summary>
    /// <param name="value">Zašifrovaná hodnota.</param>
    /// <returns>Původní hodnota, nebo prázdný řetězec při chybě.</returns>
    public string TryDecodeValue(string value)
    {
        // An empty result on failure cannot be told apart from a successfully decoded empty
        // string.
        var cleanValue = string.Empty;
        // The key is built outside the try, so a null company code or login name throws instead of
        // giving an empty string.
        var sourceString = string.Format(
            StringTable.iv(1764300246),
            GetCompanyCode().ToLower(),
            GetPassword(),
            GetLoginName()
                .ToLower());
        try
        {
            var decryptedValue = Cipher.Decrypt(value, sourceString);
            cleanValue = GzipStringCodec.Decompress(decryptedValue);
        }
        catch
        {
            // Chyba neblokuje aplikaci
        }

        return cleanValue;
    }

    /// <summary>
    /// Pomocná funkce pro validaci certifikátu serveru.
    /// </summary>
    /// <param name="sender">Parametr se ignoruje.</param>
    /// <param name="certificate">Parametr se ignoruje.</param>
    /// <param name="chain">Parametr se ignoruje.</param>
    /// <param name="sslPolicyErrors">Chyby ověření certifikátu.</param>
    /// <returns>True v případě validního certifikátu.</returns>
    private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        // A certificate is accepted only when SslPolicyErrors reports no error at all. The other
        // arguments are not inspected.
        return sslPolicyErrors == SslPolicyErrors.None;
    }


    /// <summary>
    /// Získá odezvu volání webové služby.
    /// </summary>
    /// <returns>Odezva provedeného volání webové služby, nebo null při chybě.</returns>
    private ApiResponse SendRequest()
    {
        ApiResponse result = null;
        // ServicePointManager settings are process-wide, so each request resets the protocol set
        // and callback for all HTTP traffic in the process.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        // The delegate is cached in a static field so the same instance is assigned on every call.
        if (certificateValidationCallback == null)
        {
            certificateValidationCallback = ValidateServerCertificate;
        }
        ServicePointManager.ServerCertificateValidationCallback = certificateValidationCallback;

        var httpMethod = StringTable.iv(1764327910);
        var httpResponse = string.Empty;
        try
        {
            // The using declarations dispose the response and reader even on exceptions. Any
            // exception from building the URL, sending or reading becomes status -1000.
            using var httpWebResponse = HttpPoster.Send(GetServiceUrl(), httpMethod, headers);
            using var reader = new System.IO.StreamReader(httpWebResponse.GetResponseStream());
            httpResponse = reader.ReadToEnd();
            httpWebResponse.Close();
        }
        catch (Exception exception)
        {
            SetErrorStatus(-1000);
            SetLastErrorMessage(exception.Message);
            return result;
        }


        ApiResponse responseBody = null;
        var invalidResponse = false;
        try
        {
            responseBody = JsonConvert.DeserializeObject<ApiResponse>(httpResponse);

            // A body that deserializes to null is treated the same as a parse error, which gives
            // status -1001.
            if (responseBody == null)
                invalidResponse = true;
        }
        catch
        {
            invalidResponse = true;
        }

        if (invalidResponse)
        {
            SetErrorStatus(-1001);
            SetLastErrorMessage(StringTable.iv(1764354952));
            return result;
        }

        // Při chybě
        if (responseBody.ErrorStatus != 0)
        {
            // The server's own status and message are stored as they arrive, in the same field as
            // the local codes -1000 and -1001.
            SetErrorStatus(responseBody.ErrorStatus);
            SetLastErrorMessage(responseBody.ErrorMessage);
            return result;
        }

        // The error status and message are not reset on success, so after a successful call they
        // still hold the last failure.
        result = responseBody;
        return result;
    }
}
