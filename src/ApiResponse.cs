/// <summary>
/// Answer of the application server, read from its JSON; ErrorStatus 0 means success.
/// </summary>
internal sealed class ApiResponse
{
    private int fiErrorStatus;
    private string fsErrorMessage;
    private string fsData;

    public int ErrorStatus { get { return this.fiErrorStatus; } set { this.fiErrorStatus = value; } }
    public string ErrorMessage { get { return this.fsErrorMessage; } set { this.fsErrorMessage = value; } }
    public string Data { get { return this.fsData; } set { this.fsData = value; } }
}
