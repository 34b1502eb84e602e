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
			public List<FacebookInviteReward> list;
		}

		/// <summary>
		/// One invite.
		/// </summary>
		public class FacebookInviteReward
		{
			public string facebookId;
			public string invitedId;
			public int type;
			public string deviceId;
			public string inviteDatetime;
		}
	}
}
