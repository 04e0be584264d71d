// Stand-in for the Unity engine's UI, events and ads modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.Advertisements): plain components that hold what the code sets.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1f;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0> (T0 arg0);

	public delegate void UnityAction<T0, T1> (T0 arg0, T1 arg1);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>> ();

		public void AddListener (UnityAction<T0> call) { calls.Add (call); }

		public void RemoveAllListeners () { calls.Clear (); }

		public void Invoke (T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToArray ())
				call (arg0);
		}
	}

	public class UnityEvent<T0, T1>
	{
		readonly List<UnityAction<T0, T1>> calls = new List<UnityAction<T0, T1>> ();

		public void AddListener (UnityAction<T0, T1> call) { calls.Add (call); }

		public void RemoveAllListeners () { calls.Clear (); }

		public void Invoke (T0 arg0, T1 arg1)
		{
			foreach (UnityAction<T0, T1> call in calls.ToArray ())
				call (arg0, arg1);
		}
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Empty: the code only names the namespace.</summary>
	public static class Advertisement { }
}
