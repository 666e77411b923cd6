/*
 * Declares an interface with one parameterless Activate method and no return value.
 */
namespace InputManagement
{
	public interface IActivateableProfile
	{
		void Activate ();
	}
}
