/// <summary>
/// Error codes of AppException; code n has the text AppException.TextIds[n - 1].
/// </summary>
public enum ErrorCode
{
    Error1 = 1,
    Error2,
    Error3,
    Error4,
    Error5,
    Error6,
    Error7,
    Error8,
    Error9,
    Error10,
    Error11,
    Error12,
    Error13,
    Error14,
    Error15,
    Error16,
    Error17,
    Error18,
    Error19,
    Error20,
    Error21,
    Error22,
    Error23,
    Error24,
    Error25,
    Error26,
    Error27
}
