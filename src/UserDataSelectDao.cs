/*
 * Reads the stored string for one key from the `rs` table. The constructor keeps the key, Query
 * supplies the SELECT, and ParamList binds the key to its single ? placeholder. GetResult then
 * reduces the returned rows to one string.
 */
using System;

using LANNEZO.Core;
using LANNEZO.Sqlite;

using System.Text;
using System.Collections.Generic;

public class UserDataSelectDao : AbstractVFSqliteSelectDao<string>
{
	/// <summary>
	/// The member name value matches the column alias in Query and is passed to GetString in
	/// GetResult.
	/// </summary>
	private enum Key
	{
		value,
	};

	string		SQLiteKey;

	#region Initialize

	public UserDataSelectDao(
		IVFResource dbFile,
		Action<string> callback,
		Action<Exception> errorDelegate,
		String key
		) : base( dbFile, callback, errorDelegate )
	{
		SQLiteKey		= key;
	}

	#endregion

	#region Properties

	protected override string Query
	{
		get
		{
			StringBuilder query = new StringBuilder();

			query.Append(@"
			SELECT
			    `rs`.`value`	AS `value`
			FROM
			    `rs`
			WHERE
				`rs`.`key`		= ?
			");

			return query.ToString();
		}
	}

	protected override	IList<object>	ParamList
	{
		get
		{
			var paramList = new List<object>();
			
			paramList.Add( SQLiteKey );

			return paramList;
		}
	}

	#endregion

	#region Inherience

	/// <summary>
	/// Gives null when no row matched. Otherwise it reads only the first row's value column and
	/// gives an empty string if GetString finds nothing there.
	/// </summary>
	protected override	string			GetResult( IList<VFJsonDictionary> result )
	{
		if ( result == null || result.Count == 0 )
			return null;

		return result[0].GetString( Key.value, string.Empty );
	}

	#endregion
}
