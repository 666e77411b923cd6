/*
 * Declares three input modes; Everything is 0, the default value.
 */
namespace InputManagement
{
	public enum InputMode
	{
		Everything,
		ControllerOnly,
		TouchOnly
	}
}
