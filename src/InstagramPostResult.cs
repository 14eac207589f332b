/// <summary>
/// Result codes for a post attempt: RESULT_OK is zero, and the failure cases are numbered one
/// through four.
/// </summary>
public enum InstagramPostResult
{
	RESULT_OK = 0,
	NO_APPLICATION_INSTALLED = 1,
	USER_CANCELLED = 2,
	SYSTEM_VERSION_ERROR = 3,
	INTERNAL_EXCEPTION = 4,
}
