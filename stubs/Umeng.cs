// Stand-in for the Umeng analytics SDK: records each call (readable by tests) and logs it.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
	public class Analytics
	{
		public static List<string> calls = new List<string>();

		/// <summary>
		/// Calls are only recorded and logged here; the Umeng SDK instead passes them to its native
		/// analytics library.
		/// </summary>
		protected static void Record(string call)
		{
			calls.Add(call);
			Debug.Log("[Umeng] " + call);
		}

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Record("Start(" + appKey + ", " + channelId + ")"); }
		public static void Event(string eventId) { Record("Event(" + eventId + ")"); }
		public static void Event(string eventId, string label) { Record("Event(" + eventId + ", " + label + ")"); }

		public static void Event(string eventId, Dictionary<string, string> attributes)
		{
			List<string> pairs = new List<string>();
			foreach(KeyValuePair<string, string> kv in attributes) pairs.Add(kv.Key + "=" + kv.Value);
			Record("Event(" + eventId + ", {" + string.Join(", ", pairs) + "})");
		}
	}

	public class GA : Analytics
	{
		public static void StartLevel(string level) { Record("StartLevel(" + level + ")"); }
		public static void FinishLevel(string level) { Record("FinishLevel(" + level + ")"); }
		public static void FailLevel(string level) { Record("FailLevel(" + level + ")"); }
	}
}
