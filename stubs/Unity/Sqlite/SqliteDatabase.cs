// Stand-in for the SQLite plug-in's SqliteDatabase: opens the framework resource's file (its PathWithExtention) read-write
// without creating it, for each statement, through Microsoft.Data.Sqlite. Values in the list bind to the statement's '?'
// placeholders in order (Microsoft.Data.Sqlite binds by name only, so each bare '?' outside quotes is passed on as '?N').
// A failure of SQLite comes out as SqliteException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

public class SqliteDatabase
{
	readonly string path;

	/// <summary>dbFile is the framework's resource (LANNEZO.Core.IVFResource), read through its PathWithExtention.</summary>
	public SqliteDatabase(object dbFile)
	{
		var property = dbFile.GetType().GetInterfaces().Select(i => i.GetProperty("PathWithExtention")).First(p => p != null);
		path = (string)property.GetValue(dbFile);
	}

	public DataTable ExecuteQuery(string query, IList<object> paramList)
	{
		return Run(query, paramList, command => {
			var table = new DataTable();
			using (var reader = command.ExecuteReader()) {
				while (reader.Read()) {
					var row = new DataRow();
					for (int i = 0; i < reader.FieldCount; i++) {
						row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
					}
					table.Rows.Add(row);
				}
			}
			return table;
		});
	}

	public void ExecuteNonQuery(string query, IList<object> paramList)
	{
		Run(query, paramList, command => command.ExecuteNonQuery());
	}

	T Run<T>(string query, IList<object> paramList, Func<SqliteCommand, T> run)
	{
		var builder = new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWrite, Pooling = false };
		try {
			using (var connection = new SqliteConnection(builder.ToString())) {
				connection.Open();
				using (var command = connection.CreateCommand()) {
					command.CommandText = Number(query);
					if (paramList != null) {
						for (int i = 0; i < paramList.Count; i++) {
							command.Parameters.AddWithValue("?" + (i + 1), paramList[i] ?? DBNull.Value);
						}
					}
					return run(command);
				}
			}
		} catch (Microsoft.Data.Sqlite.SqliteException e) {
			throw new SqliteException(e.Message, e);
		}
	}

	static string Number(string query)
	{
		var sb = new StringBuilder();
		char quote = '\0';
		int count = 0;
		for (int i = 0; i < query.Length; i++) {
			char c = query[i];
			sb.Append(c);
			if (quote != '\0') {
				if (c == quote) quote = '\0';
			} else if (c == '\'' || c == '"' || c == '`') {
				quote = c;
			} else if (c == '?' && (i + 1 == query.Length || !char.IsDigit(query[i + 1]))) {
				sb.Append(++count);
			}
		}
		return sb.ToString();
	}
}
