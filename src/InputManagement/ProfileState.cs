/*
 * Declares the Menu and Gameplay states passed to IInputDevice.SetProfileState.
 */
namespace InputManagement
{
	public enum ProfileState
	{
		Menu,
		Gameplay
	}
}
