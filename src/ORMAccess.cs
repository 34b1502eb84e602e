/*
 * Stores the player's own data in a SQLite database through the SimpleSQLManager in dbManager:
 * stage progress, int and string pairs, scores, items, units and arms. UpdateStage, UpdateDataInt
 * and UpdateDataStr first select by key, then run UPDATE when a row exists and INSERT when none
 * does. Unit and arms changes are also posted to a web service through JsonManager, with
 * Global.deviceId and the row id sent as sid. InsertUnit and InsertArms read back the highest id
 * after inserting to get that sid. Awake keeps only the first instance alive across scene loads,
 * and DeleteData replaces the database file when the stored DBDataVer is behind DBver.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;
using System;
using System.IO;
using ObveZa.MonoBehaviour.WWW.Json;
using ObveZa.MonoBehaviour.WWW;

public class ORMAccess : MonoBehaviour {
	
	/// <summary>
	/// These are the category_id values of Tbl_User_Item rows; queries cast them to int, and Cat is
	/// the only value.
	/// </summary>
	public enum CategoryType
	{
		Cat = 1
	}
	public enum StateType
	{
		Stroke = 1,
		Eat = 2
	}

	/// <summary>
	/// These values are written to use_flag by InsertDataCat and UpdateDataCat, and
	/// GetDataItem(UseFlagType) filters on them.
	/// </summary>
	public enum UseFlagType
	{
		Waiting = -2,
		Get = -1,
		Cage1 = 0,
	}

	/// <summary>
	/// This is compared with the DBDataVer preference, which defaults to 1, in DeleteData; raising
	/// it makes the next DeleteData overwrite the stored database file once.
	/// </summary>
	public const int DBver = 2;
	

	/// <summary>
	/// This suffix is added to the asset name to form the file name under persistentDataPath.
	/// </summary>
	private const string FileUnit=".bytes";
	/// <summary>
	/// DeleteData writes this asset's bytes to disk, and the asset's name also names the file.
	/// </summary>
	public TextAsset database;
	/// <summary>
	/// Every query here goes through this manager; only GetDataItem(CategoryType) checks it for
	/// null.
	/// </summary>
	public SimpleSQLManager dbManager;
	
	// Use this for initialization
	private static bool objCreated = false;
	/// <summary>
	/// objCreated is static, so it persists across scene loads: the first instance is kept with
	/// DontDestroyOnLoad, and any later instance destroys its own GameObject.
	/// </summary>
	void  Awake (){
		if(!objCreated){
			DontDestroyOnLoad(gameObject);
			objCreated = true;
		}else{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// This overwrites the database file only when the stored version is behind: with DBDataVer 1
	/// and DBver 2 it copies, FileCopy then stores 2, and later calls do nothing.
	/// </summary>
	public void DeleteData ()
	{
		if(PlayerPrefs.GetInt("DBDataVer",1)<DBver)
		{
			// For an asset named X, the path is persistentDataPath/X.bytes.
			string FilePath=Application.persistentDataPath+"/"+database.name+FileUnit;
			FileCopy(FilePath,database.bytes);
		}
	}


	public Tbl_Stage GetStage (int gamemode, int stageid)
	{
		string query = " SELECT * FROM Tbl_Stage where Game_Mode = ? and Stage_id = ?";
		List<Tbl_Stage> ret = dbManager.Query<Tbl_Stage>(query, new object[] { gamemode, stageid });
		// When no row matches the mode and stage, this returns a new Tbl_Stage with every field 0
		// rather than null.
		if(ret.Count >= 1)
		{
			return ret[0];
		}
		else
		{
			return new Tbl_Stage();
		}
	}

	public List<Tbl_Stage> GetStageList (int gamemode)
	{
		string query = " SELECT * FROM Tbl_Stage where Game_Mode = ?";
		List<Tbl_Stage> ret = dbManager.Query<Tbl_Stage>(query, new object[] { gamemode });
		if(ret.Count >= 1)
		{
			return ret;
		}
		else
		{
			return new List<Tbl_Stage>();
		}
	}


	/// <summary>
	/// The select decides between updating Stage_Data and inserting a whole row; the INSERT passes
	/// gamemode, stage and stagestatus in that order for the three columns.
	/// </summary>
	public void UpdateStage (int gamemode, int stage, int stagestatus)
	{
		string query = " SELECT * FROM Tbl_Stage where Game_Mode = ? and Stage_Id = ? ";
		List<Tbl_Stage> ret = dbManager.Query<Tbl_Stage>(query, new object[] { gamemode, stage});
		if(ret.Count > 0)
		{
			query = " Update Tbl_Stage set Stage_Data = ?  Where   Game_Mode = ? and Stage_Id = ?";
			dbManager.Execute(query, new object[] { stagestatus, gamemode, stage });

		}
		else
		{
			query = " INSERT INTO Tbl_Stage VALUES(?, ?, ?);";
			dbManager.Execute(query, new object[] { gamemode, stage, stagestatus });
		}
	}
	
	
	public void DeleteStage ()
	{
		// This removes every stage row for all game modes.
		string query = " delete from Tbl_Stage";
		dbManager.Execute(query, new object[] { });
	}
	

	public List<Tbl_Data_Int> GetDataInt ()
	{
		string query = " SELECT * FROM Tbl_Data_Int ";
		List<Tbl_Data_Int> ret = dbManager.Query<Tbl_Data_Int>(query, new object[] { });
		if(ret.Count >= 1)
		{
			return ret;
		}
		else
		{
			return new List<Tbl_Data_Int>();
		}
	}

	/// <summary>
	/// A missing id returns an instance with Id 0 and Data 0 rather than null.
	/// </summary>
	public Tbl_Data_Int GetDataInt (int id)
	{
		string query = " SELECT * FROM Tbl_Data_Int Where ID = ?";
		List<Tbl_Data_Int> ret = dbManager.Query<Tbl_Data_Int>(query, new object[] { id });
		if(ret.Count >= 1)
		{
			return ret[0];
		}
		else
		{
			return new Tbl_Data_Int();
		}
	}

	/// <summary>
	/// This uses the same select-then-update-or-insert pattern as UpdateStage, keyed by Id; the
	/// INSERT supplies id first and data second.
	/// </summary>
	public void UpdateDataInt (int id, int data)
	{
		string query = " SELECT * FROM Tbl_Data_Int where Id = ? ";
		List<Tbl_Data_Int> ret = dbManager.Query<Tbl_Data_Int>(query, new object[] { id});
		if(ret.Count > 0)
		{
			query = " Update Tbl_Data_Int set Data = ?  Where Id = ?";
			dbManager.Execute(query, new object[] { data, id});
			
		}
		else
		{
			query = " INSERT INTO Tbl_Data_Int VALUES(?, ?);";
			dbManager.Execute(query, new object[] { id, data});
		}
	}
	
	
	public List<Tbl_Data_Str> GetDataStr(){
		string query = " SELECT * FROM Tbl_Data_Str ";
		List<Tbl_Data_Str> ret = dbManager.Query<Tbl_Data_Str>(query, new object[] {  });
		if(ret.Count >= 1){
			return ret;
		}else{
			return new List<Tbl_Data_Str>();
		}
	}
	/// <summary>
	/// A missing id returns an instance whose Data is null.
	/// </summary>
	public Tbl_Data_Str GetDataStr(int id){
		string query = " SELECT * FROM Tbl_Data_Str Where ID = ?";
		List<Tbl_Data_Str> ret = dbManager.Query<Tbl_Data_Str>(query, new object[] {id});
		if(ret.Count >= 1){
			return ret[0];
		}else{
			return new Tbl_Data_Str();
		}
	}
	/// <summary>
	/// This is an upsert keyed by Id, like UpdateDataInt, but it stores a string.
	/// </summary>
	public void UpdateDataStr(int id, string data){
		string query = " SELECT * FROM Tbl_Data_Str where Id = ? ";
		List<Tbl_Data_Str> ret = dbManager.Query<Tbl_Data_Str>(query, new object[] {id});
		if(ret.Count > 0){
			query = " Update Tbl_Data_Str set Data = ?  Where Id = ?";
			dbManager.Execute(query, new object[] { data, id});
			
		}else{
			query = " INSERT INTO Tbl_Data_Str VALUES(?, ?);";
			dbManager.Execute(query, new object[] { id, data});
		}
	}

	public List<Tbl_Score> GetDataScore (){
		// Scores come back highest first.
		string query = " SELECT * FROM Tbl_Score order by Score desc ";
		List<Tbl_Score> ret = dbManager.Query<Tbl_Score>(query, new object[] { });
		if(ret.Count >= 1){
			return ret;
		}else{
			return new List<Tbl_Score>();
		}
	}

	/// <summary>
	/// This always inserts, so each call adds one more score row. The name comes from SaveData, the
	/// country from Global, and the time is local time in yyyy-MM-dd HH:mm:ss form, so two in the
	/// afternoon ends in 14:00:00.
	/// </summary>
	public void UpdateDataScore (int score)
	{
		string query = " INSERT INTO Tbl_Score VALUES(?, ?, ?, ?);";
		dbManager.Execute(query, new object[] {
			score,
			SaveData.instance.data.userName,
			Global.country,
			System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
		});
	}


	/// <summary>
	/// This adds a Cat row with the given item id and use flag; the remaining columns get an empty
	/// name and five zeros.
	/// </summary>
	public void InsertDataCat (int catNo, UseFlagType useFlagType)
	{
		string query = " INSERT INTO Tbl_User_Item VALUES(?, ?, ?, '', 0, 0, 0, 0, 0)";
		dbManager.Execute(query, new object[] { (int)CategoryType.Cat, catNo, useFlagType});
	}

	public void UpdateDataCat (int catNo, UseFlagType useFlagType)
	{

		string query = " Update Tbl_User_Item set use_flag = ? WHERE item_id = ? and category_id = ?";
		// The literal 1 equals CategoryType.Cat, so only cat rows with this item id change.
		dbManager.Execute(query, new object[] { (int)useFlagType , catNo, 1 });
	}

	
	/// <summary>
	/// This adds value to one state column and returns that column's new value, or -1 when no item
	/// row matches. stateNo is spliced into the column name, so 3 targets state03; Tbl_User_Item
	/// has state01 through state05. For example, if state02 holds 5 and value is 3, the call
	/// returns 8.
	/// </summary>
	public int AddDataState (CategoryType categoryType, int itemNo, int stateNo, int value)
	{
		//状態を変化させる
		string query = " Update Tbl_User_Item set state0" + stateNo + " = state0" + stateNo + " + ? WHERE item_id = ? and category_id = ?";
		dbManager.Execute(query, new object[] { value, itemNo, (int)categoryType });

		//変化さが反映した状態を取得
		query = "select state0" + stateNo + " as id from Tbl_User_Item where item_id = ? and category_id = ?";
		bool found = false;
		// QueryFirstRecord reports through found whether any row matched, and the "as id" alias
		// lets Tbl_Utility carry the value.
		Tbl_Utility tblUtility = dbManager.QueryFirstRecord<Tbl_Utility>(out found, query, new object[] { itemNo, (int)categoryType });

		//見つかればそれ
		if(found)
		{
			return tblUtility.id;
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// This sets the chosen state column to value instead of adding to it; stateNo names the column
	/// the same way as in AddDataState.
	/// </summary>
	public void UpdateDataState (CategoryType categoryType, int itemNo, int stateNo, int value)
	{
		
		string query = " Update Tbl_User_Item set state0" + stateNo + " = ? WHERE item_id = ? and category_id = ?";
		dbManager.Execute(query, new object[] { value, itemNo, (int)categoryType});
	}

	public void UpdateName (CategoryType categoryType, int itemNo, string name)
	{
		string query = " Update Tbl_User_Item set name = ? WHERE item_id = ? and category_id = ?";
		dbManager.Execute(query, new object[] { name, itemNo, (int)categoryType });
	}


	public List<Tbl_User_Item> GetDataItem (CategoryType categoryID)
	{
		// When dbManager is null this returns an empty list instead of querying; otherwise rows
		// come in item_id order.
		if(dbManager == null)
		{
			return new List<Tbl_User_Item>();
		}
		string query = " SELECT * FROM Tbl_User_Item WHERE category_id = ? order by item_id asc ";
		List<Tbl_User_Item> ret = dbManager.Query<Tbl_User_Item>(query, new object[] { (int)categoryID });
		if(ret.Count >= 1)
		{
			return ret;
		}
		else
		{
			return new List<Tbl_User_Item>();
		}
	}

	public List<Tbl_User_Item> GetDataItem (UseFlagType useFlagType)
	{
		// This returns items of every category that have this use_flag, sorted by category and
		// then by item.
		string query = " SELECT * FROM Tbl_User_Item WHERE use_flag = ? order by category_id asc, item_id asc ";
		List<Tbl_User_Item> ret = dbManager.Query<Tbl_User_Item>(query, new object[] { (int)useFlagType });
		if(ret.Count >= 1)
		{
			return ret;
		}
		else
		{
			return new List<Tbl_User_Item>();
		}
	}

	/// <summary>
	/// Unlike the other single-row getters here, a missing cat returns null, so callers need a null
	/// check.
	/// </summary>
	public Tbl_User_Item GetDataCat(int catNo)
	{
		string query = " SELECT * FROM Tbl_User_Item WHERE category_id = ? and item_id = ? order by category_id asc, item_id asc ";
		List<Tbl_User_Item> ret = dbManager.Query<Tbl_User_Item>(query, new object[] { (int)CategoryType.Cat, catNo });
		if(ret.Count >= 1)
		{
			return ret[0];
		}
		else
		{
			return null;
		}
	}


	public void DeleteUserItem ()
	{
		// This clears items of every category.
		string query = " delete from Tbl_User_Item";
		dbManager.Execute(query, new object[] { });
	}



	/// <summary>
	/// デッキに編成されたユニットの取得（Tbl_User_Unit)
	/// </summary>
	/// <returns>The deck units.</returns>
	public List<Tbl_User_Unit> GetDeckUnit ()
	{
		// An isdeck above 0 marks a deck slot, and sorting by it gives slot order; units with
		// isdeck 0 are left out.
		string query = " SELECT * FROM Tbl_User_Unit where isdeck > 0 ORDER BY isdeck ASC";
		return dbManager.Query<Tbl_User_Unit>(query, new object[] {});
	}
	/// <summary>
	/// 全体のユニット
	/// </summary>
	/// <returns>The units.</returns>
	public List<Tbl_User_Unit> GetUnit()
	{
		string query = " SELECT * FROM Tbl_User_Unit";
		return dbManager.Query<Tbl_User_Unit>(query, new object[] {});
	}

	/// <summary>
	/// Unit by id.
	/// </summary>
	/// <returns>The unit.</returns>
	/// <param name="id">Identifier.</param>
	public Tbl_User_Unit GetUnit(int id)
	{
		// This looks up by row id, not unit_id, and returns null when the row is absent.
		string query = " SELECT * FROM Tbl_User_Unit WHERE id = ?";
		var units= dbManager.Query<Tbl_User_Unit>(query, new object[] {id});
		if(units.Count >= 1)
		{
			return units[0];
		}
		else
		{
			return null;
		}
	}
	/// <summary>
	/// MAX　ユニットLV
	/// </summary>
	/// <returns>The max level.</returns>
	/// <param name="unitid">Unit identifier.</param>
	public int GetUnitMaxLevel(int unitid)
	{
		// The descending sort puts the highest unit_level first among the owned units of this
		// unit_id; the method returns 0 when none is owned.
		string query = " SELECT * FROM Tbl_User_Unit WHERE unit_id = ? ORDER BY unit_level DESC";
		var units= dbManager.Query<Tbl_User_Unit>(query, new object[] {unitid});
		if(units.Count >= 1)
		{
			return units[0].unit_level;
		}
		else
		{
			return 0;
		}
	}
	/// <summary>
	/// The server request is started with the row's values, with id sent as sid; the local row is
	/// then updated by id with level, exp, isdeck and arms.
	/// </summary>
	public void UpdateDataUnit (Tbl_User_Unit unitdata)
	{
		JsonOperation json;
		json = JsonManager.Create("https://203.0.113.10:8080/defense2web/rest/defense/updateUserUnit",
		                          new string[] {"device_id", Global.deviceId,
			"sid",unitdata.id.ToString(),
			"unit_id",unitdata.unit_id.ToString(),
			"unit_level", unitdata.unit_level.ToString(),
			"unit_exp", unitdata.exp.ToString(),
			"arms_id", unitdata.arms.ToString(),
			"isdeck", unitdata.isdeck.ToString()
		});
		json.Start();
		
		string query = " Update Tbl_User_Unit set unit_level = ? , exp = ? ,isdeck = ? , arms = ? WHERE id = ?";
		dbManager.Execute(query, new object[] { unitdata.unit_level,unitdata.exp,unitdata.isdeck,unitdata.arms,unitdata.id});

	}
	/// <summary>
	/// Gets the arms.
	/// </summary>
	/// <returns>The arms.</returns>
	public List<Tbl_User_Arms> GetArms()
	{
		string query = " SELECT * FROM Tbl_User_Arms";
		return dbManager.Query<Tbl_User_Arms>(query, new object[] {});
	}
	/// <summary>
	/// Updates the arms.
	/// </summary>
	/// <param name="arms">Arms.</param>
	public void UpdateArms(Tbl_User_Arms arms)
	{
		JsonOperation json;
		json = JsonManager.Create("https://203.0.113.10:8080/defense2web/rest/defense/updateUserArms",
		                          new string[] {"device_id", Global.deviceId,
			"sid",arms.id.ToString(),
			"arms_id",arms.arms_id.ToString(),
			"unit_id", arms.unit.ToString()
		});
		json.Start();
		// Only the holder, unit, is written locally; arms_id is sent to the server but not changed
		// here.
		string query = " Update Tbl_User_Arms set unit = ? WHERE id = ?";
		dbManager.Execute(query, new object[] { arms.unit,arms.id});
	}
	/// <summary>
	/// Inserts the arms.
	/// </summary>
	public void InsertArms(int armsId)
	{
		// Only arms_id is supplied, so the table fills the rest of the new row.
		string query = " INSERT INTO Tbl_User_Arms(arms_id) VALUES(?)";
		dbManager.Execute(query, new object[] { armsId});

		query = " SELECT * FROM Tbl_User_Arms ORDER BY id DESC";
		// Reading in descending id order makes arms[0] the row just inserted, and its id becomes
		// the sid sent to the server.
		List<Tbl_User_Arms> arms=dbManager.Query<Tbl_User_Arms>(query, new object[] { });

		JsonOperation json;
		json = JsonManager.Create("https://203.0.113.10:8080/defense2web/rest/defense/updateUserArms",
		                          new string[] {"device_id", Global.deviceId,
			"sid",arms[0].id.ToString(),
			"arms_id", armsId.ToString(),
			"unit_id", "0"
		});
		json.Start();
	}
	/// <summary>
	/// Inserts the unit.
	/// </summary>
	public void InsertUnit(int unitId)
	{
		string query = " INSERT INTO Tbl_User_Unit(unit_id) VALUES(?)";
		dbManager.Execute(query, new object[] { unitId});

		query = " SELECT * FROM Tbl_User_Unit ORDER BY id DESC";
		// As in InsertArms, unit[0] is the newest row; the server is sent level 1, exp 0, arms -1
		// and isdeck 0.
		List<Tbl_User_Unit> unit=dbManager.Query<Tbl_User_Unit>(query, new object[] { });

		JsonOperation json;
		json = JsonManager.Create("https://203.0.113.10:8080/defense2web/rest/defense/updateUserUnit",
		                          new string[] {"device_id", Global.deviceId,
			"sid",unit[0].id.ToString(),
			"unit_id", unitId.ToString(),
			"unit_level", "1",
			"unit_exp", "0",
			"arms_id", "-1",
			"isdeck", "0"
		});
		json.Start();
	}


	/// <summary>
	/// This empties the table and removes its sqlite_sequence entry, so AUTOINCREMENT ids restart
	/// at 1 on the next insert.
	/// </summary>
	public void TruncateUnit ()
	{
		string query = " DELETE FROM Tbl_User_Unit";
		dbManager.Execute(query, new object[] { });
		query = "delete from sqlite_sequence where name='Tbl_User_Unit'";
		dbManager.Execute (query, new object[]{ });
	}
	/// <summary>
	/// This is the same reset as TruncateUnit, applied to arms.
	/// </summary>
	public void TruncateArms ()
	{
		string query = " DELETE FROM Tbl_User_Arms";
		dbManager.Execute(query, new object[] { });
		query = "delete from sqlite_sequence where name='Tbl_User_Arms'";
		dbManager.Execute (query, new object[]{ });

	}

	/// <summary>
	/// This writes a full unit row locally with no server request; no id is supplied.
	/// </summary>
	public void InsertUnit (int unitId, int unitLevel, int isdeck, int arms, int exp)
	{
		string query = " INSERT INTO Tbl_User_Unit(unit_id,unit_level,isdeck,arms,exp) VALUES(?,?,?,?,?)";
		dbManager.Execute(query, new object[] { unitId, unitLevel, isdeck, arms, exp});
	}

	/// <summary>
	/// This is a local insert only, with no server request; the table supplies the row id.
	/// </summary>
	public void InsertArms (int id, int armsId, int unitId)
	{
		string query = " INSERT INTO Tbl_User_Arms(arms_id,unit) VALUES(?,?)";
		dbManager.Execute(query, new object[] {  armsId, unitId });
	}
    public void FileCopy(string path, byte[] bytes)
    {
        try
        {
            // FileMode.Create truncates any existing file, so the bytes fully replace it.
            // DBDataVer is saved only after the write, so a failed write is tried again on the
            // next DeleteData.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                fs.Write(bytes, 0, bytes.Length);
            }
			PlayerPrefs.SetInt("DBDataVer",DBver);
        }
        catch (System.Exception e)
        {
            // Errors are only logged, so the caller is not told that the copy failed.
            Debug.Log(e);
            Debug.Log("データベース読み込み失敗");
        }

    }
     
}
