/*
 * Defines a SQL Server partition scheme that maps every partition of the named partition function
 * to the PRIMARY filegroup.
 */
using System;

namespace NationalInstruments.TDM.Processing.Utils.Database
{
	public class DBEntityPartitionScheme : DBEntity
	{
		public DBEntityPartitionScheme(string name, string partitionFunction)
			: base(name, DBEntityType.PartitionScheme)
		{
			PartitionFunction = partitionFunction;
			// With this restriction, DBEntity.GetCreationStatement returns an empty string for
			// MySQL, so that call never reaches the throwing MySQL override.
			DbTypeRestriction = DBType.SQLServer;
		}

		/// <summary>
		/// Get partition function name
		/// </summary>
		public string PartitionFunction { get; private set; }

		protected override string GetMySQLCreationStatement()
		{
			throw new NotSupportedException();
		}

		protected override string GetSQLServerCreationStatement()
		{
			// Names go in without brackets: name ps and function pf give CREATE PARTITION SCHEME
			// ps AS PARTITION pf ALL TO ([PRIMARY]);
			return string.Format("CREATE PARTITION SCHEME {0} AS PARTITION {1} ALL TO ([PRIMARY]);", Name, PartitionFunction);
		}
	}
}
