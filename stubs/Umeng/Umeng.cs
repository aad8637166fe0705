// Stand-in for the Umeng analytics SDK: it keeps the session state and the events it is given and
// prints them when logging is on. It sends nothing anywhere.
using System.Collections.Generic;

namespace Umeng
{
	public class Analytics
	{
		public static string AppKey { get; private set; }
		public static string ChannelId { get; private set; }
		public static bool inSession { get; private set; }
		public static readonly List<string> events = new List<string>();
		static bool logEnabled;

		protected static void Record(string line)
		{
			events.Add(line);
			if (logEnabled) System.Console.WriteLine("umeng: " + line);
		}
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			AppKey = appKey;
			ChannelId = channelId;
			Record("start " + appKey + " " + channelId);
		}
		public static void SetLogEnabled(bool value) { logEnabled = value; }
		public static void Event(string eventId) { Record("event " + eventId); }
		public static void onResume(string appKey, string channelId) { inSession = true; Record("resume"); }
		public static void onPause() { inSession = false; Record("pause"); }
		public static void onKillProcess() { inSession = false; Record("kill process"); }
	}

	public class GA : Analytics
	{
		public static void StartLevel(string level) { Record("start level " + level); }
		public static void FinishLevel(string level) { Record("finish level " + level); }
	}
}
