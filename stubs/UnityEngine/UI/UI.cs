// Stand-in for Unity's UI: Text and InputField; the host side plays the keyboard's part by ending
// an edit with a text.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class InputField : Behaviour
	{
		public class SubmitEvent
		{
			List<Action<string>> listeners = new List<Action<string>> ();

			public void AddListener (Action<string> call)
			{
				listeners.Add (call);
			}

			public void Invoke (string text)
			{
				foreach (Action<string> call in listeners) {
					call (text);
				}
			}
		}

		public int characterLimit;
		public string text;
		public SubmitEvent onEndEdit = new SubmitEvent ();

		/// <summary>
		/// Host side: the keyboard closes with this text.
		/// </summary>
		public void EndEdit (string value)
		{
			text = value;
			onEndEdit.Invoke (value);
		}
	}
}
