namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// URL.
	/// </summary>
	public static class URL
	{
		/// <summary>
		/// Main string.
		/// </summary>
		public const string Main = "https://203.0.113.10:8080/defense2web/rest";
		
		//========================================
		//init
		//========================================
		/// <summary>
		/// Update the user status.
		/// </summary>
		public const string UpdateUserStatus	= Main + "/user/updateUserStatus";
		/// <summary>
		/// Insert the user score.
		/// </summary>
		public const string InsertUserScore		= Main + "/battle/insertUserScore";
		/// <summary>
		/// Load the ranking list.
		/// </summary>
		public const string LoadRankingList		= Main + "/battle/loadRankingList";
		/// <summary>
		/// Insert the user login.
		/// </summary>
		public const string InsertUserLogin		= Main + "/history/insertUserLogin";
		/// <summary>
		/// Insert user action.
		/// </summary>
		public const string InsertUserAction	= Main + "/history/insertUserAction";
		/// <summary>
		/// Load the ad status.
		/// </summary>
		public const string LoadAdStatus		= Main + "/user/loadAdStatus";	
		/// <summary>
		/// Load the ad status by id.
		/// </summary>
		public const string LoadAdStatusById	= Main + "/user/loadAdStatusById";
		/// <summary>
		/// Load the incentive flag resource.
		/// </summary>
		public const string LoadIncentiveFlgResource	= Main + "/user/loadIncentiveFlgResource";
		/// <summary>
		/// Utility flags.
		/// </summary>
		public const string UtilFlags					= Main + "/user/checkUtil";
		
		
		//========================================
		//init
		//========================================
		/// <summary>
		/// Insert the user purchase.
		/// </summary>
		public const string InsertUserPurchase	= Main + "/history/insertUserPurchase";
		/// <summary>
		/// Insert the user items.
		/// </summary>
		public const string InsertUserItems		= Main + "/history/insertUserItems";
		/// <summary>
		/// Load the star ranking list.
		/// </summary>
		public const string LoadStarRankingList	= Main + "/battle/loadStarRankingList";
		/// <summary>
		/// Request the present list.
		/// </summary>
		public const string RequestPresentList	= Main + "/user/requestPresentList";
		/// <summary>
		/// Request the present history.
		/// </summary>
		public const string RequestPresentHistory	= Main + "/user/requestPresentHistory";
		/// <summary>
		/// Request the present item.
		/// </summary>
		public const string RequestPresentItem	= Main + "/user/requestPresentItem";
		/// <summary>
		/// Load the date and the time from the web server.
		/// This data is for calculating recovering coins.
		/// </summary>
		public const string LoadDateTime		= Main + "/battle/loadDateTime";
		/// <summary>
		/// Load the current event.
		/// </summary>
		public const string LoadCurrentEvent	= Main + "/battle/LoadCurrentEvent";
		/// <summary>
		/// Load the event rewards.
		/// </summary>
		public const string LoadEventRewards	= Main + "/battle/LoadEventRewards";
		/// <summary>
		/// Load the event user rank.
		/// </summary>
		public const string LoadEventUserRank	= Main + "/battle/LoadEventUserRank";
		/// <summary>
		/// Insert the event user score.
		/// Send normal point and event point.
		/// </summary>
		public const string InsertEventUserScore		= Main + "/battle/insertEventUserScore";
		/// <summary>
		/// The user status jewel12.
		/// Use for purchasing jewel12 into any gods.
		/// </summary>
		public const string LoadUserStatusJewel12		= Main + "/user/loadUserStatusJewel12";
		/// <summary>
		/// Update the cat status.
		/// </summary>
		public const string UpdateCatStatus	= Main + "/user/updateCatStatus";
		/// <summary>
		/// Load the change device confirmation code.
		/// </summary>
		public const string DeviceLoadChangeCode		= Main + "/device/loadChangeCode";
		/// <summary>
		/// Execute device change.
		/// </summary>
		public const string DeviceExecuteDeviceChange	= Main + "/device/executeDeviceChange";
		
		//========================================
		//defense
		//========================================
		/// <summary>
		/// Load the user data.
		/// </summary>
		public const string LoadUserdata	= Main + "/defense/loadUserdata";
		/// <summary>
		/// Update the user unit.
		/// </summary>
		public const string UpdateUserUnit	= Main + "/defense/updateUserUnit";
		/// <summary>
		/// Update the user unit2.
		/// </summary>
		public const string UpdateUserUnit2 = Main + "/defense/updateUserUnit2";
		/// <summary>
		/// Update the user arms.
		/// </summary>
		public const string UpdateUserArms	= Main + "/defense/updateUserArms";
		/// <summary>
		/// Update the user arms2.
		/// </summary>
		public const string UpdateUserArms2	= Main + "/defense/updateUserArms2";
		
		//========================================
		//FB
		//========================================
		/// <summary>
		/// Insert the facebook.
		/// </summary>
		public const string InsertFacebook		= Main + "/facebook/insertFacebook";
		/// <summary>
		/// Update the facebook user.
		/// </summary>
		public const string UpdateFacebookUser		= Main + "/facebook/updateFacebookUser";
	}
}
