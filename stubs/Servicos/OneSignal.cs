// Stand-in for the OneSignal push SDK: initialisation keeps the notification handler; no push arrives.
using System;

public class OSNotificationOpenedResult { }

public static class OneSignal
{
	public enum OSInFocusDisplayOption { None, InAppAlert, Notification }
	public delegate void NotificationOpened (OSNotificationOpenedResult result);

	public static OSInFocusDisplayOption inFocusDisplayType;
	public static NotificationOpened aoAbrirNotificacao;

	public static UnityBuilder StartInit (string appId) { return new UnityBuilder { appId = appId }; }

	public class UnityBuilder
	{
		internal string appId;
		NotificationOpened aoAbrir;

		public UnityBuilder HandleNotificationOpened (NotificationOpened inNotificationOpenedDelegate)
		{
			aoAbrir = inNotificationOpenedDelegate;
			return this;
		}

		public void EndInit ()
		{
			aoAbrirNotificacao = aoAbrir;
			Console.WriteLine ("push: set up for " + appId);
		}
	}
}
