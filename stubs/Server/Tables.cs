// Stand-in of the game's server: the small tables it holds (ads, information dialogs, the ad table).
// Field names are those of the game's reply classes; tests may edit the lists in ServerState.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Server
{
	/// <summary>A table row; Country (not sent) limits it to one country and replaces the general row of its id.</summary>
	public abstract class Row
	{
		[JsonIgnore] public string Country;
		public int id;
	}

	/// <summary>MainManager.AdList.Ad (loadAdStatus).</summary>
	public class Ad : Row
	{
		public int appearanceId, percentage, state01, state02, state03, state04, state05, state06;
		public string string01, string02;
	}

	/// <summary>MainManager.IncentiveFlag.Attribute (loadIncentiveFlgResource), picked by dispType.</summary>
	public class Incentive : Row
	{
		public int activeFlg = 1;
		public string startDatetime = "2000-01-01 00:00:00", endDatetime = "2099-12-31 23:59:59";
		public int dispType, intervalType, intervalVolume, stateCode, textCode, isOneTimeOnly, incentiveType, incentiveVolume;
		public string title, message, textOk, textNg, imageName = "", url;
	}

	/// <summary>Cross.AdTable.Status (loadAdTable); Type (not sent) is the AdType number the row is for.</summary>
	public class AdStatus
	{
		[JsonIgnore] public int Type;
		public int id, active, state01, state02, state03, state04, state05;
		public string string01, string02, string03, string04, string05;
	}

	public static class Tables
	{
		/// <summary>The latest app version code; the version-check entry (dispType 3) carries it as intervalType.</summary>
		public const int LatestVersionCode = 8;

		public static List<Ad> Ads()
		{
			return new List<Ad> {
				new Ad { id = 1, appearanceId = 1, percentage = 30, state01 = 1, state04 = 1, string01 = "AdMob", string02 = "http://ads.example/admob" },
				new Ad { id = 2, appearanceId = 2, percentage = 70, state02 = 1, state06 = 1, string01 = "Exchanger", string02 = "http://ads.example/exchanger" },
				new Ad { id = 4, appearanceId = 4, percentage = 100, string01 = "More games", string02 = "http://studio.example/more" },
				new Ad { Country = "JP", id = 4, appearanceId = 4, percentage = 100, string01 = "その他のゲーム", string02 = "http://studio.example/jp/more" },
			};
		}

		/// <summary>
		/// dispType 3 (start, version check): intervalType = latest version code, so a current game goes on to
		/// dispType 0. dispType 0 (start information): every login (intervalVolume 0), no stage needed
		/// (intervalType -1), once only after OK (isOneTimeOnly -1), OK grants 1 Soul (incentiveType 21) and opens url.
		/// </summary>
		public static List<Incentive> Incentives()
		{
			return new List<Incentive> {
				new Incentive { id = 1, dispType = 3, intervalType = LatestVersionCode, textCode = 0, title = "Update",
					message = "A new version is available.", textOk = "Update", textNg = "Later", url = "market://details?id=example.game" },
				new Incentive { id = 2, dispType = 0, intervalType = -1, intervalVolume = 0, isOneTimeOnly = -1, incentiveType = 21,
					incentiveVolume = 1, title = "Information", message = "Thank you for playing! Here is 1 Soul.",
					textOk = "OK", textNg = "Close", url = "http://studio.example/info" },
				new Incentive { Country = "jp", id = 2, dispType = 0, intervalType = -1, intervalVolume = 0, isOneTimeOnly = -1, incentiveType = 21,
					incentiveVolume = 1, title = "お知らせ", message = "遊んでくれてありがとう！Soulを1つプレゼント！",
					textOk = "OK", textNg = "閉じる", url = "http://studio.example/jp/info" },
			};
		}

		/// <summary>
		/// By AdType number: 0 the exit dialog (AdMob 50% else the alert; neutral button opens string01),
		/// 1 the ad icon (AdMob interstitial), 2 the exchanger. Other types have no ad.
		/// id: 1 AdMob, 2 Exchanger; state01: AdMob percentage; string02/string03: neutral label (other/Japanese).
		/// </summary>
		public static List<AdStatus> AdTable()
		{
			return new List<AdStatus> {
				new AdStatus { Type = 0, id = 1, active = 1, state01 = 50, string01 = "http://studio.example/more", string02 = "More games", string03 = "他のゲーム" },
				new AdStatus { Type = 1, id = 1, active = 1, state01 = 100, string01 = "http://ads.example/admob", string02 = "More", string03 = "もっと見る" },
				new AdStatus { Type = 2, id = 2, active = 1, state01 = 0, string01 = "http://ads.example/exchanger", string02 = "More", string03 = "もっと見る" },
			};
		}
	}
}
