/// <summary>
/// Outcome codes for an Instagram post: zero is RESULT_OK, and 1 through 4 are failure reasons.
/// </summary>
public enum InstagramPostResult
{
    RESULT_OK = 0,
    NO_APPLICATION_INSTALLED = 1,
    USER_CANCELLED = 2,
    SYSTEM_VERSION_ERROR = 3,
    INTERNAL_EXCEPTION = 4
}
