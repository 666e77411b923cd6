/// <summary>
/// Activity results: OK is -1, canceled 0, first user 1; failure codes count implicitly from 10001
/// to 10008.
/// </summary>
public enum GP_GamesActivityResultCodes
{
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
	RESULT_RECONNECT_REQUIRED = 10001,
	RESULT_SIGN_IN_FAILED,
	RESULT_LICENSE_FAILED,
	RESULT_APP_MISCONFIGURED,
	RESULT_LEFT_ROOM,
	RESULT_NETWORK_FAILURE,
	RESULT_SEND_REQUEST_FAILED,
	RESULT_INVALID_ROOM
}
