/// <summary>
/// Extension and ref helpers that test, add and clear bits in a flags enum by boxing it to int, so
/// they work only for int-backed enums; IsSet(0b101, 0b100) is true.
/// </summary>
public static class FlagsHelper
{
	public static bool IsSet<T>(this T flags, T flag) where T : struct
	{
		int flagsValue = (int) (object) flags;
		int flagValue = (int) (object) flag;

		return (flagsValue & flagValue) != 0;
	}

	public static void Set<T>(ref T flags, T flag) where T : struct
	{
		int flagsValue = (int) (object) flags;
		int flagValue = (int) (object) flag;

		flags = (T) (object) (flagsValue | flagValue);
	}

	public static void Unset<T>(ref T flags, T flag) where T : struct
	{
		int flagsValue = (int) (object) flags;
		int flagValue = (int) (object) flag;

		flags = (T) (object) (flagsValue & ~flagValue);
	}
}
