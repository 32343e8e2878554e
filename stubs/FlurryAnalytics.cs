// Stand-in for Prime31's FlurryAnalytics plug-in, an analytics service that can't be had here: each
// event is written to the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void logEvent(string eventName, bool isTimed)
		{
			Console.WriteLine("Flurry event: " + eventName + (isTimed ? " (timed)" : ""));
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters)
		{
			Console.WriteLine("Flurry event: " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
		}

		public static void endTimedEvent(string eventName)
		{
			Console.WriteLine("Flurry event end: " + eventName);
		}
	}
}
