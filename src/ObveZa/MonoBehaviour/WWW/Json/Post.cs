namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// Http Post Keywords.
	/// </summary>
	public static class Post
	{
		//========================================
		//General
		//========================================
		
		/// <summary>
		/// Device id.
		/// </summary>
		public const string DeviceID	= "device_id";
		/// <summary>
		/// Country code.
		/// </summary>
		public const string CountryCode	= "country_code";
		/// <summary>
		/// User name.
		/// </summary>
		public const string UserName	= "user_name";	//string(100)
		/// <summary>
		/// User value01.
		/// </summary>
		public const string UserValue01	= "user_value01";	//int
		/// <summary>
		/// Period.
		/// </summary>
		public const string Period		= "period";
		
		//========================================
		//Ranking
		//========================================
		
		/// <summary>
		/// Indicates the game-mode in ranking.
		/// </summary>
		public const string Battle_category	= "battle_category";
		/// <summary>
		/// Sort type.
		/// </summary>
		public const string SortType		= "sort_type";
		/// <summary>
		/// Total playtime
		/// </summary>
		public const string TotalPlaytime	= "total_playtime";
		
		//========================================
		//User status
		//========================================
		
		/// <summary>
		/// Both normal score and wave score.
		/// Each value multiplies per 100..
		/// </summary> 
		public const string UserState1	= "user_state01"; // normal score multiplied by 100, and wave score is added
		/// <summary>
		/// Gods having owned.
		/// </summary>
		public const string UserState2	= "user_state02"; // Gods having owned
		/// <summary>
		/// Coins having used.
		/// </summary>
		public const string UserState3	= "user_state03"; // Coins having used
		/// <summary>
		/// Waves having reached.
		/// </summary>
		public const string UserState4	= "user_state04";	//Waves having reached
		/// <summary>
		/// Score having reached.
		/// </summary>
		public const string UserState5	= "user_state05"; // Score having reached
		/// <summary>
		/// Purchased package count.
		/// </summary>
		public const string UserState6	= "user_state06";	//Purchased package count
		/// <summary>
		/// User state 7.
		/// </summary>
		public const string UserState7	= "user_state07"; // coins bought or missiles bought
		/// <summary>
		/// User state 8.
		/// </summary>
		public const string UserState8	= "user_state08";
		/// <summary>
		/// User state 9.
		/// </summary>
		public const string UserState9	= "user_state09";
		/// <summary>
		/// Flag indicates a reaching all achievements.
		/// </summary>
		public const string UserState10	= "user_state10";	//some value if all of achievements are close
		/// <summary>
		/// Indicates users clearing an achievement.
		/// </summary>
		public const string UserAchieve	= "user_achieve"; // achievements clearing
		/// <summary>
		/// User items.
		/// </summary>
		public const string UserItems	= "user_items";
		
		//========================================
		//User history
		//========================================
	
		/// <summary>
		/// Action category.
		/// </summary>
		public const string ActionCategory	= "action_category";
		/// <summary>
		/// Action state01.
		/// </summary>
		public const string ActionState01	= "action_state01";
		/// <summary>
		/// Action state02.
		/// </summary>
		public const string ActionState02	= "action_state02";
		/// <summary>
		/// Action state03.
		/// </summary>
		public const string ActionState03	= "action_state03";
		
		//========================================
		//History
		//========================================
		
		/// <summary>
		/// Disp type.
		/// </summary>
		public const string DispType	= "disp_type";
		/// <summary>
		/// Application version.
		/// </summary>
		public const string AppVerStr	= "app_ver";
		/// <summary>
		/// Application version.
		/// </summary>
		public const string AppVer		= "2";
		/// <summary>
		/// Application version code.
		/// </summary>
		public const int AppVerCode		= 8;
		/// <summary>
		/// Item category.
		/// </summary>
		public const string ItemCategory	= "item_category";
		/// <summary>
		/// Item rank.
		/// </summary>
		public const string ItemRank	= "item_rank";
		/// <summary>
		/// Item before.
		/// </summary>
		public const string ItemBefore	= "item_before";
		/// <summary>
		/// Item after.
		/// </summary>
		public const string ItemAfter	= "item_after";
		/// <summary>
		/// Complete status.
		/// </summary>
		public const string CompleteStatus	= "complete_status";
		/// <summary>
		/// Purchased product ID (like as a SKU).
		/// </summary>
		public const string PruductId		= "pruduct_id";
		/// <summary>
		/// Cash value.
		/// </summary>
		public const string CashValue		= "cash_value";
		/// <summary>
		/// Order number.
		/// </summary>
		public const string OrderNumber		= "order_number";
		/// <summary>
		/// Identifier.
		/// </summary>
		public const string Id 				= "id";
		/// <summary>
		/// Item identifier.
		/// </summary>
		public const string ItemId			= "item_id";
		/// <summary>
		/// Coin type.
		/// </summary>
		public const string CoinType			= "coin_type";
		/// <summary>
		/// Coin usage.
		/// </summary>
		public const string CoinUsage			= "coin_usage";
		/// <summary>
		/// Coin before.
		/// </summary>
		public const string CoinBefore			= "coin_before";
		/// <summary>
		/// Coin after.
		/// </summary>
		public const string CoinAfter			= "coin_after";
		/// <summary>
		/// Present identifier.
		/// </summary>
		public const string PresentId			= "present_id";
		/// <summary>
		/// Event identifier.
		/// </summary>
		public const string EventId			= "event_id";
		/// <summary>
		/// Type identifier.
		/// </summary>
		public const string TypeId			= "type_id";
		/// <summary>
		/// User value01.
		/// </summary>
		public const string UserValue1			= "user_value01";	// integer
		/// <summary>
		/// User value02.
		/// </summary>
		public const string UserValue2			= "user_value02";
		/// <summary>
		/// User value03.
		/// </summary>
		public const string UserValue3			= "user_value03";
		/// <summary>
		/// User value04.
		/// </summary>
		public const string UserValue4			= "user_value04";
		/// <summary>
		/// User value05.
		/// </summary>
		public const string UserValue5			= "user_value05";
		/// <summary>
		/// Invitation code.
		/// </summary>
		public const string InvitationCode		= "invitation_code";
		/// <summary>
		/// Change code.
		/// </summary>
		public const string ChangeCode			= "change_code";
		/// <summary>
		/// Delete flag.
		/// </summary>
		public const string DeleteFlg			= "delete_flg";
		/// <summary>
		/// The facebook identifier.
		/// </summary>
		public const string FacebookId			= "facebook_id";
		/// <summary>
		/// Request identifier from Facebook.
		/// </summary>
		public const string RequestId			= "request_id";
		
		/// <summary>
		/// "int01" posting parameter.
		/// </summary>
		public const string Int01			= "int01";	//int
		/// <summary>
		/// "int02" posting parameter.
		/// </summary>
		public const string Int02			= "int02";
		/// <summary>
		/// "int03" posting parameter.
		/// </summary>
		public const string Int03			= "int03";
		/// <summary>
		/// "int04" posting parameter.
		/// </summary>
		public const string Int04			= "int04";
		/// <summary>
		/// "int05" posting parameter.
		/// </summary>
		public const string Int05			= "int05";
		
		/// <summary>
		/// "string01" posting parameter.
		/// </summary>
		public const string String01		= "string01";	//string
		/// <summary>
		/// "string02" posting parameter.
		/// </summary>
		public const string String02		= "string02";
		/// <summary>
		/// "string03" posting parameter.
		/// </summary>
		public const string String03		= "string03";
		/// <summary>
		/// "string04" posting parameter.
		/// </summary>
		public const string String04		= "string04";
		/// <summary>
		/// "string05" posting parameter.
		/// </summary>
		public const string String05		= "string05";
		
		//========================================
		//Cat
		//========================================
		
		/// @sid.
		public const string Sid			= "sid"; 		//string(100)
		/// @unit_id.
		public const string Unit_id		= "unit_id";	//int
		/// @unit_level.
		public const string Unit_level	= "unit_level";	//int
		/// @unit_exp.
		public const string Unit_exp	= "unit_exp";	//int
		/// @arms_id.
		public const string Arms_id		= "arms_id";	//int
		
		/// <summary>
		/// "Is cat equipped and picked on the deck" flag.
		/// </summary>
		public const string Isdeck		= "isdeck";		//0 or 1
	}
}
