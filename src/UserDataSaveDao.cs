/*
 * Writes one key/value string pair into the `rs` table. The constructor stores the pair, and this
 * class supplies the SQL through Query and the values to bind through ParamList. REPLACE INTO
 * inserts the row, first deleting any row that would clash with it on a unique constraint.
 */
using System.Text;
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;
using System;
using System.Collections;


public class UserDataSaveDao : AbstractVFSqliteUpdateDao
{
	private enum Key
	{
		key,
		value,
		
	};

	string		SQLiteKey;
	string		SQLiteValue;
	
	#region Initialize

	public UserDataSaveDao( IVFResource dbFile, Action<bool> callback, Action<Exception> errorDelegate, KeyValuePair<string,string> keyValue )
		: base( dbFile, callback, errorDelegate )
	{
		SQLiteKey		= keyValue.Key;
		SQLiteValue		= keyValue.Value;
	}
	
	#endregion

	#region Properties

	protected override string Query
	{
		get
		{
			StringBuilder query = new StringBuilder();

			query.Append(@"
			REPLACE INTO `rs` ( 'key', 'value' ) VALUES ( ?, ? );
			");

			return query.ToString();
		}
	}

	/// <summary>
	/// The key is added before the value so they bind, in order, to the two ? placeholders for the
	/// key and value columns.
	/// </summary>
	protected override IList<object> ParamList
	{
		get
		{
			var paramList = new List<object>();
			
			paramList.Add( SQLiteKey );
			paramList.Add( SQLiteValue );

			return paramList;
		}
	}

	#endregion
}
