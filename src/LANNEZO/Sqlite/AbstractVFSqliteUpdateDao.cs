using System;
using System.Collections.Generic;
using LANNEZO.Core;

namespace LANNEZO.Sqlite
{
	/// <summary>
	/// A statement without rows (INSERT, REPLACE, UPDATE, DELETE) on a SQLite file; the callback
	/// gets true once it has run.
	/// </summary>
	public abstract class AbstractVFSqliteUpdateDao : AbstractVFSqliteDao<bool>
	{
		protected AbstractVFSqliteUpdateDao(IVFResource dbFile, Action<bool> callback, Action<Exception> errorDelegate = null)
			: base(dbFile, callback, errorDelegate)
		{
		}

		protected sealed override Boolean HasResult {
			get { return false; }
		}

		protected sealed override bool GetResult(IList<VFJsonDictionary> result)
		{
			return true;
		}
	}
}
