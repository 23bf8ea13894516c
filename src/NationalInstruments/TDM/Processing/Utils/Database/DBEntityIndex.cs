using System.Collections.Generic;

namespace NationalInstruments.TDM.Processing.Utils.Database
{
	/// <summary>
	/// Index on one table; the columns are added after construction and can be empty, which would
	/// produce an invalid statement.
	/// </summary>
	public class DBEntityIndex : DBEntity
	{
		/// <summary>
		/// Initialize a new instance of the <see cref="DBEntityIndex"/> class.
		/// </summary>
		/// <param name="tableName">table name on which index will be created</param>
		/// <param name="unique">true if index is unique</param>
		public DBEntityIndex(string tableName, bool unique)
			: base(string.Format("idx_{0}_{1}", tableName, System.Guid.NewGuid().ToString("N")), DBEntityType.Index)
		{
			TableName = tableName;
			Unique = unique;
			Columns = new List<string>();
			Include = string.Empty;
		}

		/// <summary>
		/// Initialize a new instance of the <see cref="DBEntityIndex"/> class.
		/// </summary>
		/// <param name="indexName">database index name</param>
		/// <param name="tableName">table name on which index will be created</param>
		/// <param name="unique">true if index is unique</param>
		public DBEntityIndex(string indexName, string tableName, bool unique)
			: base(indexName, DBEntityType.Index)
		{
			TableName = tableName;
			Unique = unique;
			Columns = new List<string>();
			Include = string.Empty;
		}

		/// <summary>
		/// Gets name of the table on which index is set.
		/// </summary>
		public string TableName { get; private set; }

		/// <summary>
		/// Gets value indicating is index unique.
		/// </summary>
		public bool Unique { get; private set; }

		/// <summary>
		/// Gets or sets index columns.
		/// </summary>
		public List<string> Columns { get; set; }

		/// <summary>
		/// Gets or sets include column
		/// </summary>
		public string Include { get; set; }

		/// <summary>
		/// Regenerates index name according to the index column list.
		/// </summary>
		public void GenerateIndexName()
		{
			var columnPart = string.Join("_", Columns);
			var tmpName = string.Format("idx_{0}_{1}", TableName, columnPart);

			// Names longer than 64 characters keep the first 56, then "_" and 6 GUID characters,
			// giving exactly 63 and staying under the 64-character identifier limit; such names
			// differ from run to run.
			if (tmpName.Length > 64)
			{
				tmpName = tmpName.Substring(0, 56) + "_" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
			}

			Name = tmpName;
		}

		protected override string GetMySQLCreationStatement()
		{
			string columnPart = string.Empty;
			bool first = true;
			foreach (var col in Columns)
			{
				if (!first)
				{
					columnPart += ", ";
				}
				columnPart += string.Format("`{0}` ASC", col);
				first = false;
			}

			// Every column is ascending and the index type is always BTREE.
			return string.Format("CREATE {0}INDEX  `{2}` USING BTREE ON `{1}` ({3});", Unique ? "UNIQUE " : string.Empty, TableName, Name, columnPart);
		}

		protected override string GetSQLServerCreationStatement()
		{
			string columnPart = string.Empty;
			bool first = true;
			foreach (var col in Columns)
			{
				if (!first)
				{
					columnPart += ", ";
				}
				columnPart += string.Format("[{0}] ASC", col);
				first = false;
			}

			string includePart = string.Empty;
			// SQL Server only; MySQL ignores Include, and only a single column name is supported.
			if (!string.IsNullOrWhiteSpace(Include))
			{
				includePart = string.Format(" INCLUDE([{0}])", Include);
			}

			return string.Format("CREATE {2}NONCLUSTERED INDEX [{1}] ON [dbo].[{0}]({3}){4};", TableName, Name, Unique ? "UNIQUE " : string.Empty, columnPart, includePart);
		}
	}
}
