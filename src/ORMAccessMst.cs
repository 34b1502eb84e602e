/*
 * Reads the master tables for stages, enemy groups, enemies per difficulty, units by level and
 * arms through the SimpleSQLManager in dbManager. Awake keeps only the first instance across scene
 * loads. When the saved DBVer preference is below DBver, Awake writes the bundled database asset's
 * bytes to persistentDataPath. The single-row getters return a new default instance when nothing
 * matches, so callers never receive null from them.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;
using System;
using System.IO;

public class ORMAccessMst : MonoBehaviour
{
	/// <summary>
	/// The DBVer preference defaults to 1, so with this at 2 a fresh install always copies the file
	/// once; raising it forces one more overwrite.
	/// </summary>
	public const int DBver = 2;
	
	/// <summary>
	/// This suffix is added to the asset name to form the file name under persistentDataPath.
	/// </summary>
	private const string FileUnit=".bytes";
	public TextAsset database;
	public SimpleSQLManager dbManager;

	// Use this for initialization
	private static bool objCreated = false;
	/// <summary>
	/// The static flag survives scene loads, so the first instance is kept and each later one
	/// destroys its own GameObject.
	/// </summary>
	void  Awake (){
		if(!objCreated){
			DontDestroyOnLoad(gameObject);
			objCreated = true;
		}else{
			Destroy(gameObject);
		}
		// This runs even in a duplicate being destroyed. The version is saved only after the copy, so
		// a failed write is retried.
		if(PlayerPrefs.GetInt("DBVer",1)<ORMAccessMst.DBver)
		{
			// For an asset named X, the path is persistentDataPath/X.bytes.
			string FilePath=Application.persistentDataPath+"/"+database.name+FileUnit;
			FileCopy(FilePath,database.bytes);
		}
	}
	/// <summary>
	/// Gets the count stage.
	/// </summary>
	/// <returns>The stage count.</returns>
	public int GetStageCount()
	{
		// This loads every row only to count them.
		string query = " SELECT * FROM mst_stage";
		List<Mst_Stage> ret = dbManager.Query<Mst_Stage>(query, new object[] { });
		return ret.Count;
	}
	/// <summary>
	/// Counts the map's stages; the special stages are numbered from 1000.
	/// </summary>
	public int GetNormalStageCount()
	{
		// Stage numbers from 1000 up are excluded, so stages 1 to 30 plus 1001 to 1003 give 30.
		string query = " SELECT * FROM mst_stage where stage < ?";
		List<Mst_Stage> ret = dbManager.Query<Mst_Stage>(query, new object[] { 1000 });
		return ret.Count;
	}
	public Mst_Stage GetStage (int stageid)
	{
		string query = " SELECT * FROM Mst_Stage where stage = ?";
		List<Mst_Stage> ret = dbManager.Query<Mst_Stage>(query, new object[] { stageid});
		// A missing stage yields a new Mst_Stage with every field 0.
		if(ret.Count >= 1)
		{
			return ret[0];
		}
		else
		{
			return new Mst_Stage();
		}
	}

	public Mst_Group GetGroup (int group_id)
	{
		string query = " SELECT * FROM mst_group where group_id = ?";
		List<Mst_Group> ret = dbManager.Query<Mst_Group>(query, new object[] { group_id });

		if(ret.Count >= 1)
		{
			return ret[0];
		}
		else
		{
			return new Mst_Group();
		}
	}

	/// <summary>
	/// Easy, normal and hard enemies live in separate tables that share the Mst_Enemy shape, and an
	/// unknown id returns a default instance.
	/// </summary>
	public Mst_Enemy GetEnemyEasy (int enemyid)
	{
		string query = " SELECT * FROM mst_enemy where id = ?";
		List<Mst_Enemy> ret = dbManager.Query<Mst_Enemy>(query, new object[] { enemyid});
		if(ret.Count >= 1)
		{
			return ret[0];
		}
		else
		{
			return new Mst_Enemy();
		}
	}

	public Mst_Enemy GetEnemyNormal (int enemyid)
	{
		string query = " SELECT * FROM mst_enemy_normal where id = ?";
		List<Mst_Enemy> ret = dbManager.Query<Mst_Enemy>(query, new object[] { enemyid});
		if(ret.Count >= 1)
		{
			return ret[0];
		}
		else
		{
			return new Mst_Enemy();
		}
	}
	public Mst_Enemy GetEnemyHard (int enemyid)
	{
		string query = " SELECT * FROM mst_enemy_hard where id = ?";
		List<Mst_Enemy> ret = dbManager.Query<Mst_Enemy>(query, new object[] { enemyid});
		if(ret.Count >= 1)
		{
			return ret[0];
		}
		else
		{
			return new Mst_Enemy();
		}
	}

	public Mst_Unit GetUnit (int unitid, int level)
	{
		// Rows are stored per unit and level, so both must match.
		string query = " SELECT * FROM mst_unit where unit_id = ? and level = ?";
		List<Mst_Unit> ret = dbManager.Query<Mst_Unit>(query, new object[] { unitid, level});
		if(ret.Count >= 1)
		{
			return ret[0];
		}
		else
		{
			return new Mst_Unit();
		}
	}

	public List<Mst_Unit> GetUnitExpTable (int unitid)
	{
		// Only level and nextlevel are selected, so every other property of the returned rows
		// stays at its default; rows come in ascending level order.
		string query = " SELECT level,nextlevel FROM mst_unit where unit_id = ? ORDER BY level ASC";
		var ret = dbManager.Query<Mst_Unit>(query, new object[] { unitid});
		
		if(ret.Count >= 1)
		{
			return ret;
		}
		else
		{
			return new List<Mst_Unit>();
		}
	}
	/// <summary>
	/// Gets the arms.
	/// </summary>
	/// <returns>The arms.</returns>
	/// <param name="id">Identifier.</param>
	public Mst_Arms GetArms(int id)
	{
		string query = " SELECT * FROM mst_arms where id = ?";
		List<Mst_Arms> ret = dbManager.Query<Mst_Arms>(query, new object[] { id});
		if (ret.Count >= 1)
		{
			return ret [0];
		}
		else
		{
			return new Mst_Arms ();
		}
	}
	/// <summary>
	/// This returns only the first row of mst_arms, or a default instance when the table is empty.
	/// </summary>
	public Mst_Arms GetArms()
	{
		string query = " SELECT * FROM mst_arms";
		List<Mst_Arms> ret = dbManager.Query<Mst_Arms>(query, new object[] { });
		if (ret.Count >= 1)
		{
			return ret [0];
		}
		else
		{
			return new Mst_Arms ();
		}
	}
    /// <summary>
    /// Overwrites the file, then saves the version. Failures are only logged.
    /// </summary>
    public void FileCopy(string path, byte[] bytes)
    {
        try
        {
            // FileMode.Create truncates an existing file, so the old copy is fully replaced.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                fs.Write(bytes, 0, bytes.Length);
            }
			PlayerPrefs.SetInt("DBVer",ORMAccessMst.DBver);
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
            Debug.Log("データベース読み込み失敗");
        }

    }
     
}
