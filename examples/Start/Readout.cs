// The start's readout: a text that shows, each frame, a value the game computes but puts in no text of its own.
using System;
using UnityEngine;

namespace Start
{
	/// <summary>Marks its object's text as the start's readout (`show` prints it apart); with a value, it writes that text each frame.</summary>
	public class Readout : MonoBehaviour
	{
		public Func<string> value;

		void LateUpdate()
		{
			if (value != null) GetComponent<exSpriteFont>().text = value();
		}

		public static void Add(Transform parent, string name, Func<string> value)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			go.AddComponent<exSpriteFont>();
			go.AddComponent<Readout>().value = value;
		}
	}
}
