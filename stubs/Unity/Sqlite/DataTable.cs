// Stand-in for the SQLite plug-in's DataTable: the rows of a query, in order.
using System.Collections.Generic;

public class DataTable
{
	public List<DataRow> Rows { get; } = new List<DataRow>();
}
