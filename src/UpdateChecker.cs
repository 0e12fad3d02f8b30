/*
 * Decides whether an update must be installed before the application continues. CheckLicense reads
 * saved state from the file at LicensePath, downloads a remote settings file to a temporary path,
 * and compares the version found under the ProductName section with LicenseKey. When they differ,
 * it shows UpdateDialog and may launch the installer; when they match, it writes DownloadUrl and
 * today's date back to the local file. State passes between these steps through instance fields,
 * so LoadLocalState must run before the comparisons and DownloadUpdateInfo before
 * ShowUpdateDialog.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Net.Security;
using System.IO;
using System.Diagnostics;
internal sealed class UpdateChecker
{
    private string productName;
    private string licenseKey;
    private DateTime validFrom;
    private string licensePath;
    private string latestVersion;
    private DateTime validUntil;
    private bool isTrial;
    private string installerPath;
    private string downloadUrl;
    private string currentVersion;
    private DateTime lastCheck;
    private bool isExpired;
    private string status;
    private Form ownerWindow;
    private bool allowSkip;
    private string message;

    /// <summary>
    /// Created once, on the first download, and then reused for every later one.
    /// </summary>
    private static RemoteCertificateValidationCallback certificateCallback;
    /// <summary>
    /// Several arguments are stored under members whose names differ from the parameters:
    /// aktualniVerze becomes LicenseKey, povolenDo becomes ValidFrom, firma becomes LicensePath,
    /// firmaIC becomes DownloadUrl, chybovaZprava becomes IsExpired and testVersion becomes
    /// AllowSkip.
    /// </summary>
    public UpdateChecker(string nazev, string aktualniVerze, DateTime povolenDo, string firma, string firmaIC, bool chybovaZprava, Form aplikace, bool testVersion = false)
    {
        this.ProductName(nazev);
        this.LicenseKey(aktualniVerze);
        this.ValidFrom(povolenDo);
        this.LicensePath(firma);
        this.DownloadUrl(firmaIC);
        this.IsExpired(chybovaZprava);
        this.OwnerWindow(aplikace);
        this.AllowSkip(testVersion);
    }

    public string ProductName()
    {
        return this.productName;
    }
    public void ProductName(string value)
    {
        this.productName = value;
    }
    public string LicenseKey()
    {
        return this.licenseKey;
    }
    public void LicenseKey(string value)
    {
        this.licenseKey = value;
    }
    public DateTime ValidFrom()
    {
        return this.validFrom;
    }
    public void ValidFrom(DateTime value)
    {
        this.validFrom = value;
    }
    public string LicensePath()
    {
        return this.licensePath;
    }
    public void LicensePath(string value)
    {
        this.licensePath = value;
    }
    public string LatestVersion()
    {
        return this.latestVersion;
    }
    public void LatestVersion(string value)
    {
        this.latestVersion = value;
    }
    public DateTime ValidUntil()
    {
        return this.validUntil;
    }
    public void ValidUntil(DateTime value)
    {
        this.validUntil = value;
    }
    public bool IsTrial()
    {
        return this.isTrial;
    }
    public void IsTrial(bool value)
    {
        this.isTrial = value;
    }
    public string InstallerPath()
    {
        return this.installerPath;
    }
    public void InstallerPath(string value)
    {
        this.installerPath = value;
    }
    public string DownloadUrl()
    {
        return this.downloadUrl;
    }
    public void DownloadUrl(string value)
    {
        this.downloadUrl = value;
    }
    public string CurrentVersion()
    {
        return this.currentVersion;
    }
    public void CurrentVersion(string value)
    {
        this.currentVersion = value;
    }
    public DateTime LastCheck()
    {
        return this.lastCheck;
    }
    public void LastCheck(DateTime value)
    {
        this.lastCheck = value;
    }
    public bool IsExpired()
    {
        return this.isExpired;
    }
    public void IsExpired(bool value)
    {
        this.isExpired = value;
    }
    public string Status()
    {
        return this.status;
    }
    public void Status(string value)
    {
        this.status = value;
    }
    public Form OwnerWindow()
    {
        return this.ownerWindow;
    }
    public void OwnerWindow(Form value)
    {
        this.ownerWindow = value;
    }
    public bool AllowSkip()
    {
        return this.allowSkip;
    }
    public void AllowSkip(bool value)
    {
        this.allowSkip = value;
    }
    public string Message()
    {
        return this.message;
    }
    public void Message(string value)
    {
        this.message = value;
    }
    /// <summary>
    /// Returns false only after the update dialog step, either when AllowSkip is set or when the
    /// user answers Yes. Every other path, including a failed download, returns true.
    /// </summary>
    public bool CheckLicense()
    {
        bool rozbaleno = true;

        if (!this.LoadLocalState())
        {
            return rozbaleno;
        }

        // A Status equal to a fixed table entry, or equal to DownloadUrl, skips the whole check.
        if (!string.IsNullOrEmpty(this.Status()))
        {
            if (this.Status() == StringTable.Get(1764304283))
            {
                return rozbaleno;
            }

            if (this.Status() == this.DownloadUrl())
            {
                return rozbaleno;
            }
        }

        // After a successful pass, CurrentVersion is saved as DownloadUrl, so later runs that read
        // that value back skip the download.
        if (this.CurrentVersion() != this.DownloadUrl())
        {
            //pokud nebylo mozne zkontrolovat aktualizace
            if (!this.DownloadUpdateInfo())
            {
                return rozbaleno;
            }
            
            if (string.IsNullOrEmpty(this.LatestVersion()))
            {
                return rozbaleno;
            }

            // Trial entries stop before the version comparison, so no dialog is shown for them.
            if (this.IsTrial())
            {
                return rozbaleno;
            }

            if (this.LatestVersion() != this.LicenseKey())
            {
                //vypsat aktualizace
                if (!this.ShowUpdateDialog())
                {
                    if (!this.AllowSkip())
                    {
                        return rozbaleno;
                    }

                    //nespoustej aplikaci
                    rozbaleno = false;
                    return rozbaleno;
                }

                //nespoustej aplikaci
                rozbaleno = false;
                return rozbaleno;
            }

            //aktualni datum uloz do souboru
            this.LastCheck(System.DateTime.Now.Date);
            this.CurrentVersion(this.DownloadUrl());
            if (!this.SaveLocalState())
            {
                return rozbaleno;
            }
        }

        return rozbaleno;
    }
    private bool LoadLocalState()
    {
        // Reads three values from one section. Missing values come back empty, which ParseDate
        // maps to DateTime.MinValue. This method always returns true.
        ConfigReader xmll = new ConfigReader(this.LicensePath());
        this.CurrentVersion(xmll.ReadValue(StringTable.Get(1764306134), StringTable.Get(1764306170), string.Empty));
        this.LastCheck(this.ParseDate(xmll.ReadValue(StringTable.Get(1764306134), StringTable.Get(1764306150), string.Empty)));
        this.Status(xmll.ReadValue(StringTable.Get(1764306134), StringTable.Get(1764305930), string.Empty));

        return true;
    }

    private DateTime ParseDate(string value)
    {
        DateTime rezultat = DateTime.MinValue;

        // Accepts only 10-character text, with the year at positions 0-3, the month at 5-6 and the
        // day at 8-9; the characters at 4 and 7 are ignored. Other lengths give MinValue,
        // non-digits throw FormatException, impossible dates throw ArgumentOutOfRangeException,
        // and a null value throws.
        if (value.Length != 10)
        {
            return rezultat;
        }

        int rok = Convert.ToInt32(value.Substring(0, 4));
        int mesic = Convert.ToInt32(value.Substring(5, 2));
        int den = Convert.ToInt32(value.Substring(8, 2));
        rezultat = new DateTime(rok, mesic, den);

        return rezultat;
    }
    private string FormatDate(DateTime value)
    {
        // The format string comes from the table. SaveLocalState's output is later read back by
        // ParseDate, so this format must keep the 10-character layout ParseDate expects.
        string rezultat = value.ToString(StringTable.Get(1764306255));
        return rezultat;
    }
    private bool DownloadUpdateInfo()
    {
        bool rozbaleno = false;
        string dotRezult = this.EnsureTrailingSeparator(Path.GetTempPath());
        // A new GUID file name keeps each download in its own temporary file.
        Guid soubor = Guid.NewGuid();
        string cestaSouboru = dotRezult + soubor.ToString();

        try
        {
            using (WebClient mZmena = new WebClient())
            {                
                // Both of these settings are process-wide on ServicePointManager, so they also
                // apply to any later requests the process makes.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                if (certificateCallback == null)
                {
                    certificateCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
                }

                ServicePointManager.ServerCertificateValidationCallback = certificateCallback;
                mZmena.DownloadFile(StringTable.Get(1764305971), cestaSouboru);
            }
        }
        catch
        {
            // Any download failure, including a rejected certificate, returns false, and
            // CheckLicense then continues with true.
            return rozbaleno;
        }
        
        // Reading happens outside the try, so ConfigReader errors propagate to CheckLicense.
        // IsTrial defaults to false when the value is absent.
        ConfigReader xmll = new ConfigReader(cestaSouboru);
        this.LatestVersion(xmll.ReadValue(this.ProductName(), StringTable.Get(1764305999), string.Empty));
        this.ValidUntil(this.ParseDate(xmll.ReadValue(this.ProductName(), StringTable.Get(1764306041), string.Empty)));
        this.IsTrial(xmll.ReadValue(this.ProductName(), StringTable.Get(1764306025), false));
        this.InstallerPath(xmll.ReadValue(this.ProductName(), StringTable.Get(1764306020), string.Empty));

        // Delete failures are ignored, which leaves the file in the temp folder.
        if (File.Exists(cestaSouboru))
        {
            try
            {
                File.Delete(cestaSouboru);
            }
            catch
            {
            }
        }

        return true;
    }
    private bool ShowUpdateDialog()
    {
        string drc;
        bool yesPreseren = false;

        drc = StringTable.Get(1764307859);
        drc += Environment.NewLine + Environment.NewLine + StringTable.Get(1764307692);

        // With AllowSkip set, the text is only stored in Message and no dialog appears, so the
        // result is always false.
        if (this.AllowSkip())
        {
            this.Message(drc);
            return yesPreseren;
        }

        bool spustitIstall = true;
        bool zobrazitPrepsat = false;

        // The install branch is taken when IsExpired is set or ValidFrom is on or after
        // ValidUntil; for example, a missing remote date gives ValidUntil = MinValue, which makes
        // the comparison true. Otherwise the dialog shows an extra option text and the installer
        // is never started.
        if (this.ValidFrom() >= this.ValidUntil() || this.IsExpired())
        {
            spustitIstall = true;

            if (this.IsExpired())
            {
                drc += Environment.NewLine + Environment.NewLine + StringTable.Get(1764307441);
            }
            else
            {
                drc += Environment.NewLine + Environment.NewLine + StringTable.Get(1764307076);
            }
        }
        else
        {
            spustitIstall = false;

            drc += Environment.NewLine + Environment.NewLine + StringTable.Get(1764308869);
            drc += Environment.NewLine + Environment.NewLine + StringTable.Get(1764308856);

            zobrazitPrepsat = true;
        }

        using (UpdateDialog displeyMessageUpdate = new UpdateDialog())
        {
            displeyMessageUpdate.Owner = this.OwnerWindow();
            displeyMessageUpdate.SetChecker(this);
            displeyMessageUpdate.SetMessage(drc);

            if (zobrazitPrepsat)
            {
                displeyMessageUpdate.SetOptionText(StringTable.Get(1764308651));
            }

            yesPreseren = (displeyMessageUpdate.ShowDialog() == DialogResult.Yes);
        }

        // The installer is started through the shell only in the install branch and only after a
        // Yes. Process.Start errors are not caught here.
        if (spustitIstall)
        {
            if (yesPreseren)
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                processStartInfo.UseShellExecute = true;
                processStartInfo.FileName = this.InstallerPath();

                Process.Start(processStartInfo);           
            }
        }

        return yesPreseren;
    }
    /// <summary>
    /// Writes CurrentVersion and LastCheck but not Status, and always returns true.
    /// </summary>
    private bool SaveLocalState()
    {
        ConfigReader xmll = new ConfigReader(this.LicensePath());
        xmll.WriteValue(StringTable.Get(1764306134), StringTable.Get(1764306170), this.CurrentVersion());
        xmll.WriteValue(StringTable.Get(1764306134), StringTable.Get(1764306150), this.FormatDate(this.LastCheck()));

        return true;
    }
    /// <summary>
    /// Null or empty input is returned unchanged. Otherwise one separator is appended unless one is
    /// already there; for example, C:\Temp becomes C:\Temp\ on Windows.
    /// </summary>
    private string EnsureTrailingSeparator(string slozka)
    {
        if (string.IsNullOrEmpty(slozka))
        {
            return slozka;
        }

        string poslZnak = slozka;

        char strednik = Path.DirectorySeparatorChar;

        if (poslZnak.EndsWith(strednik.ToString()))
        {
            return slozka;
        }

        return slozka + Path.DirectorySeparatorChar;
    }
    private static bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        // Accepts a server certificate only when there are no SSL policy errors at all.
        return sslPolicyErrors == SslPolicyErrors.None;
    }
}
