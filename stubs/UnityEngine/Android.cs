// Stands in for the Unity engine's Java bridge and, behind it, for the game's Android activity and
// its ad service, which are not rebuilt: each call on the activity is printed and kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		/// <summary>
		/// The calls the activity received, in order, e.g. showSpot().
		/// </summary>
		public static readonly List<string> calls = new List<string>();

		public void Call(string methodName, params object[] args)
		{
			var call = methodName + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a)) + ")";
			calls.Add(call);
			Console.WriteLine("java: " + call);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		/// <summary>
		/// The one field read, UnityPlayer.currentActivity, is the activity stand-in.
		/// </summary>
		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject();
		}
	}
}
