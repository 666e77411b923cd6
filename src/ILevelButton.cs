/// <summary>
/// Single-method contract for buttons that load a level.
/// </summary>
public interface ILevelButton
{
	void LoadLevel();
}
