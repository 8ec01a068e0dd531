// Stand-in for the SQLite plug-in's DataRow: one row, column name to value (long, double, string, byte[] or null).
using System.Collections.Generic;

public class DataRow : Dictionary<string, object>
{
}
