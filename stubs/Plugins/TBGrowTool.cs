// Stand-in for the TBGrowTool analytics service, which is not rebuilt: each tracked event is printed with
// its properties; the permission and rating prompts do nothing.
using System.Collections.Generic;
using System.Linq;

public static class TBGrowTool
{
	public static string Token, DistinctID;

	public static void TrackEvent(string name, Dictionary<string, object> properties)
	{
		System.Console.WriteLine("event: " + name + string.Concat(properties.Select(p => " " + p.Key + "=" + p.Value)));
	}

	public static void CanPresentRemoteNotificationsPermissionRequestToUser() { }

	public static void CanPresentRatingRequestToUser() { }
}
