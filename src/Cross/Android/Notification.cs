namespace Cross.Android
{
	/// <summary>
	/// Local notifications.
	/// </summary>
	public static class Notification
	{
		/// <summary>
		/// Schedules a notification delay ms from now.
		/// </summary>
		public static void SetNotificationSchedule(int id, string ticker, string title, string text, long delay)
		{
		}

		/// <summary>
		/// Schedules a notification by when and time.
		/// </summary>
		public static void SetNotificationSchedule(int id, string ticker, string title, string text, long when, long time)
		{
		}

		public static void CancelNotificationAll()
		{
		}

		public static void CancelNotificationSchedule(int id)
		{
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
