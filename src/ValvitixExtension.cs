/*
 * Extension helpers: a string split that drops empty pieces, and Enqueue, Dequeue and Peek that
 * treat a List as a first-in-first-out queue, adding at the end and taking from index 0.
 */
using System;
using System.Collections.Generic;

namespace ValvitixExtension
{
	/// <summary>
	/// String splitting and list-as-queue helpers used by the plugin layer.
	/// </summary>
	public static class ValvitixExtensions
	{
		public static string[] SplitWithoutEmpty(this string text, char separator)
		{
			// With ',' the text "a,,b," gives { "a", "b" }.
			return text.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
		}

		public static void Enqueue<T>(this List<T> list, T item)
		{
			list.Add(item);
		}

		public static T Dequeue<T>(this List<T> list)
		{
			// An empty list throws ArgumentOutOfRangeException here, as does Peek.
			T item = list[0];
			list.RemoveAt(0);
			return item;
		}

		public static T Peek<T>(this List<T> list)
		{
			return list[0];
		}
	}
}
