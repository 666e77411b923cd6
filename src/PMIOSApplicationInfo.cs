using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Application identity helpers.
/// </summary>
public static class PMIOSApplicationInfo
{
	/// <summary>
	/// MD5 of the UTF-8 text as lower-case hex.
	/// </summary>
	public static string CreateMD5(string text)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty));
		StringBuilder result = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
		{
			result.Append(b.ToString("x2"));
		}
		return result.ToString();
	}
}
