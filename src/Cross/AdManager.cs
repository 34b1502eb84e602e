namespace Cross
{
	using System;
	using Cross.Android.Ad;
	using ObveZa.MonoBehaviour.WWW.Json;

	/// <summary>
	/// Decides which ad a placement shows, from the server's ad table.
	/// </summary>
	public static class AdManager
	{
		/// <summary>
		/// Calls back, once the table is loaded, with the ad number (0 = none) and its status: the first active
		/// row for the type, whose id is the ad.
		/// </summary>
		public static void Judge(AdType type, Action<int, AdTable.Status> action)
		{
			Action<JsonOperation> success = (JsonOperation jo) => {
				AdTable table = jo.GetJson<AdTable>();
				AdTable.Status status = null;
				if (table != null && table.list != null) {
					foreach (AdTable.Status row in table.list) {
						if (row != null && row.active == 1) {
							status = row;
							break;
						}
					}
				}
				if (action != null)
					action(status == null ? 0 : status.id, status);
			};
			Action<JsonOperation> failure = (JsonOperation jo) => {
				if (action != null)
					action(0, null);
			};
			JsonOperation jsonOperation = JsonManager.Create(URL.Main + "/ad/loadAdTable", success, failure, null,
				"device_id", Global.deviceId,
				"country_code", Global.country,
				"type", ((int)type).ToString());
			jsonOperation.Start();
		}
	}
}
