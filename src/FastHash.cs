/// <summary>
/// A short stable hash of a string (FNV-1a, 64 bits, hex), used to hide key names.
/// </summary>
public static class FastHash
{
	public static string GenerateFastUniqueHash(string text)
	{
		ulong hash = 14695981039346656037UL;
		foreach (char c in text ?? string.Empty)
		{
			hash ^= c;
			hash *= 1099511628211UL;
		}
		return hash.ToString("x16");
	}
}
