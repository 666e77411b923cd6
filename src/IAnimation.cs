/// <summary>
/// Single-method contract for anything that can be started with Play.
/// </summary>
public interface IAnimation
{
	void Play();
}
