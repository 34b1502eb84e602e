namespace Cross
{
	using System.Collections.Generic;

	/// <summary>
	/// Replies of the Facebook services.
	/// </summary>
	public class FacebookRecceiver
	{
		/// <summary>
		/// Invites whose reward is not reflected yet.
		/// </summary>
		public class FacebookInviteRewardList
		{
			public List<object> list;
		}
	}
}
