// The start's readout: a text that shows, each frame, a value the game computes but puts in no text of its own.
using System;
using UnityEngine;

namespace Start
{
	public class Readout : MonoBehaviour
	{
		public Func<string> value;

		void LateUpdate()
		{
			GetComponent<exSpriteFont>().text = value();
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
