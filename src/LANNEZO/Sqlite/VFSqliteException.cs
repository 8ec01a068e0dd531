using System;
using LANNEZO.Core;

namespace LANNEZO.Sqlite
{
	/// <summary>
	/// A SQLite file that could not be read, with the file and the plug-in's exception.
	/// </summary>
	public class VFSqliteException : Exception
	{
		public VFSqliteException(Exception innerException, IVFResource dbFile)
			: base(dbFile.PathWithExtention + " : " + innerException.Message, innerException)
		{
			DBFile = dbFile;
		}

		public IVFResource DBFile { get; private set; }
	}
}
