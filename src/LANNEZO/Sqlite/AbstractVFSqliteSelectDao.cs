using System;
using LANNEZO.Core;

namespace LANNEZO.Sqlite
{
	/// <summary>
	/// A SELECT on a SQLite file: the rows, one dictionary per row keyed by column name, go to
	/// GetResult.
	/// </summary>
	public abstract class AbstractVFSqliteSelectDao<T> : AbstractVFSqliteDao<T>
	{
		protected AbstractVFSqliteSelectDao(IVFResource dbFile, Action<T> callback, Action<Exception> errorDelegate = null)
			: base(dbFile, callback, errorDelegate)
		{
		}

		protected sealed override Boolean HasResult {
			get { return true; }
		}
	}
}
