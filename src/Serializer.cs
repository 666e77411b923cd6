/*
 * Converts objects to and from byte arrays with SharpSerializer. The XML methods pass false to its
 * constructor and the others pass true. Each method works through a MemoryStream, logs any
 * exception, and returns null or default(T) instead of throwing, so callers must check the result.
 */
using System.IO;
using Polenter.Serialization;
using UnityEngine;

public static class Serializer
{
	public static byte[] SerializeXML<T>(T values)
	{
		try
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				var serializer = new SharpSerializer(false);
				serializer.Serialize(values, memoryStream);
				// ToArray copies the written bytes, so the array stays valid after the stream is
				// disposed.
				return memoryStream.ToArray();
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
		}
		return null;
	}

	public static byte[] Serialize(object values)
	{
		try
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				var serializer = new SharpSerializer(true);

				serializer.Serialize(values, memoryStream);
				var byteArray = memoryStream.ToArray();
				return byteArray;
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
		}
		return null;
	}

	public static T DeserializeXML<T>(byte[] input)
	{
		try
		{
			// A null input makes the MemoryStream constructor throw, which is caught, so it yields
			// default(T).
			using (MemoryStream memoryStream = new MemoryStream(input))
			{
				var serializer = new SharpSerializer(false);
				// If the stored object is not a T, the cast throws and the method also returns
				// default(T).
				var result = (T) serializer.Deserialize(memoryStream);
				return result;
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
		}
		return default(T);
	}

	public static T Deserialize<T>(byte[] input)
	{
		try
		{
			using (MemoryStream memoryStream = new MemoryStream(input))
			{
				var serializer = new SharpSerializer(true);
				return (T) serializer.Deserialize(memoryStream);
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
		}
		return default(T);
	}
}
