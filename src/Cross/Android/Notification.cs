namespace Cross.Android
{
	using UnityEngine;

	/// <summary>
	/// Local notifications, scheduled and cancelled on the native side.
	/// </summary>
	public static class Notification
	{
		private static readonly AndroidJavaClass javaClass = new AndroidJavaClass("cross.android.Notification");

		/// <summary>
		/// Schedules a notification delay ms from now.
		/// </summary>
		public static void SetNotificationSchedule(int id, string ticker, string title, string text, long delay)
		{
			javaClass.CallStatic("setNotificationSchedule", id, ticker, title, text, delay);
		}

		/// <summary>
		/// Schedules a notification by when and time.
		/// </summary>
		public static void SetNotificationSchedule(int id, string ticker, string title, string text, long when, long time)
		{
			javaClass.CallStatic("setNotificationSchedule", id, ticker, title, text, when, time);
		}

		public static void CancelNotificationAll()
		{
			javaClass.CallStatic("cancelNotificationAll");
		}

		public static void CancelNotificationSchedule(int id)
		{
			javaClass.CallStatic("cancelNotificationSchedule", id);
		}

		/// <summary>
		/// One notification.
		/// </summary>
		public class Parameter
		{
			public int id;
			public string ticker;
			public string title;
			public string text;
			public long when;
			public long time;

			public Parameter(int id, string ticker, string title, string text, long when)
			{
				this.id = id;
				this.ticker = ticker;
				this.title = title;
				this.text = text;
				this.when = when;
			}
		}
	}
}
