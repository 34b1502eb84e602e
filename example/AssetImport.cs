using System;
using System.Collections.Generic;
using System.IO;
using SQLite;
using UnityEngine;

/// <summary>
/// The asset import: runs a bundled database's SQL text (Resources/NAME.sql beside the program) into a fresh
/// SQLite file and makes a TextAsset NAME of the file's bytes.
/// </summary>
public static class AssetImport
{
	static readonly Dictionary<string, byte[]> imported = new Dictionary<string, byte[]>();

	public static TextAsset Database(string name)
	{
		byte[] bytes;
		if (!imported.TryGetValue(name, out bytes))
		{
			string sql = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".sql"));
			string file = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N") + ".db");
			try
			{
				using (SQLiteConnection db = new SQLiteConnection(file))
				{
					if (SQLitePCL.raw.sqlite3_exec(db.Handle, sql) != SQLitePCL.raw.SQLITE_OK)
					{
						throw new InvalidDataException(name + ".sql: " + SQLitePCL.raw.sqlite3_errmsg(db.Handle).utf8_to_string());
					}
				}
				bytes = File.ReadAllBytes(file);
			}
			finally
			{
				File.Delete(file);
			}
			imported[name] = bytes;
		}
		return new TextAsset(name, bytes);
	}
}
