// Stand-in for SimpleSQL's SimpleSQLManager: opens the TextAsset's database under persistentDataPath with sqlite-net.
using System;
using System.Collections.Generic;
using System.IO;
using SQLite;
using UnityEngine;

namespace SimpleSQL
{
	public class SimpleSQLManager : MonoBehaviour
	{
		/// <summary>The bundled database; its name picks the file NAME.bytes under persistentDataPath.</summary>
		public TextAsset databaseFile;

		[NonSerialized] SQLiteConnection connection;

		/// <summary>Opened on first use; the file is written from databaseFile only when it is missing.</summary>
		SQLiteConnection Connection
		{
			get
			{
				if (connection != null) return connection;
				if (databaseFile == null) throw new InvalidOperationException("SimpleSQLManager " + name + ": databaseFile is not set");
				string path = Application.persistentDataPath + "/" + databaseFile.name + ".bytes";
				if (!File.Exists(path)) File.WriteAllBytes(path, databaseFile.bytes);
				connection = new SQLiteConnection(path);
				return connection;
			}
		}

		public List<T> Query<T>(string query, params object[] args) where T : new()
		{
			return Connection.Query<T>(query, args);
		}

		public int Execute(string query, params object[] args)
		{
			return Connection.Execute(query, args);
		}

		public T QueryFirstRecord<T>(out bool recordExists, string query, params object[] args) where T : new()
		{
			List<T> rows = Connection.Query<T>(query, args);
			recordExists = rows.Count > 0;
			return recordExists ? rows[0] : default(T);
		}

		void Close()
		{
			if (connection == null) return;
			connection.Close();
			connection = null;
		}

		void OnApplicationQuit() { Close(); }

		void OnDestroy() { Close(); }
	}
}
