/*
 * Wraps each REST endpoint of the game server in a static call that packs its arguments into a
 * flat string array of alternating keys and values. Each call hands that array to
 * JsonManager.Create, together with the success, failure and finally callbacks where the method
 * takes them. It then starts the operation and returns it. Numbers are converted with ToString, so
 * every field reaches the server as text.
 */
using System;
using UnityEngine;
using ObveZa.MonoBehaviour.WWW.Json;

public static class Service
{
	/// <summary>
	/// Sends the player's profile and counters; the numeric stats go out under the keys
	/// user_state01 to user_state10 in argument order, from stage to countExp. playTime is cast to
	/// int first, so 12.9 is sent as "12".
	/// </summary>
	public static JsonOperation UpdateUserStatus(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, string appVer, string deviceId, string country, string userName, int stage, double playTime, int endressScore, int star, int countEasy, int countNormal, int countHard, int countUnit, int countCoin, int countExp, string userAchieve, string userItems)
	{
		JsonOperation jsonOperation = JsonManager.Create(@"https://203.0.113.10:8080/defense2web/rest/user/updateUserStatus", success, failure, @finally, new string[]
		{
			"app_ver",
			appVer,
			"device_id",
			deviceId,
			"country_code",
			country,
			"user_name",
			userName,
			"user_state01",
			stage.ToString(),
			"user_state02",
			((int)playTime).ToString(),
			"user_state03",
			endressScore.ToString(),
			"user_state04",
			star.ToString(),
			"user_state05",
			countEasy.ToString(),
			"user_state06",
			countNormal.ToString(),
			"user_state07",
			countHard.ToString(),
			"user_state08",
			countUnit.ToString(),
			"user_state09",
			countCoin.ToString(),
			"user_state10",
			countExp.ToString(),
			"user_achieve",
			userAchieve,
			"user_items",
			userItems
		});
		// Start runs before the return, so the caller receives an operation that is already under
		// way and needs no further call to send it.
		jsonOperation.Start();
		return jsonOperation;
	}

	/// <summary>
	/// Posts to the same updateUserStatus endpoint as UpdateUserStatus, but sends only device_id
	/// and a delete_flg fixed to "0".
	/// </summary>
	public static JsonOperation UpdateUserStatusDeleteFlg(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, string deviceId)
	{
		JsonOperation jsonOperation = JsonManager.Create(@"https://203.0.113.10:8080/defense2web/rest/user/updateUserStatus", success, failure, @finally, new string[]
		{
			"device_id",
			deviceId,
			"delete_flg",
			"0"
		});
		jsonOperation.Start();
		return jsonOperation;
	}

	/// <summary>
	/// Sends only device_id to the loadUserdata endpoint; the response reaches the caller through
	/// the callbacks or the returned operation.
	/// </summary>
	public static JsonOperation LoadUserStatusJewel12(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, string deviceId)
	{
		JsonOperation jsonOperation = JsonManager.Create(@"https://203.0.113.10:8080/defense2web/rest/defense/loadUserdata", success, failure, @finally, new string[]
		{
			"device_id",
			deviceId
		});
		jsonOperation.Start();
		return jsonOperation;
	}

	/// <summary>
	/// This overload of JsonManager.Create receives no callbacks, so the returned operation is the
	/// only handle the caller gets on the request.
	/// </summary>
	public static JsonOperation InsertFacebook(string facebookId, string requestId, int int01, int int02, int int03, int int04, int int05, string string01, string string02, string string03, string string04, string string05)
	{
		JsonOperation jsonOperation = JsonManager.Create(@"https://203.0.113.10:8080/defense2web/rest/facebook/insertFacebook", new string[]
		{
			"facebook_id",
			facebookId,
			"request_id",
			requestId,
			"int01",
			int01.ToString(),
			"int02",
			int02.ToString(),
			"int03",
			int03.ToString(),
			"int04",
			int04.ToString(),
			"int05",
			int05.ToString(),
			"string01",
			string01,
			"string02",
			string02,
			"string03",
			string03,
			"string04",
			string04,
			"string05",
			string05
		});
		jsonOperation.Start();
		return jsonOperation;
	}

	/// <summary>
	/// Uses the current FB.UserId with an empty request id and no callbacks.
	/// </summary>
	public static JsonOperation UpdateFacebookUser()
	{
		return Service.UpdateFacebookUser(FB.UserId, string.Empty, null, null, null);
	}

	public static JsonOperation UpdateFacebookUser(string facebookId, string requestId, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
	{
		JsonOperation jsonOperation = JsonManager.Create(@"https://203.0.113.10:8080/defense2web/rest/facebook/updateFacebookUser", success, failure, @finally, new string[]
		{
			"facebook_id",
			facebookId,
			"request_id",
			requestId
		});
		jsonOperation.Start();
		return jsonOperation;
	}

	public static JsonOperation DeviceLoadChangeCode(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, string deviceId)
	{
		JsonOperation jsonOperation = JsonManager.Create(@"https://203.0.113.10:8080/defense2web/rest/device/loadChangeCode", success, failure, @finally, new string[]
		{
			"device_id",
			deviceId
		});
		jsonOperation.Start();
		return jsonOperation;
	}

	/// <summary>
	/// Sends deviceId, invitationCode and changeCode together in a single request to
	/// executeDeviceChange.
	/// </summary>
	public static JsonOperation DeviceExecuteDeviceChange(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, string deviceId, string invitationCode, string changeCode)
	{
		JsonOperation jsonOperation = JsonManager.Create(@"https://203.0.113.10:8080/defense2web/rest/device/executeDeviceChange", success, failure, @finally, new string[]
		{
			"device_id",
			deviceId,
			"invitation_code",
			invitationCode,
			"change_code",
			changeCode
		});
		jsonOperation.Start();
		return jsonOperation;
	}
}
