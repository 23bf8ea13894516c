using System;

namespace NationalInstruments.TDM.Processing.Utils.Database
{
	/// <summary>
	/// SQL Server clustered index that places the table on a partition scheme keyed by the same
	/// column.
	/// </summary>
	public class DBEntityPartitionIndex : DBEntity
	{
		public DBEntityPartitionIndex(string tableName, string partitionColumn, string partitionScheme)
			: base(string.Format("IX_{0}_{1}", tableName, partitionColumn), DBEntityType.Index)
		{
			TableName = tableName;
			PartitionColumn = partitionColumn;
			PartitionScheme = partitionScheme;
			// The restriction makes GetCreationStatement return empty for MySQL before the
			// throwing override can be reached.
			DbTypeRestriction = DBType.SQLServer;
		}

		/// <summary>
		/// Get table name
		/// </summary>
		public string TableName { get; private set; }
		/// <summary>
		/// Get partition column name
		/// </summary>
		public string PartitionColumn { get; private set; }
		/// <summary>
		/// Get partition scheme name (partition scheme for partition index column)
		/// </summary>
		public string PartitionScheme { get; private set; }
		/// <summary>
		/// SQL statement
		/// </summary>
		public string SqlStatement { get; set; }

		protected override string GetMySQLCreationStatement()
		{
			throw new NotSupportedException();
		}

		protected override string GetSQLServerCreationStatement()
		{
			return string.Format("CREATE CLUSTERED INDEX [{1}] ON [dbo].[{0}]([{2}] ASC) ON [{3}]([{2}]);", TableName, Name, PartitionColumn, PartitionScheme);
		}
	}
}
