// Stand-in for the SQLite plug-in's SqliteException: an error reported by SQLite (missing or broken file, bad statement).
using System;

public class SqliteException : Exception
{
	public SqliteException(string message, Exception innerException) : base(message, innerException)
	{
	}
}
